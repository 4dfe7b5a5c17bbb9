// Stand-in for Unity: input as the host sets it (mouse, buttons, keys, axes, touches).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only five key codes exist here, unlike Unity's full KeyCode list.
	/// </summary>
	public enum KeyCode { A, D, L, R, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3], buttons_down = new bool[3], buttons_up = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touch_list = new List<Touch>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return keys_down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttons_down[button]; }
		public static bool GetMouseButtonUp(int button) { return buttons_up[button]; }
		/// <summary>
		/// An axis that was never set gives 0 here, while Unity throws for an axis name not defined
		/// in its input settings.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static Touch[] touches { get { return touch_list.ToArray(); } }
		public static int touchCount { get { return touch_list.Count; } }

		// Host side: what the player does before the next frame.
		public static void Press_Key(KeyCode key) { keys_down.Add(key); }
		public static void Press(int button) { buttons[button] = true; buttons_down[button] = true; }
		public static void Release(int button) { buttons[button] = false; buttons_up[button] = true; }
		public static void Set_Axis(string name, float value) { axes[name] = value; }
		public static void Set_Touch(int finger, TouchPhase phase, Vector2 position)
		{
			touch_list.RemoveAll(t => t.fingerId == finger);
			touch_list.Add(new Touch { fingerId = finger, phase = phase, position = position });
			touch_list.Sort((a, b) => a.fingerId.CompareTo(b.fingerId));
		}

		internal static void End_Frame()
		{
			keys_down.Clear();
			for (int i = 0; i < 3; i++) { buttons_down[i] = false; buttons_up[i] = false; }
			touch_list.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touch_list.Count; i++)
			{
				Touch t = touch_list[i];
				if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) t.phase = TouchPhase.Stationary;
				touch_list[i] = t;
			}
		}

		internal static void Reset()
		{
			End_Frame();
			touch_list.Clear();
			axes.Clear();
			for (int i = 0; i < 3; i++) buttons[i] = false;
		}
	}
}
