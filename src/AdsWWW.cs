/*
 * Downloads ad settings as JSON and copies any "webView" entry's URL and frequency into
 * AdsManager. A version number fetched from the server is compared with the one saved in
 * PlayerPrefs for Dev or Pub mode. When the server is unreachable or not newer, a copy cached in
 * temporaryCachePath is read. Otherwise, or if that read fails, the JSON is fetched from the
 * server, cached, and its version stored. Each request shares the timeout in AdsManager's
 * settings, and AdsManager.instance must already be set, as its Awake ensures before calling
 * WWWConnectStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class AdsWWW : MonoBehaviour {

    public bool bDebugLog = false;
	
    //サーバーレスポンスを判定するコルーチン
    private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float fTimeOut)
    {
        // Waits a frame at a time until the request finishes or fTimeOut seconds pass; it does not
        // cancel the request, so callers check isDone. Time.time follows Time.timeScale, so at a
        // scale of 0 the timeout never elapses.
        float requestTime = Time.time;
        
        while (!www.isDone)
		{
            if (Time.time - requestTime < fTimeOut)	yield return null;
			else									break;
        }
        
        yield return null;
    }
	
	public void WWWConnectStart()
	{
		// Debug mode resets every stored version to 0, so any positive server version forces a
		// fresh download.
		if( bDebugLog ){
			Debug.Log ("WWWConnectStart");
			PlayerPrefs.DeleteKey("AdsVer_AndroidDev");
		    PlayerPrefs.DeleteKey("AdsVer_iOSDev");
		    PlayerPrefs.DeleteKey("AdsVer_AndroidPub");
		    PlayerPrefs.DeleteKey("AdsVer_iOSPub");
		}
		StartCoroutine("scWWWConnectStart");
	}
	
    // Webサーバー上に広告情報jsonが設置されていた場合
    // 広告情報を上書きする
	private IEnumerator scWWWConnectStart()
    {
        string strAdsParse = null;
		List<WWWAdsData> adsList = new List<WWWAdsData>();

        //----------------------------
        //AndroidファイルバージョンをWebから取得
        //----------------------------
        if( bDebugLog )	Debug.Log ("Ver ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
        WWW wwwVer = new WWW (AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);

        //PlayerPrefにあるバージョンを参照、無ければ０
        int iFileVer = 0;
        // Only the Android keys are read, matching the Android names chosen in AdsManager.Awake.
        if( AdsManager.instance.C_AdsWWWInfo.bModeDev )
        {
            iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidDev", 0);
        }
        else
        {
            iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidPub", 0);
        }
        if( bDebugLog )	Debug.Log ("iFileVer => " + iFileVer);   
             
        // A failed version request keeps the stored version.
        int iWebVer = iFileVer;
        bool bChkLocal = false;
        bool bFileLoad = false;
        //リモートのファイルバージョンを取得、ネットが不安定で時間がかかる時はfTimeOut秒でタイムアウトする
        yield return StartCoroutine(ResponceCheckForTimeOutWWW(wwwVer, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
        // A request still unfinished at the timeout has no error yet, and fails as well.
        if (!wwwVer.isDone || wwwVer.error != null)
        {
            if( bDebugLog )	Debug.Log ("Ver Connect Failded");
            //ネットないぜ・・・ローカルから取れるパリエーションを見る
            if (iFileVer == 0)
            {
                // With no stored version there is no cached file to fall back on, so the coroutine
                // ends and the webView fields keep their current values.
                yield break;
            }
            bChkLocal = true;
        }
        else
        {
            //ファイルバージョンチェックして、リモートのバージョンが新しくなければ、ローカルファイルを見る
            if( bDebugLog )	Debug.Log ("Ver Connect Success");
            // Example: with version 3 stored, a reply of "3" reads the cache and "4" downloads. A
            // body that is not an integer makes int.Parse throw, which ends the coroutine.
            iWebVer = int.Parse( wwwVer.text );
            if (iWebVer <= iFileVer)
            {                
                if( bDebugLog )	Debug.Log ("Local Success Start");
                bChkLocal = true;
            }
        }

        
        WWW wwwAds;
        //----------------------------
        //ローカル上のJsonを見に行く
        //----------------------------
        if (bChkLocal == true)
        {
            if( bDebugLog )	Debug.Log ("Local FilePath => " + "file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting );
            //見に行く
            wwwAds = new WWW("file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);
            yield return StartCoroutine(ResponceCheckForTimeOutWWW(wwwAds, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
            // A missing or unreadable cache file sets error, and control falls through to the
            // server download below.
            if (wwwAds.error != null)
            {
                if( bDebugLog )	Debug.Log ("Local Connect Failed");
                bFileLoad = false;
            }
            else
            {
                if( bDebugLog )	Debug.Log ("Local Connect Success");
                bFileLoad = true;
                strAdsParse = wwwAds.text;
                if( bDebugLog )	Debug.Log(strAdsParse);
            }
        }

        //ローカルから読み込めなかったら、リモートの情報を使う
        if (bFileLoad == false)
        {
            //----------------------------
            //Webから取ったバージョンファイルで分かる場所にあるAdsInfoを見に行く
            //----------------------------
            if( bDebugLog )	Debug.Log ("Json ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
            wwwAds = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
            yield return StartCoroutine(ResponceCheckForTimeOutWWW(wwwAds, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
            if (!wwwAds.isDone || wwwAds.error != null)
            {
                if( bDebugLog )	Debug.Log ("Json Connect Failed");
                yield break;
            }
            if( bDebugLog )	Debug.Log ("Json Connect Success");

            //ファイルに保存する
            File.WriteAllBytes(Application.temporaryCachePath + "/" + Path.GetFileName(wwwAds.url), wwwAds.bytes);

            strAdsParse = wwwAds.text;
            if( bDebugLog )    Debug.Log(strAdsParse);

            //バージョンを記録する
            if (AdsManager.instance.C_AdsWWWInfo.bModeDev)
            {
                // The version is stored only after the file is written; a failed download exits
                // earlier, so the next run tries again.
                PlayerPrefs.SetInt("AdsVer_AndroidDev", iWebVer );
            }
            else
            {
                PlayerPrefs.SetInt("AdsVer_AndroidPub", iWebVer);
            }
            PlayerPrefs.Save();
        }
        
        // LitJson expects a JSON array here; a parse error ends the coroutine before any field is
        // copied.
        WWWAdsData[] json_data = JsonMapper.ToObject<WWWAdsData[]>(strAdsParse);
        adsList.AddRange (json_data);
        int iNum = 0;
        
        // Later "webView" entries overwrite earlier ones, and entries of any other adType are
        // ignored.
        for( int i = 0 ; i < adsList.Count ; i++ ){
            //判定処理
            WWWAdsData C_adsData = adsList[i];
            
			switch (C_adsData.adType) {
		
			case "webView":
				AdsManager.instance.webViewUrl = C_adsData.webViewUrl;
                AdsManager.instance.webViewFreq = C_adsData.frequency;
				break;
			}
		}
	}
}
