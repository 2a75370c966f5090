// Stand-in for Unity's Resources and TextAsset: Load finds a prefab the host registered, else a
// file in the "Resources" folder beside the program: X.wav gives an AudioClip (see Audio.cs), X.csv
// or X.txt a TextAsset. Loaded assets are kept, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Forget() { loaded.Clear(); }

		public static Object Load(string path)
		{
			if (Host.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			if (loaded.TryGetValue(path, out Object asset) && asset) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".wav")) asset = AudioClip.FromWav(name, File.ReadAllBytes(file + ".wav"));
			else if (File.Exists(file + ".csv")) asset = new TextAsset(name, File.ReadAllBytes(file + ".csv"));
			else if (File.Exists(file + ".txt")) asset = new TextAsset(name, File.ReadAllBytes(file + ".txt"));
			else return null;
			return loaded[path] = asset;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	public class TextAsset : Object
	{
		public readonly byte[] bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			this.bytes = bytes;
		}

		public string text { get { return WWW.Utf8(bytes); } }
	}
}
