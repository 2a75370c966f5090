// Ads, web view, sound, the start, game over and ending screens, scene changes, eye blink, tap marker,
// typing and CSV reading, each through the game's own classes as the start program joins them.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// a new run of the program: the first scene's objects, with a fresh data folder unless one is kept
	internal static string Boot(string adsUrl = null, string data = null)
	{
		Host.Reset();
		BannerView.All.Clear();
		InterstitialAd.All.Clear();
		data = data ?? Directory.CreateTempSubdirectory().FullName;
		Application.persistentDataPath = data;
		Application.temporaryCachePath = Path.Combine(data, "cache");
		Scenes.Register(adsUrl);
		Host.LoadScene("First");
		Host.Frame();
		return data;
	}

	[Fact] // the ads-off setting
	public void AdsOffSettingSurvivesANewAdsManager()
	{
		string data = Boot();
		Assert.True(AdsManager.instance.AdsViewFlg);
		AdsManager.instance.Set_AdsView(false);
		Boot(null, data);
		Assert.False(AdsManager.instance.AdsViewFlg);
	}

	[Fact] // banners
	public void BannersFollowTheRequestTheAdsOffSettingAndThePause()
	{
		Boot();
		AdsManager.instance.ctrlShowBanner(2, true);
		Assert.False(BannerView.All[0].IsShown);
		Assert.True(BannerView.All[1].IsShown);

		AdsManager.instance.ctrlShowBanner(1, true);
		Host.Pause(true);
		Assert.False(BannerView.All[0].IsShown);
		Host.Pause(false);
		Assert.True(BannerView.All[0].IsShown);
		Assert.Equal(1, InterstitialAd.All[0].ShowCount);

		// ads off: a new scene's layout hides them, and no request shows one
		AdsManager.instance.Set_AdsView(false);
		Host.LoadScene("Title");
		Host.Run(1f);
		Assert.False(BannerView.All[1].IsShown);
		AdsManager.instance.ctrlShowBanner(1, true);
		Assert.False(BannerView.All[0].IsShown);
	}

	[Fact] // the interstitial
	public void AClosedInterstitialIsReloaded()
	{
		Boot();
		AdsManager.instance.ctrlShowInters();
		Assert.Equal(2, InterstitialAd.All.Count);
		Assert.True(InterstitialAd.All[0].IsDestroyed);
		Assert.True(InterstitialAd.All[1].IsLoaded());
	}

	[Fact] // the rewarded video
	public void RewardedVideoPlaysOncePreparedWithOrWithoutReward()
	{
		Boot();
		AdsManager ads = AdsManager.instance;
		Assert.True(ads.CheckShowVideo());
		ads.ctrlShowVideo();
		Assert.True(ads.MoviReward);
		Assert.False(ads.CheckShowVideo());
		ads.ReloadMovie();
		ads.ctrlShowVideo_NoReward();
		Assert.False(ads.MoviReward);
	}

	// a settings server on 127.0.0.1: Pub/ver.txt and Pub/ads.json
	sealed class AdsServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public string Url, Ver, Json, Slow, Missing;		// a file answered after 6 s, a file answered 404

		public AdsServer()
		{
			int port = new System.Random().Next(20000, 60000);
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext c = listener.GetContext();
						if (Slow != null && c.Request.Url.AbsolutePath.EndsWith(Slow)) Thread.Sleep(6000);
						if (Missing != null && c.Request.Url.AbsolutePath.EndsWith(Missing)) c.Response.StatusCode = 404;
						byte[] body = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath.EndsWith("ver.txt") ? Ver : Json);
						c.Response.OutputStream.Write(body, 0, body.Length);
						c.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
		}

		public void Dispose() { listener.Close(); }
	}

	[Fact] // the remote ad settings
	public void RemoteAdSettingsAreDownloadedCachedAndReadBack()
	{
		string data;
		using (var server = new AdsServer { Ver = "2", Json = "[{\"adType\":\"webView\",\"webViewUrl\":\"http://a/\",\"frequency\":3},{\"adType\":\"banner\",\"webViewUrl\":\"http://b/\",\"frequency\":9}]" })
		{
			// newer version: downloaded, cached and recorded; the banner entry changes nothing
			data = Boot(server.Url);
			Host.Run(10f);		// the version, then the settings: AdsWWW waits up to fTimeOut (5 s) for each
			Assert.Equal("http://a/", AdsManager.instance.webViewUrl);
			Assert.Equal(3, AdsManager.instance.webViewFreq);
			Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "ads.json")));
			Assert.Equal(2, PlayerPrefs.GetInt("AdsVer_AndroidPub"));

			// version not newer: the cached file, not the server's new one
			server.Json = "[{\"adType\":\"webView\",\"webViewUrl\":\"http://c/\",\"frequency\":1}]";
			Boot(server.Url, data);
			Host.Run(10f);
			Assert.Equal("http://a/", AdsManager.instance.webViewUrl);

			// a version answered after the time-out fails as a network error does: the cache
			server.Slow = "ver.txt";
			Boot(server.Url, data);
			Host.Run(10f);
			Assert.Equal("http://a/", AdsManager.instance.webViewUrl);

			// a newer version whose settings come after the time-out: the cache and its version stay
			server.Ver = "3";
			server.Slow = "ads.json";
			Boot(server.Url, data);
			Host.Run(10f);
			Assert.Equal(2, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
			Assert.Contains("http://a/", File.ReadAllText(Path.Combine(Application.temporaryCachePath, "ads.json")));

			// no version and no cache: the settings are downloaded, and the stored version stays
			server.Slow = null;
			server.Missing = "ver.txt";
			File.Delete(Path.Combine(Application.temporaryCachePath, "ads.json"));
			Boot(server.Url, data);
			Host.Run(10f);
			Assert.Equal("http://c/", AdsManager.instance.webViewUrl);
			Assert.Equal(2, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
		}
		// server down with a cached version: the cache
		Boot("http://127.0.0.1:1/", data);
		Host.Run(10f);
		Assert.Equal("http://c/", AdsManager.instance.webViewUrl);
	}

	[Fact] // the web-view panel
	public void WebViewOpensAfterFourSecondsUnlessAdsAreOffAndCloses()
	{
		Boot();
		Screen.width = 1920; Screen.height = 1080;
		try
		{
			AdsManager.instance.webViewUrl = "http://a/";
			AdsManager.instance.webViewFreq = 1;
			PlayerPrefs.SetString("noadactive", "1");
			Host.LoadScene("Ending");
			Host.Run(5f);
			Assert.Null(GameObject.Find("WebViewObject"));

			PlayerPrefs.DeleteKey("noadactive");
			Host.LoadScene("Ending");
			Host.Run(3.9f);
			Assert.Null(GameObject.Find("WebViewObject"));
			Host.Run(0.2f);
			WebViewObject web = GameObject.Find("WebViewObject").GetComponent<WebViewObject>();
			Assert.Equal(("http://a/", 701, 324, 701, 324, true), (web.Url, web.MarginLeft, web.MarginTop, web.MarginRight, web.MarginBottom, web.Visible));
			Assert.True(GameObject.Find("webViewMask").GetComponent<BoxCollider>().enabled);

			Assert.True(Host.Tap("Button"));
			Host.Frame();
			Assert.False(web.Visible);
			Assert.Null(GameObject.Find("Seec_Canvas"));
			Assert.False(GameObject.Find("webViewMask").GetComponent<BoxCollider>().enabled);
		}
		finally { Screen.width = 1080; Screen.height = 1920; }
	}

	static AudioSource Source(string name)
	{
		AudioClip clip = Resources.Load("Audio/" + name) as AudioClip;
		return AudioManager.instance.gameObject.GetComponents<AudioSource>().First(s => s.clip != null && s.clip.name == clip.name);
	}

	[Fact] // sound
	public void SoundsPlayFadeStopByTypeAndAreDestroyed()
	{
		Boot();
		AudioManager am = AudioManager.instance;
		am._SetData("mystery", enumSoundType.BGM, false, 0.8f, true);
		am._SetData("button", enumSoundType.SE, false, 1f, false);
		Assert.Equal(0.5f, am._ReturnSoundLength("mystery"), 2);

		am._PlayVolume("mystery", 0.2f, 0.8f, 1f);
		Host.Run(0.5f);
		Assert.Equal(0.5f, am._ReturnSoundVolume("mystery"), 1);
		Host.Run(0.6f);
		Assert.Equal(0.8f, am._ReturnSoundVolume("mystery"), 3);

		am._StopEffect("mystery", 1f);
		Host.Run(0.5f);
		Assert.Equal(0.4f, am._ReturnSoundVolume("mystery"), 1);
		Host.Run(0.6f);
		Assert.False(Source("mystery").isPlaying);
		Assert.Equal(0.8f, am._ReturnSoundVolume("mystery"), 3);

		// the loop flag keeps an effect playing past its length
		am._ChgLoopFlg("button", true);
		am._Play("button");
		am._Play("mystery");
		am._Stop(enumSoundType.BGM);
		Host.Run(1f);
		Assert.False(Source("mystery").isPlaying);
		Assert.True(Source("button").isPlaying);

		am._Destroy("button");
		Assert.Equal(0f, am._ReturnSoundLength("button"));
		am._ALLSoundStop();
		Assert.False(Source("mystery").isPlaying);

		// a fade-out cut short by another sound's fade-out: its sound stops at its own volume
		am._SetData("cancel", enumSoundType.SE, false, 1f, true);
		am._Play("mystery");
		am._StopEffect("mystery", 1f);
		Host.Run(0.5f);
		am._Play("cancel");
		am._StopEffect("cancel", 1f);
		Assert.False(Source("mystery").isPlaying);
		Assert.Equal(0.8f, am._ReturnSoundVolume("mystery"), 3);
	}

	[Fact] // the stage start screen
	public void StartScreenShowsTheStageAndLeadsToTheGameOrTheOpening()
	{
		Boot();
		// stage 1 on a first start: the opening
		Host.LoadScene("GameStart");
		Host.Run(1.1f);
		Host.Tap("StartButton");
		Host.Run(1.5f);
		Assert.Equal("Opening", Application.loadedLevelName);

		// a later stage: the start wipes the saved data but keeps the clear count
		PPManager.instance.setPP("ClearStgNum", 5);
		AppManager.instance.iChallengeStgNum = 6;
		Host.LoadScene("GameStart");
		Host.Frame();
		Assert.Equal("start_6", GameObject.Find("StageTitle").GetComponent<UISprite>().spriteName);
		Assert.NotNull(GameObject.Find(Program.BlockerName));
		Host.Run(1.1f);
		Assert.True(Host.Tap("StartButton"));
		Host.Run(1.5f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("ClearStgNum"));
	}

	[Fact] // scene changes
	public void LoadSceneLeadsOnToTheSceneNamed()
	{
		Boot();
		AppManager.instance.strLoadScene = "Title";
		AppManager.instance.setMoveScene("Load");
		Host.Frame();
		Assert.Equal("Load", Application.loadedLevelName);
		Host.Frame();
		Host.Frame();
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact] // the game over screen
	public void GameOverKeepsTheClearCountAndCapsTheStage()
	{
		Boot();
		PPManager.instance.setPP("ClearStgNum", 5);
		PlayerPrefs.SetInt("Start", 1);
		AppManager.instance.iChallengeStgNum = 12;
		Host.LoadScene("GameOver");
		Host.Run(1f);
		Host.Tap("Bg");
		Host.Run(1.5f);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("ClearStgNum"));
		Assert.Equal(9, PlayerPrefs.GetInt("ChallengeStgNum"));
		Assert.False(PlayerPrefs.HasKey("Start"));
	}

	[Theory] // the ending screen
	[InlineData(8, 9)]
	[InlineData(7, 7)]
	public void EndingRaisesOnlyAClearCountOfEight(int before, int after)
	{
		Boot();
		PPManager.instance.setPP("ClearStgNum", before);
		Host.LoadScene("Ending");
		Host.Run(1f);
		Host.Tap("Bg");
		Assert.True(GameObject.Find("ReviewPopUp").activeSelf);
		Host.Tap("Bg");
		Host.Run(3.5f);
		Assert.Equal(after, PlayerPrefs.GetInt("ClearStgNum"));
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact] // eye blink
	public void EyeBlinkPausesTheAnimationThenRestartsIt()
	{
		Boot();
		UISpriteAnimation Eye(string sprite)
		{
			var face = new GameObject("Face");
			face.AddComponent<UISprite>().spriteName = sprite;
			Mabataki m = face.AddComponent<Mabataki>();
			m.goNicsEye = new GameObject("Eye");
			return m.uisaNicsEye = m.goNicsEye.AddComponent<UISpriteAnimation>();
		}
		UISpriteAnimation often = Eye("face1"), rare = Eye("face2");
		Host.Run(1f);
		Assert.False(often.enabled);
		Assert.True(rare.enabled);
		Host.Run(11.1f);
		Assert.False(rare.enabled);
		Host.Run(15f);
		Assert.True(rare.enabled);
	}

	// the talk window and typer as the Game scene holds them
	static GameManager TalkScene()
	{
		var mgr = new GameObject("SceneManager");
		GameManager gm = mgr.AddComponent<GameManager>();
		gm.C_TalkObj.goParrent = new GameObject("TalkWindow");
		gm.C_TalkObj.goTap = new GameObject("Tap");
		gm.C_TalkObj.uilFullLabel = new GameObject("FullLabel").AddComponent<UILabel>();
		return gm;
	}

	[Fact] // the tap marker
	public void TapMarkerFollowsTapsAboveTheLineAndSnapsNearIt()
	{
		Boot();
		GameManager gm = TalkScene();
		var circle = new GameObject("Circle").AddComponent<UISprite>();
		circle.enabled = false;
		BoxCollider bg = new GameObject("Bg01").AddComponent<BoxCollider>();
		BoxCollider trigger = new GameObject("Trigger").AddComponent<BoxCollider>();
		new GameObject("WrongTap").AddComponent<TouchAction>();
		Host.Frame();

		// screen centre is world (0, 0): 20 below the line snaps onto it and leaves the colliders on
		Host.Tap("WrongTap", new Vector2(640, 940));
		Assert.True(circle.enabled);
		Assert.Equal((100f, 0f), (circle.transform.position.x, circle.transform.position.y));
		Assert.True(bg.enabled && trigger.enabled);

		Host.Tap("WrongTap", new Vector2(440, 1160));
		Assert.Equal((-100f, 200f), (circle.transform.position.x, circle.transform.position.y));
		Assert.False(bg.enabled || trigger.enabled);
	}

	[Fact] // typewriter text
	public void TypingTextTypesALineWithBreaksThenClears()
	{
		Boot();
		GameManager gm = TalkScene();
		TypingText tt = new GameObject("TyperManager").AddComponent<TypingText>();
		Host.Frame();
		tt.strMessageText = "ab@c";
		Host.Frame(); Host.Frame();
		Assert.Equal("ab", gm.C_TalkObj.uilFullLabel.text);
		Assert.True(tt.bAnimeStatus);
		Host.Run(0.2f);
		Assert.Equal("ab\nc", gm.C_TalkObj.uilFullLabel.text);
		Assert.Equal("", tt.strMessageText);
		Assert.False(tt.bAnimeStatus);
	}

	[Fact] // CSV reading
	public void CsvGridKeepsQuotedCommasAndDoubledQuotes()
	{
		string[,] grid = MyLib.MyCSV.SplitCsvGrid("a,\"b,c\",\"d\"\"e\"\r\nf,,h\r\n");
		Assert.Equal(2, grid.GetLength(0));
		Assert.Equal(new[] { "a", "b,c", "d\"e", "f", "", "h" },
			new[] { grid[0, 0], grid[0, 1], grid[0, 2], grid[1, 0], grid[1, 1], grid[1, 2] });

		// line feeds alone, and a last line without a line break: the same grid
		grid = MyLib.MyCSV.SplitCsvGrid("a,b,c\nd,e,f");
		Assert.Equal(new[] { "a", "b", "c", "d", "e", "f" }, grid.Cast<string>());
	}
}
