// Stand-in for Unity: the frame loop and the scene that Unity's player runs, driven by the host program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// The host-facing part of the stand-in: the scene's objects, the frame loop and what the player would see and hear.
	public static class Host
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Object> to_destroy = new List<Object>();
		public static readonly List<string> Printed = new List<string>();
		public static Action<string> Output;
		public static string Scene_folder = ".";
		internal static int Pending_scene = -1;

		public static void Print(string line)
		{
			Printed.Add(line);
			if (Output != null) Output(line);
		}

		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		// An object by its path of names from a root object, such as Stone/Model (an active root first); null if none.
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject root in roots.Where(g => g.name == names[0]).OrderByDescending(g => g.activeSelf))
			{
				Transform t = names.Length == 1 ? root.transform : root.transform.FindChild(string.Join("/", names.Skip(1)));
				if (t != null) return t.gameObject;
			}
			return null;
		}

		internal static void Add_Root(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void Remove_Root(GameObject go) { roots.Remove(go); }
		internal static bool Is_Live(GameObject go) { return roots.Contains(go.transform.root.gameObject) && !go.destroyed; }

		internal static IEnumerable<GameObject> All_Objects()
		{
			var list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Collect(root.transform, list);
			return list;
		}
		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform child in t.children.ToArray()) Collect(child, list);
		}

		// Objects active in the scene, with their components.
		internal static IEnumerable<T> Active<T>() where T : Component
		{
			return All_Objects().Where(go => !go.destroyed && go.activeInHierarchy).SelectMany(go => go.All_Components().OfType<T>()).Where(c => !c.destroyed);
		}

		// Awake on every script of an object and its children that are active and not yet awake.
		internal static void Awake_Tree(GameObject go)
		{
			var pending = new List<Component>();
			Collect_Sleeping(go.transform, pending);
			foreach (Component c in pending)
			{
				if (c.Is_Gone() || !c.gameObject.activeInHierarchy) continue;
				if (!c.awakened)
				{
					c.awakened = true;
					if (c is MonoBehaviour) ((MonoBehaviour)c).Send("Awake");
				}
				if (!(c is Behaviour) || ((Behaviour)c).enabled) c.On_Enable();
			}
		}
		static void Collect_Sleeping(Transform t, List<Component> list)
		{
			if (!t.gameObject.activeSelf) return;
			list.AddRange(t.gameObject.All_Components());
			foreach (Transform child in t.children.ToArray()) Collect_Sleeping(child, list);
		}

		internal static void Destroy_Later(Object obj) { to_destroy.Add(obj); }

		// Replaces the scene with scene file n of the scene folder; objects kept by DontDestroyOnLoad stay.
		public static bool Load_Scene(int n)
		{
			string path = Path.Combine(Scene_folder, n + ".json");
			if (!File.Exists(path))
			{
				Print("scene " + n + " is missing: " + path + "; the current scene stays");
				return false;
			}
			Unload_Scene();
			Application.loadedLevel = n;
			Time.timeSinceLevelLoad = 0;
			Load_Objects(Prefab_File.Read_Scene(File.ReadAllText(path)));
			return true;
		}

		// Removes the scene's objects; those kept by DontDestroyOnLoad stay.
		public static void Unload_Scene()
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.Kept_on_load) { Mark_Destroyed(root); roots.Remove(root); }
			}
		}

		// Puts root objects in the scene and wakes them once all are there, as a scene load does.
		public static void Load_Objects(IEnumerable<GameObject> objects)
		{
			var loaded = objects.ToList();
			foreach (GameObject go in loaded) Add_Root(go);
			foreach (GameObject go in loaded) Awake_Tree(go);
		}

		// Empties the scene, with the objects kept across loads: a fresh start of the player.
		public static void Clear()
		{
			foreach (GameObject root in roots.ToArray()) Mark_Destroyed(root);
			roots.Clear();
			to_destroy.Clear();
			Printed.Clear();
			Pending_scene = -1;
			Time.timeScale = 1;
			Physics2D.gravity = new Vector2(0, -9.81f);
			Input.Reset();
		}

		static void Mark_Destroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Transform child in go.transform.children) Mark_Destroyed(child.gameObject);
		}

		// Sends a message to every enabled script of the active objects (Update, OnApplicationFocus and the like).
		public static void Send_Everywhere(string message, params object[] args)
		{
			foreach (MonoBehaviour script in Active<MonoBehaviour>().ToArray())
				if (!script.Is_Gone() && script.enabled && script.gameObject.activeInHierarchy) script.Send(message, args);
		}

		// Runs one frame of the given length, as Unity's player loop does.
		public static void Run_Frame(float frame_time = 0.02f)
		{
			Time.deltaTime = frame_time * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour script in Active<MonoBehaviour>().ToArray())
			{
				if (!script.started && script.enabled && !script.Is_Gone() && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					script.Send("Start");
				}
			}
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs once per frame with the frame's scaled length, unlike Unity,
				// which runs it zero or more times on a fixed time step.
				Send_Everywhere("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			Send_Everywhere("Update");
			GUI.Drawn.Clear();
			Send_Everywhere("OnGUI");
			AudioSource.Advance(Time.deltaTime);
			Input.End_Frame();
			foreach (Object obj in to_destroy.ToArray())
			{
				if (obj is GameObject)
				{
					GameObject go = (GameObject)obj;
					Mark_Destroyed(go);
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					roots.Remove(go);
				}
				else obj.destroyed = true;
			}
			to_destroy.Clear();
			if (Pending_scene >= 0)
			{
				int scene = Pending_scene;
				Pending_scene = -1;
				Load_Scene(scene);
			}
		}
	}

	public class AsyncOperation { }

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
		Android, LinuxPlayer, FlashPlayer, MetroPlayerX86, MetroPlayerX64, MetroPlayerARM, NaCl
	}

	public enum SystemLanguage { English, Russian, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool runInBackground;
		public static int targetFrameRate;
		public static int loadedLevel;
		public static bool Quit_requested;
		public static string loadedLevelName { get { return loadedLevel.ToString(); } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				// This reads only the LANG variable and knows three languages, unlike Unity, which
				// asks the system and has many more.
				string lang = (Environment.GetEnvironmentVariable("LANG") ?? string.Empty).ToLowerInvariant();
				if (lang.StartsWith("ru")) return SystemLanguage.Russian;
				if (lang.StartsWith("en")) return SystemLanguage.English;
				return SystemLanguage.Unknown;
			}
		}

		// The scene is replaced at the end of the frame; the host supplies the scene file.
		public static AsyncOperation LoadLevelAsync(int index)
		{
			// The load waits for the end of the frame, and the returned operation has no progress
			// or done state, unlike Unity's.
			Host.Pending_scene = index;
			return new AsyncOperation();
		}

		public static void Quit()
		{
			Quit_requested = true;
			Host.Print("quit");
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float timeSinceLevelLoad;
	}

	public struct Resolution { public int width, height; }
	public enum ScreenOrientation { AutoRotation }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static float dpi;
		public static bool showCursor = true;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
		public static ScreenOrientation orientation;
		/// <summary>
		/// This gives only the current size, unlike Unity, which lists every supported full-screen
		/// resolution; SetResolution also ignores fullscreen.
		/// </summary>
		public static Resolution[] resolutions { get { return new[] { new Resolution { width = width, height = height } }; } }
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("log: " + message); }
	}
}
