using UnityEngine;

/// <summary>
/// 広告まわりのデータクラス置き場
/// </summary>
public class AdsDataClass
{
	/// <summary>
	/// リモート広告設定の取得先（インスペクタで設定）
	/// </summary>
	[System.Serializable]
	public class AdsWWWInfo
	{
		public bool		bUseWWW = false;			// WWWで広告設定を取りに行くか
		public bool		bModeDev = false;			// True: Dev/  False: Pub/
		public string	URL = "";					// 設定置き場のURL（末尾に Dev/ か Pub/ が付く）
		public string	Ver = "";					// バージョンファイル名（実行時に Ver_Android が入る）
		public string	Setting = "";				// 設定ファイル名（実行時に Setting_Android が入る）
		public string	Ver_Android = "";			// Android用バージョンファイル名
		public string	Setting_Android = "";		// Android用設定ファイル名
		public float	fTimeOut = 5.0f;			// 通信のタイムアウト秒
	}
}
