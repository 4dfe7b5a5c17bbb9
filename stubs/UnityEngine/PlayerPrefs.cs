// Stand-in for Unity: PlayerPrefs, kept in a JSON file whose place can be set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string file_path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Program", "PlayerPrefs.json");

		// Where the keys are kept; setting it reads them from that file at the next use.
		public static string File_path { get { return file_path; } set { file_path = value; values = null; } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					string text = File.Exists(file_path) ? File.ReadAllText(file_path) : "";
					values = string.IsNullOrWhiteSpace(text) ? new Dictionary<string, JsonElement>() : JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(text);
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		/// <summary>
		/// A key saved with SetFloat also reads back here, truncated (2.7 gives 2), where Unity
		/// gives the default for a key stored as another type.
		/// </summary>
		public static int GetInt(string key, int default_value) { JsonElement v; return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : default_value; }
		public static float GetFloat(string key, float default_value) { JsonElement v; return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : default_value; }
		public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetFloat(string key, float value) { Values[key] = JsonSerializer.SerializeToElement(value); }

		public static void Save()
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(file_path));
			Directory.CreateDirectory(folder);
			File.WriteAllText(file_path, JsonSerializer.Serialize(Values));
		}
	}
}
