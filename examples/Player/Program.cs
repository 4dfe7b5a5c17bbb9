// The Player: the host's part that Unity's player does. It loads scene 0 from a scene folder, reads
// commands from standard input, runs the frames they ask for and prints what a player would see and hear.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		// Vectors, colours and the "0.##" formats print with the current culture, so fixing it to
		// invariant keeps a dot as the decimal point in every printed line and in int.Parse.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Scene_folder = args.Length > 0 ? args[0] : "examples/Player/Scenes";
		Host.Output = Console.WriteLine;
		// When scene 0 does not load, no command is read at all.
		if (!Host.Load_Scene(0)) return;
		string line;
		// Reading stops at the end of input or, checked before each line, once a script has asked
		// to quit.
		while (!Application.Quit_requested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Words are split on spaces only, with empty ones dropped. A missing word, a bad
			// number or an unknown object throws, and the error is printed before the next line is
			// read.
			try { Run_Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("error in '" + line + "': " + e.Message); }
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Frames(int n)
	{
		// A quit request during the run stops the remaining frames. A count of zero or less runs
		// none.
		for (int i = 0; i < n && !Application.Quit_requested; i++) Host.Run_Frame();
	}

	static void Run_Command(string[] w)
	{
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); break;
			case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
			case "press": Input.Press(int.Parse(w[1])); break;
			case "release": Input.Release(int.Parse(w[1])); break;
			// Three frames: one with the pointer moved, one after pressing button 0 and one after
			// releasing it.
			case "click":
				Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
				Frames(1);
				Input.Press(0);
				Frames(1);
				Input.Release(0);
				Frames(1);
				break;
			case "key": Input.Press_Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Frames(1); break;
			// The axis name is every word between the command and the last word, which is the
			// value: "axis Mouse X 0.5" sets "Mouse X" to 0.5.
			case "axis": Input.Set_Axis(string.Join(" ", w.Skip(1).Take(w.Length - 2)), Number(w[w.Length - 1])); break;
			case "touch":
				Input.Set_Touch(int.Parse(w[1]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true), new Vector2(Number(w[3]), Number(w[4])));
				break;
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true); break;
			case "resize": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); break;
			// Only the word 1 sends true; any other word sends false.
			case "focus": Host.Send_Everywhere("OnApplicationFocus", w[1] == "1"); break;
			case "collide": Physics2D.Send_Collision(Find(w[1]), Find(w[2]), new Vector2(Number(w[3]), Number(w[4]))); break;
			case "trigger": Physics2D.Send_Trigger(Find(w[1]), Find(w[2]), true); break;
			case "untrigger": Physics2D.Send_Trigger(Find(w[1]), Find(w[2]), false); break;
			case "screen": Print_Screen(); break;
			case "show": Show(Find(w[1])); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static GameObject Find(string path)
	{
		GameObject found = Host.Find(path);
		// Throwing here lets the main loop print "no object" with the path instead of passing null
		// on.
		if (found == null) throw new ArgumentException("no object " + path);
		return found;
	}

	/// <summary>
	/// Builds the path from the root down by recursion, e.g. "Menu/Play" for an object Play under
	/// the root Menu.
	/// </summary>
	static string Path_Of(Transform t) { return t.parent == null ? t.name : Path_Of(t.parent) + "/" + t.name; }

	static void Print_Screen()
	{
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + " (pixels from the bottom left):");
		// Inactive children are gathered too (the true argument) and then filtered by
		// activeInHierarchy, so only what is shown remains.
		var all = Host.Roots.SelectMany(r => r.GetComponentsInChildren<Component>(true)).Where(c => c.gameObject.activeInHierarchy).ToList();
		// Texts are listed top to bottom, since y counts up from the bottom, and left to right
		// among equal heights.
		foreach (GUIText text in all.OfType<GUIText>().Where(t => t.enabled && t.text.Trim().Length > 0).OrderByDescending(t => t.Screen_Point.y).ThenBy(t => t.Screen_Point.x))
			Console.WriteLine("  text \"" + text.text.Trim().Replace("\n", "\\n").Replace("\r", "") + "\" at " + text.Screen_Point + "  [" + Path_Of(text.transform) + "]");
		// Buttons are GUI textures tagged "button", in the same reading order. Other textures that
		// have a picture come after them, in hierarchy order.
		foreach (GUITexture tex in all.OfType<GUITexture>().Where(t => t.enabled && t.tag == "button").OrderByDescending(t => t.Screen_Rect.y).ThenBy(t => t.Screen_Rect.x))
		{
			GUI_Size size = tex.GetComponent<GUI_Size>();
			Console.WriteLine("  button " + (size != null ? size.Type : "") + " " + tex.Screen_Rect + "  [" + Path_Of(tex.transform) + "]");
		}
		foreach (GUITexture tex in all.OfType<GUITexture>().Where(t => t.enabled && t.tag != "button" && t.texture != null))
			Console.WriteLine("  picture " + tex.texture.name + " " + tex.Screen_Rect + "  [" + Path_Of(tex.transform) + "]");
		// GUI.Drawn is printed as it stands; it is not cleared here.
		foreach (string drawn in GUI.Drawn) Console.WriteLine("  drawn " + drawn);
	}

	static void Show(GameObject go)
	{
		Transform t = go.transform;
		// Only the z angle of the rotation is printed, to two decimals.
		Console.WriteLine(Path_Of(t) + ": active " + go.activeInHierarchy + ", position " + t.position + ", rotation " + t.rotation.eulerAngles.z.ToString("0.##") + ", scale " + t.localScale + ", layer " + go.layer);
		Rigidbody2D body = go.rigidbody2D;
		if (body != null) Console.WriteLine("  Rigidbody2D: velocity " + body.velocity + ", angular velocity " + body.angularVelocity.ToString("0.##") + ", mass " + body.mass.ToString("0.###") + ", kinematic " + body.isKinematic);
		Renderer renderer = go.renderer;
		if (renderer != null)
		{
			Material m = renderer.material;
			Console.WriteLine("  Renderer: " + (renderer.enabled ? "shown" : "hidden") + ", colour " + m.color + ", texture " + (m.mainTexture == null ? "none" : m.mainTexture.name) + ", offset " + m.mainTextureOffset + ", scale " + m.mainTextureScale);
		}
		// Filtering GetComponentsInChildren by gameObject keeps the scripts of this object alone,
		// disabled ones included.
		foreach (MonoBehaviour script in go.GetComponentsInChildren<Component>(true).OfType<MonoBehaviour>().Where(s => s.gameObject == go))
		{
			// Public instance fields, inherited ones included, are read by reflection. Properties
			// and private fields are not shown.
			var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Select(f => f.Name + "=" + Value_Text(f.GetValue(script)));
			Console.WriteLine("  " + script.GetType().Name + (script.enabled ? "" : " (disabled)") + ": " + string.Join(", ", fields));
		}
		// Enumerating the transform gives direct children only.
		foreach (Transform child in t) Console.WriteLine("  child " + child.name + (child.gameObject.activeSelf ? "" : " (inactive)"));
	}

	static string Value_Text(object v)
	{
		// Arrays are tested first because they are also collections. They print element by
		// element, e.g. a float[] {1, 2.5} as "[1 2.5]".
		if (v is Array) return "[" + string.Join(" ", ((Array)v).Cast<object>().Select(Value_Text)) + "]";
		if (v is System.Collections.ICollection) return "(" + ((System.Collections.ICollection)v).Count + " items)";
		if (v is float) return ((float)v).ToString("0.###");
		// Besides a null reference, the cast comparison lets UnityEngine.Object's own == decide
		// whether the object counts as null.
		if (v is UnityEngine.Object) return v == null || (UnityEngine.Object)v == null ? "null" : ((UnityEngine.Object)v).name;
		return v == null ? "null" : v.ToString();
	}
}
