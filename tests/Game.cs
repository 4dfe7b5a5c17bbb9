using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the scripts as the Player does: a fresh start, scenes from files, frames and clicks.
public static class Game
{
	public static readonly string Scenes = Path.Combine(AppContext.BaseDirectory, "Scenes");

	static Dictionary<FieldInfo, object> launch_statics;

	// The scripts' statics as at launch: kept at the first start, put back at each later one.
	static void Reset_Statics()
	{
		if (launch_statics == null)
		{
			launch_statics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(CGlobal).Assembly.GetTypes())
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) launch_statics[f] = f.GetValue(null);
		}
		foreach (var pair in launch_statics)
		{
			object value = pair.Value;
			if (value is Array) value = ((Array)value).Clone();
			else if (value is IList) value = Activator.CreateInstance(value.GetType());
			pair.Key.SetValue(null, value);
		}
	}

	// A fresh start of the program: the scripts' statics as at launch, an empty scene, own PlayerPrefs file.
	public static void Start_Fresh(string prefs = null)
	{
		Reset_Statics();
		Host.Clear();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.Quit_requested = false;
		Screen.width = 1024;
		Screen.height = 768;
		Host.Scene_folder = Scenes;
		PlayerPrefs.File_path = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	}

	public static void Load(int scene) { Host.Load_Scene(scene); Frames(2); }

	// The sample level with the objects of a test scene file added to it.
	public static void Load_Level_With(string scene)
	{
		Start_Fresh();
		Host.Load_Scene(4);
		Load_File(scene);
	}

	// Adds the objects of a test scene file to the current scene.
	public static void Load_File(string scene) { Load(File.ReadAllText(Path.Combine(Scenes, scene + ".json"))); }

	public static void Load(string json) { Host.Load_Objects(Prefab_File.Read_Scene(json)); Frames(2); }

	public static void Frames(int n) { for (int i = 0; i < n; i++) Host.Run_Frame(); }

	public static GameObject Find(string path) { return Host.Find(path); }

	// Moves the mouse to the point and presses the left button there, a frame each.
	public static void Grab(Vector2 point)
	{
		Input.mousePosition = point;
		Frames(1);
		Input.Press(0);
		Frames(1);
	}

	public static void Click(Vector2 point)
	{
		Grab(point);
		Input.Release(0);
		Frames(2);
	}

	public static Vector2 Screen_Point(string path) { return Camera.main.WorldToScreenPoint(Find(path).transform.position); }

	// Presses the left button at the first point, moves through the others a frame each, and releases.
	public static void Swipe(params Vector2[] points)
	{
		Grab(points[0]);
		foreach (Vector2 p in points) { Input.mousePosition = p; Frames(1); }
		Input.Release(0);
		Frames(2);
	}

	// Clicks the middle of an active GUI texture of the given button object.
	public static void Click(GameObject button)
	{
		Rect r = button.guiTexture.Screen_Rect;
		Click(new Vector2(r.x + r.width / 2, r.y + r.height / 2));
	}
}
