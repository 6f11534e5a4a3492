// Stand-in for the engine's services: time, saved preferences (kept in a file), the
// application and scene loading, and the device (screen, graphics memory, gyro, quality).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.time; } }
	}

	/// <summary>Preferences kept in a text file: Save writes it, DeleteAll empties them.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts[0] == "i")
					values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else if (parts[0] == "f")
					values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				else
					values[parts[1]] = parts[2];
			}
		}

		public static void Save()
		{
			File.WriteAllLines(file, values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s")
				+ "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		static T Get<T>(string key, T fallback)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : fallback;
		}

		public static int GetInt(string key, int fallback = 0) { return Get(key, fallback); }
		public static float GetFloat(string key, float fallback = 0) { return Get(key, fallback); }
		public static string GetString(string key, string fallback = "") { return Get(key, fallback); }
	}

	public enum SystemLanguage { English, Spanish }

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;

		/// <summary>Swaps the scene at the end of the current frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneName(index)); }

		/// <summary>
		/// Preferences are not written to the file here; Unity saves them to disk when the
		/// application quits, but here only an explicit PlayerPrefs.Save reaches the file.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quitRequested = true;
		}

		public static string persistentDataPath { get { return Engine.dataPath; } }

		/// <summary>
		/// Only Spanish or English comes back here; Unity reports many more languages.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English; }
		}
	}

	/// <summary>The device the game runs on; the host sets what it has.</summary>
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class SystemInfo
	{
		public static int graphicsMemorySize = 512;
		public static bool supportsGyroscope;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		public static readonly Gyroscope gyro = new Gyroscope();
	}

	public static class QualitySettings
	{
		static int level = 5;

		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspectorAttribute : Attribute
	{
	}
}
