/*
 * Wraps PlayerPrefs in one persistent instance. Every int write goes through setInt, which saves
 * at once. Flags are stored as 1 and read as true when nonzero, under keys made of a prefix plus a
 * number or a room string. The two cached counts are loaded in Awake and kept in step only by
 * setPP.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs の読み書きをまとめたシングルトン（セーブデータ）
/// フラグ系の get は値が 0 以外なら true
/// </summary>
public class PPManager : MonoBehaviour
{
	//---単純なシングルトン実装開始
	static private PPManager PPManagerInstance = null;
	static public PPManager instance
	{
		get
		{
			return PPManagerInstance;
		}
	}
	//---単純なシングルトン実装終了

	public int iClearStgNum = 0;			// "ClearStgNum" の控え
	public int iChallengeStgNum = 1;		// "ChallengeStgNum" の控え

	void Awake ()
	{
		//---単純なシングルトン実装開始
		if( PPManagerInstance != null )
		{
			Destroy( gameObject );
			return;
		}
		else{
			PPManagerInstance = this;
			DontDestroyOnLoad (gameObject);
		}
		//---単純なシングルトン実装終了

		iClearStgNum = PlayerPrefs.GetInt("ClearStgNum", 0);
		iChallengeStgNum = PlayerPrefs.GetInt("ChallengeStgNum", 1);
	}

	// int保存（すぐファイルに書く）
	void setInt(string strKey, int iValue)
	{
		PlayerPrefs.SetInt(strKey, iValue);
		PlayerPrefs.Save();
	}

	// 0以外なら true
	bool getFlg(string strKey)
	{
		return PlayerPrefs.GetInt(strKey, 0) != 0;
	}

	public void setPP(string strKey, int iValue)
	{
		// Other keys are written without touching the caches. Example: setPP("ChallengeStgNum", 3)
		// saves 3 and sets iChallengeStgNum to 3, but leaves AppManager's copy unchanged.
		setInt(strKey, iValue);
		// 控えも合わせる
		if( strKey == "ClearStgNum" )			iClearStgNum = iValue;
		else if( strKey == "ChallengeStgNum" )	iChallengeStgNum = iValue;
	}

	// 初回スタートか（0:新規 1:続き）
	public int getPPFirstStart(string strKey)		{ return PlayerPrefs.GetInt(strKey, 0); }

	// 会話セーブポイント "Talk"+番号 に番号を保存
	public void setPPTalk(int iTalkNum)				{ setInt("Talk" + iTalkNum, iTalkNum); }
	public int getPPTalk(string strKey)				{ return PlayerPrefs.GetInt(strKey, 0); }
	/// <summary>
	/// The key is deleted and saved, so getPPTalk then returns 0.
	/// </summary>
	public void setPPTalkDelete(int iTalkNum)		{ PlayerPrefs.DeleteKey("Talk" + iTalkNum); PlayerPrefs.Save(); }

	// 会話済みフラグ（キーはそのまま）
	public bool getPPTalkedFlg(string strKey)		{ return getFlg(strKey); }

	// 推理チェック "Think"+部屋+番号
	public void setPPThinkCheck(string strRoom, int iNum)	{ setInt("Think" + strRoom + iNum, 1); }
	/// <summary>
	/// The getter takes the whole key, so a check set with ("A", 2) must be read back as "ThinkA2".
	/// </summary>
	public bool getPPThinkCheck(string strKey)		{ return getFlg(strKey); }

	// アイテム・キャラ使用済み "UseItem"+番号 / "UseChara"+番号
	public void setPPUseItem(int iItemNum)			{ setInt("UseItem" + iItemNum, 1); }
	public bool getPPUseItem(string strKey)			{ return getFlg(strKey); }
	public bool getPPUseChara(string strKey)		{ return getFlg(strKey); }

	// イベント済み "Event"+番号
	public void setPPEventStatus(int iEventNum)		{ setInt("Event" + iEventNum, 1); }
	public bool getPPEventStatus(string strKey)		{ return getFlg(strKey); }

	// 場所の初回表示済み "FirstPlace"+番号
	public void setPPFirstPlace(int iPlaceNum)		{ setInt("FirstPlace" + iPlaceNum, 1); }
	public bool getPPFirstPlace(int iPlaceNum)		{ return getFlg("FirstPlace" + iPlaceNum); }

	// 現在の背景 "Bg"
	public void setPPBg(int iBgNum)					{ setInt("Bg", iBgNum); }
	/// <summary>
	/// Returns 0 when no background has been saved.
	/// </summary>
	public int getPPBg()							{ return PlayerPrefs.GetInt("Bg", 0); }

	// 体力ゲージ "Power"（無ければ満タン）
	public void setPPPower(float fPower)			{ PlayerPrefs.SetFloat("Power", fPower); PlayerPrefs.Save(); }
	/// <summary>
	/// Returns 1.0, a full gauge, when no power has been saved.
	/// </summary>
	public float getPPPower()						{ return PlayerPrefs.GetFloat("Power", 1.0f); }

	// 推理の進み具合 "ThinkStatus"
	public void setPPThinkStatus(int iStatus)		{ setInt("ThinkStatus", iStatus); }
	public int getPPThinkStatus()					{ return PlayerPrefs.GetInt("ThinkStatus", 0); }

	// 所持アイテム・キャラ "HaveItem"+番号 / "HaveChara"+番号
	public void setPPHaveItem(string strKey, int iValue)	{ setInt("HaveItem" + strKey, iValue); }
	/// <summary>
	/// The setter takes a string suffix and the getter an int, so setPPHaveItem("3", 1) is read
	/// back by getPPHaveItem(3) through "HaveItem3".
	/// </summary>
	public bool getPPHaveItem(int iItemNum)			{ return getFlg("HaveItem" + iItemNum); }
	public void setPPHaveChara(string strKey, int iValue)	{ setInt("HaveChara" + strKey, iValue); }
	public bool getPPHaveChara(int iCharaNum)		{ return getFlg("HaveChara" + iCharaNum); }

	// 移動ボタン解放 "PlaceButton"+番号
	public void setPPPlaceButton(int iPlaceNum)		{ setInt("PlaceButton" + iPlaceNum, 1); }
	/// <summary>
	/// Returns false until setPPPlaceButton has stored 1 for that number.
	/// </summary>
	public bool getPPPlaceButton(int iPlaceNum)		{ return getFlg("PlaceButton" + iPlaceNum); }
}
