// Stand-in for Unity's AudioClip and AudioSource: a clip is a name and a length read from its WAV
// header; a source plays it silently and counts as playing until the clip's length has passed in
// game time, or until stopped if it loops.
using System;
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

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Host.time - startTime < clip.length); }
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Host.time;
		}

		public void Stop() { playing = false; }
	}
}
