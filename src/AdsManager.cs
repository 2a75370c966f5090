/*
 * Keeps one persistent object that owns the Google Mobile Ads banners and interstitial and a
 * reward-video helper, and gates them on a show-ads flag stored in PlayerPrefs. Awake enforces the
 * single instance and reads the flag. When the remote-settings option is on, Awake also appends a
 * Dev/ or Pub/ folder to the settings URL and hands off to the AdsWWW component on the same
 * object. Start then initialises the video, requests one interstitial and one banner per Android
 * entry, and has AdsViewSeting hide banners 1 and 2. Callers then use ctrlShowBanner,
 * ctrlShowInters and the two ctrlShowVideo methods, which check the flag or video readiness first.
 */
using UnityEngine;
using GoogleMobileAds.Api;

using LitJson;

public class AdsManager : MonoBehaviour
{
	//---単純なシングルトン実装開始
	static private AdsManager AdsManagerInstance = null;
	/// <summary>
	/// Returns the first AdsManager whose Awake ran; callers reaching it before that get null.
	/// </summary>
	static public AdsManager instance
	{
		get
		{
			return AdsManagerInstance;
		}
	}
	//---単純なシングルトン実装終了

	// 広告非表示時　SetCookieフラグ
	const string prsKayName = "AdsViewFlg";
	/// <summary>
	/// Mirrors the PlayerPrefs value under prsKayName, which holds 1 for show and 0 for hide;
	/// Get_AdsView and Set_AdsView keep the two in step.
	/// </summary>
	[HideInInspector]
	public bool			AdsViewFlg = true;

	private Rect recOnGui;
	/// <summary>
	/// Filled by AdsWWW from a "webView" entry of the downloaded settings JSON.
	/// </summary>
	public string       webViewUrl;
    public int          webViewFreq;

	/// <summary>
	/// Awake appends Dev/ or Pub/ to its URL and copies the Android names into Ver and Setting;
	/// AdsWWW then reads URL, Ver, Setting, bModeDev and fTimeOut from it.
	/// </summary>
	public AdsDataClass.AdsWWWInfo C_AdsWWWInfo = new AdsDataClass.AdsWWWInfo();
	
	//---AdMobの広告情報
	public enum enumAdmobAdSize
	{
		SmartBanner = 0,
		MediumRectangle = 1,
	}
	
	/// <summary>
	/// One inspector banner slot; RequestBanner builds views in array order, so entry i is the
	/// target number i+1 passed to ctrlShowBanner.
	/// </summary>
	[System.Serializable]
	public class C_admob_Banner
	{
		[HideInInspector]
		public string	adName = "AdMobBanner";
		public enumAdmobAdSize	Size;
		public string	adUnitId = string.Empty;
		public AdPosition Position = AdPosition.Bottom;
	}

    [SerializeField]
    public C_admob_Banner[] Android_admob_Banner;
    [SerializeField]
    public string           Android_admob_Interstitial;

    [SerializeField]
    public C_admob_Banner[] ios_admob_Banner;
    [SerializeField]
    public string           ios_admob_Interstitial;

    /// <summary>
    /// Parallel to Android_admob_Banner: index i holds the view built from entry i.
    /// </summary>
    private BannerView[]            admob_bannerView;
	private InterstitialAd			admob_interstitial;

	#region --- AdMob ---

	// 広告表示状態取得
	public void Get_AdsView()
	{
		// On first run, with no key stored, it writes 1 so ads default to shown; afterwards any
		// stored value other than 1 counts as hidden.
		int iGetFlg = 0;

		if( !PlayerPrefs.HasKey(prsKayName) ){
			iGetFlg = 1;
			PlayerPrefs.SetInt(prsKayName, iGetFlg);
		}else{
			iGetFlg = PlayerPrefs.GetInt(prsKayName);
		}

		AdsViewFlg = (iGetFlg == 1)? true : false ;
	}

	// 広告表示状態設定
	public void Set_AdsView(bool View)
	{
		// Only the flag changes here; banners already on screen stay as they are until the next
		// ctrlShowBanner call.
		int iGetFlg = (View == true)? 1 : 0 ;
		PlayerPrefs.SetInt(prsKayName, iGetFlg);
		AdsViewFlg = (iGetFlg == 1)? true : false ;
	}

	#endregion

	void OnGUI()
	{
		GUI.TextField( recOnGui, string.Empty );
	}

	//  Unityがロードされてから一番初めに、一回だけ呼び出される。
	void Awake ()
	{
		//---単純なシングルトン実装開始
		if( AdsManagerInstance != null )
		{
		    // A second copy, for example from reloading the scene that holds this object, removes
		    // its own GameObject and stops before touching ads, so the first instance keeps its
		    // banners.
		    Destroy( gameObject );
		    return;
		}
		else{
			AdsManagerInstance = this;
			DontDestroyOnLoad (gameObject);
		}
		//---単純なシングルトン実装終了

		// 広告表示可否
		Get_AdsView();

		// WWW リクエスト開始
		if( !C_AdsWWWInfo.bUseWWW )	return; 
		
		// DevかPubかで切り替え
		if( C_AdsWWWInfo.bModeDev ) 	C_AdsWWWInfo.URL += "Dev/" ;
		else 							C_AdsWWWInfo.URL += "Pub/" ;
		
		// AndroidかiPhoneかで切り替え
		C_AdsWWWInfo.Ver = C_AdsWWWInfo.Ver_Android ;
		// Only the Android version and settings names are used, whatever the platform.
		C_AdsWWWInfo.Setting = C_AdsWWWInfo.Setting_Android ;
		
		// Needs an AdsWWW component on this same GameObject.
		gameObject.GetComponent<AdsWWW>().WWWConnectStart() ;
	}
    
	//　Unityがロードされてから1回目のUpdateの前に1回だけ呼び出されます。
	void Start ()
	{
		//---Adfuri Movie Reward 動画リワード
		Video_Init ();
			
		RequestInterstitial ();
		RequestBanner ();
		// Relies on AdsViewSeting.Instance having been set in its own Awake; the banners just
		// requested start out hidden.
		AdsViewSeting.Instance.InitadsView(false , false, false);
	}

#region --- AdMob ---
	// 広告表示指示
	public void ctrlShowBanner(int iTarget, bool bShow)
	{
		// With ads turned off, every show request becomes a hide.
		if( !AdsViewFlg )	bShow = false ;

        // Targets count from 1: target 1 maps to index 0, target 2 to index 1, and 0 or a negative
        // value also maps to index 0. A target past the array end throws IndexOutOfRangeException.
        iTarget = (iTarget <= 0)? 0 : iTarget-1 ;
        if (bShow)      admob_Showbanner(iTarget);
        else            admob_Hidebanner(iTarget);
	}

	public void ctrlShowInters()
	{
		if( !AdsViewFlg )	return ;

		admob_ShowInterstitial();
	}

	private AdRequest createAdRequest()
	{
		// Every banner and interstitial request uses this builder, so the simulator and each
		// listed device receive test ads.
		return new AdRequest.Builder()
	        .AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("E52D7F4CCCDE26481C67F0FC9C5700C6")   // samsung GALAXY SⅢ
			.AddTestDevice("32E227178104165201AF7816438321D1")   // Android　7　Nxus
			.AddTestDevice("27E9753804DA0B19BD91A7DDB937EBF6")   // HTC Butterfly s
			.AddTestDevice("17A865A9E393826BE4CC6734EA8E1F8B")	// ARROWS
			.AddTestDevice("3C1ACC246C7AE96CD8C1AAFABC0F8899")	// タブレット
			.Build();
	}

	private void RequestBanner() 
	{
		int cnt = 0;

		// ADMOB　バナーの設定
        // AndroidのみのアプリにはBuildSettingsでビルドターゲットをAndroidにして、UnityでせっていしているiOS広告ユニットIDは、インスペクタからはずす必要があります。
        cnt = Android_admob_Banner.Length;      
		
		// Sized to the Android entries; with an empty array no views exist, and any ctrlShowBanner
		// call then fails on the index.
		admob_bannerView = new BannerView[cnt];
		
		for( int i=0 ; i<cnt ; i++ )
		{
			cnt = Android_admob_Banner.Length;      // Android
			
			string adUnitId = Android_admob_Banner[i].adUnitId;
			AdSize size     = GetAdSize( Android_admob_Banner[i].Size );
		   	AdPosition pos  = Android_admob_Banner[i].Position;
			
			
			admob_bannerView[i] = new BannerView( adUnitId , size , pos );

			// Register for ad events.
            admob_bannerView[i].OnAdLoaded += HandleAdLoaded;
            admob_bannerView[i].OnAdFailedToLoad += HandleAdFailedToLoad;
            admob_bannerView[i].OnAdOpening += HandleAdOpened;
            admob_bannerView[i].OnAdClosed += HandleAdClosed;
            admob_bannerView[i].OnAdLeavingApplication += HandleAdLeftApplication;	
			
			// Load a banner ad.
            admob_bannerView[i].LoadAd(createAdRequest());
		}
	}
	
	//---AdMob　インタースティシャルの読み込み
	private void RequestInterstitial() 
	{
		// インタースティシャルの読み込み
        // AndroidのみのアプリにはBuildSettingsでビルドターゲットをAndroidにして、UnityでせっていしているiOS広告ユニットIDは、インスペクタからはずす必要があります。
        string adUnitId = Android_admob_Interstitial;   // Android
		
		// Every request but the first destroys the previous ad, closed or not.
		if( admob_interstitial != null ){
			admob_interstitial.Destroy();
		}
		// Create an interstitial.
        admob_interstitial = new InterstitialAd( adUnitId );

		// Register for ad events.
        admob_interstitial.OnAdLoaded += HandleInterstitialLoaded;
        admob_interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        admob_interstitial.OnAdOpening += HandleInterstitialOpened;
        admob_interstitial.OnAdClosed += HandleInterstitialClosed;
        admob_interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
        admob_interstitial.LoadAd(createAdRequest());
	}
	
	// サイズをGoogleMobileAds.Api.AdSizeで扱う形式に変換
	private AdSize GetAdSize( enumAdmobAdSize mAdSize ){
		
		AdSize size = AdSize.SmartBanner;
		
		switch( mAdSize ){
			case enumAdmobAdSize.SmartBanner :
				size = AdSize.SmartBanner;
				break;
			case enumAdmobAdSize.MediumRectangle :
				size = AdSize.MediumRectangle;
				break;
		}
		return size;
	}
	
	//---AdMobバナー表示
	private void admob_Showbanner( int iTarget )
	{
		admob_bannerView[iTarget].Show();
	}
	
	//---AdMobバナー非表示
	private void admob_Hidebanner( int iTarget )
	{
		admob_bannerView[iTarget].Hide();
	}
	
	private void admob_ShowInterstitial()
	{		
		// When the ad has not loaded yet, nothing is shown; a fresh request replaces the pending
		// one, and the next call can show it.
		if (admob_interstitial.IsLoaded()) {
            admob_interstitial.Show();
        }else{
			RequestInterstitial();
		}
	}
	
	//AdMobイベントハンドラ　広告の読み込み完了時に発生
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
	}
	
	//AdMobイベントハンドラ　広告の読み込み失敗時に発生
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}
	
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
	}
	
	private void HandleAdClosing(object sender, System.EventArgs args)
	{
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
	}
	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
	}


	//AdMobインタースティシャルOK
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
	}

	//AdMobインタースティシャルNG
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}

	//AdMobインタースティシャルオープン
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
	}

	private void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
	}

	//クローズ時に次のインタースティシャルをロード
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		// The spent ad is destroyed inside RequestInterstitial and a new one starts loading for
		// the next ctrlShowInters.
		RequestInterstitial();
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
	}
	
#endregion

#region --- Adfuri Movie Reward ---
// AppID, ID情報はAdfuriの管理画面から取得してください。
	[SerializeField] public AdfurikunMovieRewardUtility	AdfuriMovie = null;
	/// <summary>
	/// Set from the config's Android app ID in Video_Init and used as the key for every prepare and
	/// play call.
	/// </summary>
	private string VideoID = "";	//	演出ID
	
	//---動画リワード初期化
	private void Video_Init()
	{
		// Without an assigned helper the setup is skipped, and VideoID stays at its initial value.
		if( !AdfuriMovie )	return ;
    	VideoID = AdfuriMovie.config.androidAppID;
      
		MoviReward = true ;			// 動画再生終了後に報酬付与フラグ
  		AdfuriMovie.initializeMovieReward(VideoID);
    	AdfuriMovie.setMovieRewardSrcObject(this.gameObject);
	}
	
	/// <summary>
	/// Re-runs the full setup, which also resets MoviReward to true.
	/// </summary>
	public void ReloadMovie()
	{
		Video_Init();
	}
	
	//---再生可能かチェック
	public bool CheckShowVideo()
	{
		return AdfuriMovie.isPreparedMovieReward(VideoID);
	}
	
	//---動画リワード表示　報酬あり
	[HideInInspector] 
	public bool		MoviReward = false;
	/// <summary>
	/// MoviReward is set before playback so code reading it afterwards knows whether to grant the
	/// reward; if no video is prepared, nothing plays and the flag is left unchanged.
	/// </summary>
	public void ctrlShowVideo()
	{
		if( CheckShowVideo() ){
			MoviReward = true;
   			AdfuriMovie.playMovieReward(VideoID);
		}
    }
	
	//---動画リワード表示　報酬なし
	public void ctrlShowVideo_NoReward()
	{
		if( CheckShowVideo() ){
			MoviReward = false;
   			AdfuriMovie.playMovieReward(VideoID);
		}
    }

#endregion

}
