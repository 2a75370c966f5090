/*
 * Keeps one persistent instance holding the challenge stage and clear count, read back from
 * PlayerPrefs in Awake. Scene changes go through Load: setMoveScene("Load") loads it,
 * OnLevelWasLoaded sees Load with a non-empty strLoadScene, and a coroutine loads that scene one
 * frame later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// シーンをまたいで残るアプリ全体の管理（挑戦ステージ、クリア数、シーン遷移）
/// </summary>
public class AppManager : MonoBehaviour
{
	//---単純なシングルトン実装開始
	static private AppManager AppManagerInstance = null;
	static public AppManager instance
	{
		get
		{
			return AppManagerInstance;
		}
	}
	//---単純なシングルトン実装終了

	public int		iChallengeStgNum = 1;		// 挑戦中のステージ番号
	public int		iClearStgNumber = 0;		// クリアしたステージ数
	public string	strLoadScene;				// Loadシーンの次に読むシーン名

	void Awake ()
	{
		//---単純なシングルトン実装開始
		if( AppManagerInstance != null )
		{
			// A later copy destroys itself, so the first instance keeps its values.
			Destroy( gameObject );
			return;
		}
		else{
			AppManagerInstance = this;
			DontDestroyOnLoad (gameObject);
		}
		//---単純なシングルトン実装終了

		// 保存してあるステージ情報を読み戻す（無ければステージ1から）
		iChallengeStgNum = PlayerPrefs.GetInt("ChallengeStgNum", 1);
		iClearStgNumber = PlayerPrefs.GetInt("ClearStgNum", 0);
	}

	/// <summary>
	/// シーン遷移 通常は "Load" を指定し、strLoadScene に行き先を入れておく
	/// </summary>
	public void setMoveScene(string strSceneName)
	{
		Application.LoadLevel(strSceneName);
	}

	void OnLevelWasLoaded(int iLevel)
	{
		// Loadシーンに来たら、1フレーム後に strLoadScene のシーンへ
		if( Application.loadedLevelName == "Load" && !string.IsNullOrEmpty(strLoadScene) )
			StartCoroutine("scLoadScene");
	}

	IEnumerator scLoadScene()
	{
		// Waits one frame before loading strLoadScene.
		yield return null;
		Application.LoadLevel(strLoadScene);
	}
}
