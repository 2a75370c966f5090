// Stand-in for Unity's Application, Time and Screen: the loaded scene and scene loading (done at
// the end of the frame by Host), the data folders, game time, and the screen size (settable by the
// host; a portrait phone by default).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string mData, mCache;

		public static string loadedLevelName { get { return Host.loadedLevelName; } }

		public static void LoadLevel(string name) { Host.pendingLevel = name; }

		public static string persistentDataPath
		{
			get { return Folder(mData ?? Path.Combine(AppContext.BaseDirectory, "data")); }
			set { mData = value; PlayerPrefs.Forget(); }
		}

		public static string temporaryCachePath
		{
			get { return Folder(mCache ?? Path.Combine(AppContext.BaseDirectory, "cache")); }
			set { mCache = value; }
		}

		static string Folder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get { return Host.FrameStep * timeScale; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}
}
