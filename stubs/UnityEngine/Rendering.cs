// Stand-in for Unity: what a renderer would show, kept as plain values for the host to print; the orthographic
// camera's conversions; GUI textures and texts with GUILayer hit tests; OnGUI drawing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public int fontSize;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Host.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		float Units_Per_Pixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Units_Per_Pixel, c.y + (p.y - Screen.height / 2f) * Units_Per_Pixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Units_Per_Pixel + Screen.width / 2f, (p.y - c.y) / Units_Per_Pixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		// Its rectangle on the screen, in pixels from the bottom left.
		public Rect Screen_Rect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public int fontSize;
		public Color color = Color.white;
		public TextAnchor anchor;
		public Vector2 pixelOffset;
		// Where it stands on the screen, in pixels from the bottom left.
		public Vector2 Screen_Point
		{
			get { Vector3 p = transform.position; return new Vector2(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y); }
		}
	}

	public class GUILayer : Behaviour
	{
		// The front-most (highest z) active GUI texture whose rectangle holds the point.
		public GUIElement HitTest(Vector3 screen_position)
		{
			return Host.Active<GUITexture>().Where(g => g.enabled && g.Screen_Rect.Contains(screen_position))
				.OrderByDescending(g => g.transform.position.z).FirstOrDefault();
		}
	}

	public class Event
	{
		public Vector2 mousePosition;
		// OnGUI counts from the top left of the screen.
		public static Event current { get { return new Event { mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) }; } }
	}

	public static class GUI
	{
		public static readonly List<string> Drawn = new List<string>();
		public static void DrawTexture(Rect position, Texture image)
		{
			Drawn.Add((image == null ? "nothing" : image.name) + " at " + position);
		}
	}
}
