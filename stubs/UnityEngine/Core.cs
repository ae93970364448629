// Stand-in for UnityEngine's Time, Input, KeyCode, Random, Debug, Application, AsyncOperation, Resources and WWW:
// the host sets the clock and the input each frame; scenes load at the end of the frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { None = 0, Return = 13, Escape = 27 }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so other buttons are never down or up here; Unity reports
		/// every mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Press(KeyCode key) { held.Add(key); down.Add(key); }
		internal static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		internal static void Mouse(bool pressed)
		{
			if (pressed && !mouseHeld) mouseDown = true;
			if (!pressed && mouseHeld) mouseUp = true;
			mouseHeld = pressed;
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = mouseUp = false;
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static float value { get { return generator.Next(0, 16777217) / 16777216f; } }
		internal static void Seed(int seed) { generator = new System.Random(seed); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		static string data;
		static string persistent;
		static AsyncOperation pending;

		public static int loadedLevel { get; internal set; }

		public static string dataPath
		{
			get
			{
				// Found by walking up from the working directory, then from the executable's
				// folder, to a folder holding src/Assets; it stays null if none is found, unlike
				// Unity's fixed data folder.
				if (data == null)
				{
					foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
						for (var dir = new DirectoryInfo(start); dir != null && data == null; dir = dir.Parent)
							if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets"))) data = Path.Combine(dir.FullName, "src", "Assets");
				}
				return data;
			}
		}

		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		public static string persistentDataPath
		{
			get
			{
				if (persistent == null) persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "CornerStone");
				Directory.CreateDirectory(persistent);
				return persistent;
			}
			internal set { persistent = value; }
		}

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			// An unknown name finds -1, so no load is pending and nothing happens; Unity logs an
			// error instead.
			LoadLevel(Engine.scenes.FindIndex(s => s.Key == name));
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			pending = new AsyncOperation();
			return pending;
		}

		internal static void Loaded()
		{
			if (pending != null) pending.isDone = true;
			pending = null;
		}

		public static void Quit() { Engine.quitRequested = true; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			string folder = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file));
				// Any type but TextAsset yields a Texture2D with no pixels; Unity returns the
				// asset as the type asked for.
				byte[] png = File.ReadAllBytes(file);
				int width = png.Length > 24 ? (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19] : 0;
				int height = png.Length > 24 ? (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23] : 0;
				var texture = new Texture2D(width, height);
				texture.name = Path.GetFileNameWithoutExtension(file);
				return texture;
			}
			return null;
		}
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}
