// Stand-in for Unity's WWW: fetches an http(s):// URL with HttpClient, or reads a file:// URL, in
// the background. While fetches are in flight a frame waits up to one frame step for them, so game
// time keeps pace with real time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		static readonly List<Task> pending = new List<Task>();

		volatile bool done;
		byte[] mBytes = new byte[0];
		string mError;

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public string error { get { return done ? mError : null; } }
		public byte[] bytes { get { return done ? mBytes : new byte[0]; } }
		public string text { get { return Utf8(bytes); } }

		public WWW(string url)
		{
			this.url = url;
			lock (pending) pending.Add(Task.Run(Fetch));
		}

		async Task Fetch()
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					mBytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else
				{
					using (HttpResponseMessage r = await http.GetAsync(url))
					{
						mBytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
			}
			catch (Exception ex) { mError = ex.Message; }
			done = true;
		}

		internal static void AwaitPending(float seconds)
		{
			Task[] t;
			lock (pending)
			{
				pending.RemoveAll(x => x.IsCompleted);
				t = pending.ToArray();
			}
			if (t.Length > 0) Task.WaitAll(t, TimeSpan.FromSeconds(seconds));
		}

		internal static string Utf8(byte[] b)
		{
			string s = Encoding.UTF8.GetString(b);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}
	}
}
