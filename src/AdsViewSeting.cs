/*
 * Decides which of the first two banners are on screen for each scene, and hides or restores
 * banners around app pauses, through AdsManager.instance. After each scene load it waits half a
 * second, sets three flags by scene name, and passes the first two to ctrlShowBanner as targets 1
 * and 2. A pause hides banner 1. The following resume shows the interstitial and banner 1, unless
 * ShowIntersView is set, in which case both pause flags are just cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdsViewSeting : MonoBehaviour
{

	static private AdsViewSeting myInstance;
	public static AdsViewSeting Instance{
		get { return myInstance; }
	}
	
	void Awake()
	{
		// Only the first instance is stored; later ones neither replace it nor remove themselves.
		if (null == myInstance)	myInstance = this;
	}

	[HideInInspector]
	public bool AdsDisplaySizeViewFlg;

	bool	Ads_1 = false;
	bool	Ads_2 = false;
	bool	Ads_3 = false;

	public bool ApplicationPauseAdView = true;
	private bool ApplicationPauseFLg = false;	//インタースティシャルを表示したかどうか
	[HideInInspector]
	public bool	ShowIntersView = false;	//クリックしたときのインタースティシャルを表示したかどうか

#region フック(Application.Levelの呼出し直後に呼ばれる)
	void OnLevelWasLoaded()
	{
		Ads_Refresh();
	}
#endregion

#region Ads表示更新
	public void Ads_Refresh ()
	{
		// Stopping by name before starting leaves one pending LoadSceneAds after quick successive
		// scene loads. The name form of StopCoroutine only stops coroutines started by name, as
		// the next line does.
		StopCoroutine("LoadSceneAds");

		StartCoroutine("LoadSceneAds");
	}

	private IEnumerator LoadSceneAds()
	{
		// ゲームがスタートするまでちょっと待つ
		yield return new WaitForSeconds(0.5f);
		
		//---広告非表示処理
		if( AdsManager.instance.AdsViewFlg == false ){
			// The switch below may still ask for a banner, but ctrlShowBanner turns that into a
			// hide while the flag is off.
			Instance.InitadsView(false , false , false);
		}
		
		// For example, "Test3Scene" shows banner 2 only; unlisted scenes keep whatever was last
		// set.
		switch (Application.loadedLevelName)
        {
            //Firstシーン
            case "TestScene":
				Instance.InitadsView(true , false, false);
				break;
				
            //Secondシーン
            case "Trst2Scene":
				Instance.InitadsView(true , false, false);
                break;
				
            //Thirdシーン
            case "Test3Scene":
				Instance.InitadsView(false , true, false);
                break;
		
			//-----------------------------------------------
			
            default:
                break;
        }
	}
#endregion

#region 広告表示・非表示　表示フラグの初期化
	public void InitadsView (bool mAds_1,bool mAds_2,bool mAds_3)
	{
		Ads_1 = mAds_1;
		Ads_2 = mAds_2;
		Ads_3 = mAds_3;

		adsView();
	}
#endregion

#region 広告表示・非表示　広告表示開始
	public void adsView ()
	{
		// A NullReferenceException, such as one raised before AdsManager exists, is only logged,
		// and the remaining call in the block is skipped.
		try{
         	AdsManager.instance.ctrlShowBanner( 1 , Ads_1);
         	AdsManager.instance.ctrlShowBanner( 2 , Ads_2);
		}
		catch( System.NullReferenceException e ) {
            Debug.Log( "ERROR NullReferenceException >> " + e );
		}
	}
#endregion

#region 広告表示・非表示　広告表示終了
	// 広告表示・非表示　広告表示終了
	public void adsDontView ()
	{
		try{
      		AdsManager.instance.ctrlShowBanner( 1 , false);
      		AdsManager.instance.ctrlShowBanner( 2 , false);
		}
		catch( System.NullReferenceException e ) {
            Debug.Log( "ERROR NullReferenceException >> " + e );
		}
	}
#endregion

#region 表示サイズ計算
	// 表示サイズ計算
	private void AdsIconDisplaySizeRatio()
	{
		
	}
#endregion

#region 最大公約数を求める関数
	// 最大公約数を求める関数
	private float GreatestCommonDivisor(float DataA, float DataB)
	{
	    // Euclid's algorithm on floats, with the larger value first; both inputs must be nonzero.
	    // Example: 1920 and 1080 give remainders 840, 240 and 120, then 0, so the result is 120.
	    if(DataA < DataB){
	        float dmy = DataA;
	        DataA = DataB;
	        DataB = dmy;
	    }
		
	    float	amari;
	    while((amari = (DataA % DataB)) != 0){
	        DataA = DataB;
	        DataB= amari;
	    }
	    return DataB;
	}
#endregion

#region 「アプリケーション中断」イベントの発生を検知するイベントハンドラー

	// 「アプリケーション中断」イベントの発生を検知する
	// Homeボタン,Menuボタンを押した時に広告を消して、アプリに戻ってきたときに広告を再表示する。
	// タブレットでの検証は、実機でHomeボタンで戻ってこれるか確認する。
	private void OnApplicationPause(bool pauseStatus)
	{
		//リアルタイム性が重要、処理を簡潔にする事。メソッドの実行は即座に完了させる。
		if( !ApplicationPauseAdView ){
			// While ApplicationPauseAdView is false, the next pause or resume event is ignored and
			// the flag resets, so exactly one event is skipped.
			ApplicationPauseAdView = true;
			return;
		}
		
		//----------------------------------------------
        if (pauseStatus) {
			//停止
			ApplicationPauseFLg = true;	//インタースティシャルを表示したフラグ
			
            //バナー非表示
            AdsManager.instance.ctrlShowBanner(1,false);
        }
        else {
			//中断を終了１！
			//インタースティシャル表示する場合は、バナー系広告より先にインタースティシャル等の全画面系広告を表示する
			try{
				// インタースティシャルを開いていたらpauseStart=false;バナー系は非表示
	            if (ApplicationPauseFLg && !ShowIntersView) {
	                // Resuming after a recorded pause shows the interstitial first, if ads are on,
	                // and then restores banner 1.
	                ApplicationPauseFLg = false;
					//AdMobインタースティシャルを閉じる状態（about to close）で閉じたら、再度インタースティシャルを表示する
					AdsManager.instance.ctrlShowInters();
	                //バナー表示
	                AdsManager.instance.ctrlShowBanner(1,true);
	            }
	            else {
					//pauseStart==false =中断無し
	                ApplicationPauseFLg = false;
					// Clearing ShowIntersView here means it suppresses the interstitial for one
					// resume only.
					ShowIntersView = false;
				}
			}
			catch( System.NullReferenceException e ) {
	           	 	Debug.Log( "ERROR NullReferenceException >> " + e );
			}
        }
    }
#endregion
}
