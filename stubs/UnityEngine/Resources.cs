// Stand-in for Unity: Resources.Load of prefab files and placeholder art, and the prefab/scene file reader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

		// A prefab (path.json), a sound (path.wav) or a texture (path.png); null when there is none.
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			// Only these three file kinds are found here, while Unity's Resources.Load finds any
			// asset type stored under a Resources folder.
			string file = Path.Combine(Root, path);
			if (File.Exists(file + ".json"))
			{
				JsonElement definition = JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement;
				GameObject prefab = Prefab_File.Build(definition, null);
				prefab.Prefab_definition = definition;
				asset = prefab;
			}
			else if (File.Exists(file + ".wav")) asset = new AudioClip { name = Path.GetFileName(path) };
			else if (File.Exists(file + ".png")) asset = new Texture2D { name = Path.GetFileName(path) };
			loaded[path] = asset;
			return asset;
		}
	}

	// Reads the prefab and scene files: an object is its name, tag, layer, active flag, local transform,
	// components (fields set by name) and children.
	public static class Prefab_File
	{
		public static List<GameObject> Read_Scene(string json)
		{
			return JsonDocument.Parse(json).RootElement.EnumerateArray().Select(e => Build(e, null)).ToList();
		}

		public static GameObject Build(JsonElement e, Transform parent)
		{
			GameObject go = new GameObject(Text(e, "name", "GameObject"));
			go.tag = Text(e, "tag", "Untagged");
			JsonElement v;
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("active", out v) && !v.GetBoolean()) go.SetActive(false);
			if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3));
			if (e.TryGetProperty("rotation", out v)) go.transform.localRotation = Quaternion.Euler(0, 0, v.GetSingle());
			if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Convert(v, typeof(Vector3));
			if (parent != null) parent.Attach(go.transform);
			if (e.TryGetProperty("components", out v))
			{
				foreach (JsonElement c in v.EnumerateArray())
				{
					Type type = Find_Type(c.GetProperty("type").GetString());
					Component component = (Component)Activator.CreateInstance(type, true);
					go.Add_Component(component);
					Set_Fields(component, c);
				}
			}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform);
			return go;
		}

		static string Text(JsonElement e, string key, string fallback)
		{
			JsonElement v;
			return e.TryGetProperty(key, out v) ? v.GetString() : fallback;
		}

		static Type Find_Type(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			Type script = Assembly.Load("Assembly-CSharp").GetType(name);
			if (script == null) throw new ArgumentException("No component type " + name);
			return script;
		}

		static void Set_Fields(object target, JsonElement e)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type") continue;
				MemberInfo member = null;
				for (Type t = target.GetType(); t != null && member == null; t = t.BaseType)
					member = (MemberInfo)t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						?? t.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (member == null) throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
				FieldInfo field = member as FieldInfo;
				PropertyInfo property = member as PropertyInfo;
				Type type = field != null ? field.FieldType : property.PropertyType;
				if (p.Value.ValueKind == JsonValueKind.Object)
				{
					object inner = field != null ? field.GetValue(target) : property.GetValue(target);
					Set_Fields(inner, p.Value);
					continue;
				}
				object value = Convert(p.Value, type);
				if (field != null) field.SetValue(target, value); else property.SetValue(target, value);
			}
		}

		static object Convert(JsonElement v, Type type)
		{
			if (type == typeof(float)) return v.GetSingle();
			if (type == typeof(int)) return v.GetInt32();
			if (type == typeof(byte)) return v.GetByte();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type == typeof(string)) return v.GetString();
			if (type.IsEnum) return Enum.Parse(type, v.GetString());
			if (type == typeof(PhysicsMaterial2D)) return new PhysicsMaterial2D { name = v.GetString() };
			if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(v.GetString());
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				JsonElement[] items = v.EnumerateArray().ToArray();
				Array array = Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], element), i);
				return array;
			}
			float[] f = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
			if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
			if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
			if (type == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
			if (type == typeof(Rect)) return new Rect(f[0], f[1], f[2], f[3]);
			throw new ArgumentException("Cannot read a " + type.Name + " from a prefab file");
		}
	}
}
