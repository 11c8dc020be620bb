// Stand-in for Unity's platform services (UnityEngine, UnityEngine.SceneManagement): Application, Screen,
// PlayerPrefs (kept in a file), Resources (assets the host registered) and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Application, Screen, PlayerPrefs, Resources and SceneManager for a host
	/// with no device. Screen is fixed at 800 by 480 pixels and the platform is always Android,
	/// where Unity reports the real device.
	/// </summary>
	public enum RuntimePlatform { Android }
	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class Application
	{
		/// <summary>The device the game is built for.</summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void Quit()
		{
			Host.Print("Application.Quit");
			Host.QuitRequested = true;
		}
		public static void LoadLevel(string name) => Host.RequestScene(name);

		/// <summary>There is no renderer: writes a blank PNG of the screen's size times superSize.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int scale = Math.Max(1, superSize), width = Screen.width * scale, height = Screen.height * scale;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[width + 1];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			using var file = new BinaryWriter(File.Create(filename));
			file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			foreach (int v in new[] { width, height }) header.Write(BigEndian((uint)v));
			header.Write(new byte[] { 8, 0, 0, 0, 0 });
			Chunk(file, "IHDR", header.ToArray());
			Chunk(file, "IDAT", raw.ToArray());
			Chunk(file, "IEND", new byte[0]);
		}

		static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static void Chunk(BinaryWriter file, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			data.CopyTo(body, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			file.Write(BigEndian((uint)data.Length));
			file.Write(body);
			file.Write(BigEndian(~crc));
		}
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 480;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	/// <summary>Kept in a text file that survives the process; FilePath is set by the host (tests use their own).</summary>
	public static class PlayerPrefs
	{
		static string filePath = "playerprefs.txt";
		static Dictionary<string, string> values;

		public static string FilePath { get => filePath; set { filePath = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(filePath))
					foreach (string line in File.ReadAllLines(filePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			// Each change rewrites the file at once, where Unity keeps changes in memory until
			// Save or quit.
			if (value == null) Values.Remove(key); else Values[key] = value;
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(filePath, lines);
		}

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
		public static void SetString(string key, string value) => Set(key, value);
		public static void DeleteKey(string key) => Set(key, null);
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => Host.resources.TryGetValue(path, out Object o) ? o as T : null;
		/// <summary>Nothing is loaded from disk here, so there is nothing to unload.</summary>
		public static void UnloadUnusedAssets() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
	}
}
