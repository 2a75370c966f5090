// The scenes as the Unity editor would have saved them: objects, components and inspector values
// that the scripts use, nothing more. Builders run inside Host.LoadScene; Awake follows the build.
using System;
using System.Reflection;
using GoogleMobileAds.Api;
using MyLib;
using UnityEngine;

static class Scenes
{
	public static void Register(string adsUrl)
	{
		Host.RegisterScene("First", () => First(adsUrl));
		Host.RegisterScene("GameStart", GameStart);
		Host.RegisterScene("GameOver", GameOver);
		Host.RegisterScene("Ending", Ending);
		foreach (string s in new[] { "Load", "Title", "Opening" }) Host.RegisterScene(s, () => { });
		GameScene.Register();
		StagePrefabs.Register();

		// blank placeholders: a black sprite fading in (0→1) or out (1→0), off until the code enables it
		Host.RegisterPrefab("Common/BlackFadeIn", go => Fade(go, 0f, 1f));
		Host.RegisterPrefab("Common/BlackFadeOut", go => Fade(go, 1f, 0f));
	}

	// objects living for the whole run; each one's own Awake calls DontDestroyOnLoad
	static void First(string adsUrl)
	{
		Obj("AppManager").AddComponent<AppManager>();
		Obj("PPManager").AddComponent<PPManager>();
		Obj("AudioManager").AddComponent<AudioManager>();

		GameObject ads = Obj("AdsManager");
		AdsManager am = ads.AddComponent<AdsManager>();
		ads.AddComponent<AdsWWW>();
		ads.AddComponent<AdsViewSeting>();
		// example unit ids
		am.Android_admob_Banner = new[] {
			new AdsManager.C_admob_Banner { Size = AdsManager.enumAdmobAdSize.SmartBanner, adUnitId = "banner-1", Position = AdPosition.Bottom },
			new AdsManager.C_admob_Banner { Size = AdsManager.enumAdmobAdSize.MediumRectangle, adUnitId = "banner-2", Position = AdPosition.Center },
		};
		am.Android_admob_Interstitial = "interstitial-1";
		am.AdfuriMovie = ads.AddComponent<AdfurikunMovieRewardUtility>();
		am.AdfuriMovie.config.androidAppID = "example_app_id";
		if (adsUrl != null)
		{
			am.C_AdsWWWInfo.bUseWWW = true;
			am.C_AdsWWWInfo.URL = adsUrl;			// the game adds "Pub/"
			am.C_AdsWWWInfo.Ver_Android = "ver.txt";
			am.C_AdsWWWInfo.Setting_Android = "ads.json";
		}
	}

	static void GameStart()
	{
		GameObject mgr = Obj("SceneManager");
		GameObject bottom = Obj("Bottom"), middle = Obj("Middle");
		GameObject fade = Obj("SceneFadeOut", bottom, false);
		Fade(fade, 1f, 0f);
		GameStartManager gsm = mgr.AddComponent<GameStartManager>();
		gsm.goBtoomObj = bottom;
		gsm.goMiddleObj = middle;
		gsm.goAllNotActive = Blocker();
		Set(gsm, "goSceneFadeOut", fade);
		gsm.uisStageTitle = Obj("StageTitle", middle).AddComponent<UISprite>();
		Button("StartButton", middle, "moveNextGame");
		WebViewPanel(mgr);
	}

	static void GameOver()
	{
		GameObject mgr = Obj("SceneManager"), middle = Obj("Middle");
		GameOverManager gom = mgr.AddComponent<GameOverManager>();
		gom.goMiddleObj = middle;
		gom.goAllNotActive = Blocker();
		Button("Bg", middle, "moveTitleScene");
	}

	static void Ending()
	{
		GameObject mgr = Obj("SceneManager"), middle = Obj("Middle");
		EndingManager em = mgr.AddComponent<EndingManager>();
		em.goMiddleObj = middle;
		em.goAllNotActive = Blocker();
		em.goReviewPopUp = Obj("ReviewPopUp", middle, false);
		Button("ReviewClose", em.goReviewPopUp, "destroyPopUp");
		em.BgBtnMng = Button("Bg", middle, "setBgMethod").GetComponent<BtnMng>();
		WebViewPanel(mgr);
	}

	// the panel greeWebView opens; its close button calls closeWebview on the object holding greeWebView
	static void WebViewPanel(GameObject holder)
	{
		holder.AddComponent<greeWebView>();
		GameObject canvas = Obj("Seec_Canvas");
		Obj("Image", canvas, false);
		Button("Button", canvas, "closeWebview").SetActive(false);
		Obj("webViewMask").AddComponent<BoxCollider>().enabled = false;
	}

	// ---- helpers ----

	internal static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	// NGUI's full-screen collider in front of everything; Program's tap treats it as catching taps
	static GameObject Blocker()
	{
		GameObject go = Obj(Program.BlockerName);
		go.AddComponent<BoxCollider>();
		return go;
	}

	// a collider calling func on the SceneManager
	internal static GameObject Button(string name, GameObject parent, string func, params string[] args)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		MyMethod.setBm(ref go, func, MyDT.EnumBtnTarget.SceneManager, args.Length > 0 ? args : null, false);
		return go;
	}

	internal static void Fade(GameObject go, float from, float to, bool running = false)
	{
		go.AddComponent<UISprite>().alpha = from;
		TweenAlpha ta = go.AddComponent<TweenAlpha>();
		ta.from = from;
		ta.to = to;
		ta.enabled = running;
	}

	// a private [SerializeField] as the inspector sets it
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
