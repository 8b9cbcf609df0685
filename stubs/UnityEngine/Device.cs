// Stand-in for the Unity engine (not the engine itself): the phone's sound, vibration, screen,
// store page and saved preferences. Each output prints one line instead.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			System.Console.WriteLine("[sound] " + clip.name);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			System.Console.WriteLine("[vibrate]");
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			System.Console.WriteLine("[open] " + url);
		}
	}

	public static class Screen
	{
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			System.Console.WriteLine("[screen] " + width + "x" + height);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	/// <summary>
	/// Saved as key=value lines in PlayerPrefs.txt in the working folder, read at first use.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, int>();
				if (File.Exists(FILE))
				{
					foreach (string line in File.ReadAllLines(FILE))
					{
						string[] pair = line.Split('=');
						values[pair[0]] = int.Parse(pair[1]);
					}
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values())
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FILE, lines.ToArray());
		}
	}
}
