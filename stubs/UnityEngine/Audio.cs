// Stand-in for Unity's AudioClip and AudioSource: a clip is a name and a length read from its WAV
// header; a source plays it silently and counts as playing until the clip's length has passed in
// game time, or until stopped if it loops. Each start and stop prints one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		// length = size of the "data" chunk / byte rate of the "fmt " chunk
		internal static AudioClip FromWav(string name, byte[] b)
		{
			int byteRate = 0, dataSize = 0;
			for (int i = 12; i + 8 <= b.Length;)
			{
				string id = Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(b, i + 16);
				if (id == "data") { dataSize = size; break; }
				i += 8 + size + (size & 1);
			}
			return new AudioClip { name = name, length = byteRate > 0 ? (float)dataSize / byteRate : 0f };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		double startTime;
		static readonly List<AudioSource> sounding = new List<AudioSource>();

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Host.time - startTime < clip.length); }
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Host.time;
			if (!playing) return;
			Console.WriteLine("[Audio] " + clip.name + " playing (volume " + volume.ToString("0.##", CultureInfo.InvariantCulture) + ", " + (loop ? "loop" : "once") + ")");
			if (!sounding.Contains(this)) sounding.Add(this);
		}

		public void Stop()
		{
			if (sounding.Remove(this)) Console.WriteLine("[Audio] " + clip.name + " stopped");
			playing = false;
		}

		// each frame: a clip whose length has passed has stopped
		internal static void Frame()
		{
			foreach (AudioSource s in sounding.ToArray())
				if (!s.isPlaying) s.Stop();
		}
	}
}
