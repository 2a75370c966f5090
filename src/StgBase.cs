using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/* ************************************************ */
/*        StgBase - 会話と探索のエンジン              */
/* ************************************************ */
/// <summary>
/// Stg6～Stg9 の基底。ステージデータ（Resources "Csv/Stg"+挑戦ステージ）の会話、背景、移動、ファイル、
/// 探索、思考、間違い探し、行動値ゲージを受け持つ。ステージ固有の処理は virtual のフックで各Stgが行う。
/// ボタンは BtnMng から名前で呼ばれるので、呼ばれる関数は protected 以上にしておく。
/// </summary>
public class StgBase : MonoBehaviour {

	#region 列挙体
	protected enum iBackGroundNum { BackGround0, BackGround1, BackGround2, BackGround3, BackGround4, BackGround5, BackGround6, BackGround7 }
	/// <summary>
	/// Values match the integer read from the "Start" preference; Start writes 1 on every entry, so
	/// the next launch of the scene takes the StgPlay path.
	/// </summary>
	protected enum Stg_Flg { NewPlay = 0, StgPlay = 1 }
	/// <summary>
	/// ステージデータの列。1行目の見出し No,Color,Name,Text,Chara,Save,Flg,Effect,Se,Get,-,Still,-,Bgm と同じ並び
	/// </summary>
	protected enum eCommType { Enum_color = 1, Enum_name = 2, Enum_text = 3, Enum_chara = 4, Enum_save = 5, Enum_flg = 6, Enum_effect = 7, Enum_se = 8, Enum_get = 9, Enum_still = 11, Enum_bgm = 13 }
	protected enum Stg_Num { Stg5 = 5 }
	#endregion

	#region 変数宣言
	/// <summary>
	/// Both managers are taken from the "SceneManager" object in Start and stay null until Start
	/// has run.
	/// </summary>
	protected GameManager GC_GameManager;
	protected ItemManager GC_ItemManager;

	// ステージデータ
	protected TextAsset taStgCsvFile;
	/// <summary>
	/// Indexed as [row, column], where the row is the talk number passed to ctrlTalk and the column
	/// is an eCommType value cast to int.
	/// </summary>
	protected string[,] strStgLoadText;
	protected int iFirstStartFlg;
	protected TypingText ttTypingText;

	// 会話
	protected string strLoadTalkFlg;
	/// <summary>
	/// Holds the last non-empty Chara column seen; a row with an empty Chara column leaves it
	/// unchanged.
	/// </summary>
	protected string strCharaName;
	protected string strCharaNameTmp;
	protected string strCharaNumTmp;
	protected string strThinkStatus;
	protected string strNowBGM;
	protected string strFileNum;
	protected bool bAutoType;
	protected bool bAutoTypeReturn;
	protected bool bThinkCommentActive;
	protected bool bBornChara;
	protected bool bStartEvent1;

	// 背景・キャラ
	protected int iNowBg;
	protected GameObject goBg;
	/// <summary>
	/// The character currently on screen; setTalkLine replaces it only when the row names a
	/// different prefab than the live instance.
	/// </summary>
	protected GameObject goChara;
	protected GameObject goCharaComment;
	protected GameObject goPlace;
	protected GameObject goBlackScreen;
	protected GameObject goSceneFadeIn;
	protected GameObject goSceneFadeOut;
	protected GameObject goSceneFadeInDes;
	protected GameObject goSceneFadeInOut;
	/// <summary>
	/// Reused by setGrayScreen while it is active; setDestroyGrayScreen sets it back to null.
	/// </summary>
	protected GameObject goGrayScreen;

	// 移動
	protected bool bAddPlacePanel;
	protected bool bPlaceButton2, bPlaceButton3, bPlaceButton4, bPlaceButton5, bPlaceButton6, bPlaceButton7;
	protected bool bFirstShowPlace1, bFirstShowPlace2, bFirstShowPlace3, bFirstShowPlace4, bFirstShowPlace5, bFirstShowPlace6, bFirstShowPlace7;

	// ファイル
	protected List<string> listItem = new List<string>();
	/// <summary>
	/// Entries are "Chara&lt;n&gt;" strings, laid out in the character tab in list order.
	/// </summary>
	protected List<string> listChara = new List<string>();
	protected bool bFileMenuActive;
	protected bool bFirstFileMenu;
	protected bool bPersonMenuActive;
	protected bool bItemSelect;
	protected bool bCharaSelect;
	protected bool bZmItemSelect;
	protected bool bUsingItem;
	protected bool bUsingChara;
	protected bool bItemListContains;
	protected bool bCharaListContains;
	protected bool bTeijiMode;
	/// <summary>
	/// 1 means the next icon tap selects; 2 means a tap on the already selected icon opens the
	/// zoomed view.
	/// </summary>
	protected int iClickCount = 1;
	/// <summary>
	/// setFileIconTap clears both selections before setting one, so at most one of strItemSelectNum
	/// and strCharaSelectNum is non-null after a tap.
	/// </summary>
	protected string strItemSelectNum;
	protected string strCharaSelectNum;
	protected GameObject goItemBoxSelect;
	protected GameObject goCharaBoxSelect;
	protected GameObject goZmFileLabelTitle;
	protected GameObject goZmFileLabelTitle2;
	protected GameObject goItemOne, goItemTwo, goItemThree, goItemFour, goItemFive;

	// 会話メニュー
	protected GameObject goTalkButton1, goTalkButton2, goTalkButton3, goTalkButton4;
	protected UISprite uisTalkCheck1, uisTalkCheck2, uisTalkCheck3, uisTalkCheck4;

	// 設問
	protected GameObject goQuestionMenu;
	protected GameObject goQuestionText;
	protected GameObject goQuestionText1, goQuestionText2, goQuestionText3, goQuestionText4;
	protected GameObject goQuestionAns3, goQuestionAns4;

	// 探索・間違い探し
	protected bool bSearchMode;
	protected GameObject goWrongModeBg;
	protected GameObject goWrongModeTap;
	protected UILabel uilWrongModeTitle;
	protected UISprite uisWrongModeOkButton;
	protected bool bTriggerPoint;

	// 行動値
	protected float fDownPower;
	/// <summary>
	/// Set by chkPower once the hidden gauge rounds to zero or below.
	/// </summary>
	protected bool bDead;
	protected bool bGameOverTextStart;
	protected bool bAdUnityVideo;

	// 基底だけが使う
	private GameObject goBtoomObj;				// 下のUI（背景、キャラ、メニュー）
	private GameObject goMiddleObj;				// 上のUI（静止画、設問）
	private GameObject goAllNotActive;			// 全入力禁止
	private GameObject goMoveButton, goFileButton, goSearchButton;	// 下のボタン
	private GameObject goStill;					// 会話の静止画
	private bool bTalkWindow = true;			// 会話枠を出すか
	private bool bTalkName = true;				// 名前を出すか
	private bool bMovePlace;					// 移動中（次の setObjBg で movePlaceOpt）
	private bool bStartEvent2;					// 会話終了後にイベント2
	private List<string> listAnsweredQuestion = new List<string>();	// 答えた設問（見出し）
	private const int iCharaDepth = 65;			// キャラの深度（マスク64の上、グレー67・69の下）
	protected const int iMaxItem = 24;			// ファイルに入るアイテム数
	/// <summary>
	/// Upper bound of the inclusive loop in setLoadData, so saved characters 1 through 66 are
	/// checked.
	/// </summary>
	private const int iMaxChara = 66;			// キャラ番号（Chara66 まで）
	private const int iLastStgNum = 9;			// 最後のステージ
	#endregion

	#region 開始
	/// <summary>
	/// Order matters: managers and UI roots are found first, the CSV table is loaded next because
	/// hooks call ctrlTalk, which indexes strStgLoadText, and saved lists are restored before
	/// StartStg because loadBg reads listItem. setPlace5Event runs only when continuing, after
	/// StartStg has built the scene.
	/// </summary>
	void Start() {
		GameObject goSceneManager = GameObject.Find("SceneManager");
		GC_GameManager = goSceneManager.GetComponent<GameManager>();
		GC_ItemManager = goSceneManager.GetComponent<ItemManager>();
		goBtoomObj = GameObject.Find("BottomObj");
		goMiddleObj = GameObject.Find("MiddleObj");
		goAllNotActive = goMiddleObj.transform.FindChild("AllNotActive").gameObject;
		goMoveButton = GameObject.Find("ToMoveButton");
		goFileButton = GameObject.Find("FileButton");
		goSearchButton = GameObject.Find("SearchButton");

		// 効果音（BGMは各ステージのStartStgで）
		AudioManager.instance._SetData("button", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("get", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 1f, false);

		// 0:新規 1:途中から
		iFirstStartFlg = PPManager.instance.getPPFirstStart("Start");
		// Must come before setLoadData and StartStg; later calls return at once, so the table is
		// never reloaded within this component.
		setCsvData();
		if (iFirstStartFlg == (int)Stg_Flg.StgPlay) {
			setLoadData();
		} else {
			// 前の進行は捨てる
			resetTalkSave();
		}

		// Subclass hook; in the base it does nothing, so without an override nothing is placed or
		// spoken.
		StartStg();

		if (iFirstStartFlg == (int)Stg_Flg.StgPlay) {
			setPlace5Event();
		}
		// やめても続きから遊べるように
		PPManager.instance.setPP("Start", 1);
		// Both stage numbers are stored so the preferences match the stage being played.
		PPManager.instance.setPP("ChallengeStgNum", AppManager.instance.iChallengeStgNum);
		PPManager.instance.setPP("ClearStgNum", PPManager.instance.iClearStgNum);

		// 入る効果
		setFadeOut();
		startFadeOut();
	}

	/// <summary>
	/// 途中から：Stgが読まないセーブを戻す（StartStg より前、loadBg が listItem を読むので）
	/// </summary>
	private void setLoadData() {
		// Checks items 1 through 24 inclusive, so listItem ends in ascending item number rather
		// than in the order items were found.
		for (int i = 1; i <= iMaxItem; i++) {
			if (PPManager.instance.getPPHaveItem(i)) {
				listItem.Add("Item" + i);
			}
		}
		for (int i = 1; i <= iMaxChara; i++) {
			if (PPManager.instance.getPPHaveChara(i)) {
				listChara.Add("Chara" + i);
			}
		}
		bFirstShowPlace1 = PPManager.instance.getPPFirstPlace(1);
		bFirstShowPlace2 = PPManager.instance.getPPFirstPlace(2);
		bFirstShowPlace3 = PPManager.instance.getPPFirstPlace(3);
		bFirstShowPlace4 = PPManager.instance.getPPFirstPlace(4);
		bFirstShowPlace5 = PPManager.instance.getPPFirstPlace(5);
		bFirstShowPlace6 = PPManager.instance.getPPFirstPlace(6);
		bFirstShowPlace7 = PPManager.instance.getPPFirstPlace(7);
		// Of the place buttons, only place 7 is restored here; bPlaceButton2 to bPlaceButton6 keep
		// their field defaults unless a subclass sets them.
		bPlaceButton7 = PPManager.instance.getPPPlaceButton(7);

		// ゲージは表示用・保存用とも保存値
		float fPower = PPManager.instance.getPPPower();
		// Setting both gauges to the saved value leaves no preview difference between the visible
		// and hidden gauge.
		GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount = fPower;
		GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount = fPower;

		// "Step1" は 1 で保存されている
		int iThink = PPManager.instance.getPPThinkStatus();
		// A saved value of 0 leaves strThinkStatus null; for example a saved 2 becomes "Step2".
		if (iThink != 0) {
			strThinkStatus = "Step" + iThink;
		}
	}

	/// <summary>
	/// ステージデータ読み込み（2回目以降は何もしない）
	/// </summary>
	protected void setCsvData() {
		// A loaded asset means the table already exists, so later changes to iChallengeStgNum do
		// not reload it here.
		if (taStgCsvFile != null) {
			return;
		}
		// For example a challenge stage of 7 loads the resource "Csv/Stg7".
		taStgCsvFile = Resources.Load("Csv/Stg" + AppManager.instance.iChallengeStgNum) as TextAsset;
		strStgLoadText = MyCSV.CSVLoad(ref taStgCsvFile);
	}

	/// <summary>
	/// セーブした背景に戻す
	/// </summary>
	protected void loadBg() {
		// iNowBg is overwritten from the save before setObjBg, which builds that background
		// through the setPlace hook.
		iNowBg = PPManager.instance.getPPBg();
		setObjBg(iNowBg);
	}

	/// <summary>
	/// 報酬付きの動画を見た（準備した動画が再生済み）なら死亡でもゲームオーバーにしない
	/// </summary>
	protected void chkAdUnityVideo() {
		// True only when the ads manager exists, its reward flag is set and CheckShowVideo reports
		// false.
		bAdUnityVideo = AdsManager.instance != null && AdsManager.instance.MoviReward && !AdsManager.instance.CheckShowVideo();
	}
	#endregion

	#region 会話
	/// <summary>
	/// 会話。iTalkNo行から、Flg列が "Next" なら次の行へ
	/// </summary>
	/// <param name="bWindow">ウィンドウ枠を出す</param>
	/// <param name="bName">名前を出す</param>
	protected void ctrlTalk(int iTalkNo, bool bWindow, bool bName) {
		// The window and name flags are kept in fields so setNextTalk can pass the same values on
		// for every following row of the conversation.
		bTalkWindow = bWindow;
		bTalkName = bName;
		setTalkLine(iTalkNo);
		// Hook order is fixed: the row is drawn first, then the Save column goes to setTalkSave,
		// then the next-talk and auto-type hooks run, and last the tap is wired by setTalkFlg.
		setTalkSave(strStgLoadText[iTalkNo, (int)eCommType.Enum_save], iTalkNo);
		setNextTalkOption(iTalkNo);
		setAutoType(iTalkNo);
		setTalkFlg(iTalkNo, "setNextTalk", "setEndTalk");
	}

	/// <summary>
	/// 調べた時の会話
	/// </summary>
	protected void ctrlCommon(int iTalkNo) {
		// Investigation talk always shows the window and name and calls no save or auto-type hook.
		bTalkWindow = true;
		bTalkName = true;
		setTalkLine(iTalkNo);
		setNextCommonOption(iTalkNo);
		setTalkFlg(iTalkNo, "setNextCommon", "setEndCommon");
	}

	/// <summary>
	/// 考える時の会話
	/// </summary>
	protected void ctrlThink(int iTalkNo) {
		// Think talk calls no option hooks; only the Flg column decides how it continues.
		bTalkWindow = true;
		bTalkName = true;
		setTalkLine(iTalkNo);
		setTalkFlg(iTalkNo, "setNextThink", "setEndThink");
	}

	/// <summary>
	/// 1行を表示（文字送り、色、音、静止画、効果、名前、キャラ、入手）
	/// </summary>
	private void setTalkLine(int iTalkNo) {
		// TyperManager is activated before the search because GameObject.Find returns only active
		// objects; setCloseTalk nulls the reference, so each new conversation looks it up again.
		if (ttTypingText == null) {
			GC_GameManager.TyperManager.SetActive(true);
			ttTypingText = GameObject.Find("TyperManager").GetComponent<TypingText>();
		}
		// Shows the talk root and tap area every row, while window frame and name label follow the
		// flags stored by the caller.
		GC_GameManager.C_TalkObj.goParrent.SetActive(true);
		GC_GameManager.C_TalkObj.goTap.SetActive(true);
		GC_GameManager.C_TalkObj.goWindow.SetActive(bTalkWindow);
		GC_GameManager.C_TalkObj.goTalkCharaText.SetActive(bTalkName);
		// 会話中は画面をさわれない
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;

		// Text is handed to the typer before color is set, and color, sound, music, still and
		// effect all come from the same row.
		setTypeingText(iTalkNo, strStgLoadText);
		setFontColor(iTalkNo, strStgLoadText);
		setSeAudio(strStgLoadText[iTalkNo, (int)eCommType.Enum_se]);
		setBGM(strStgLoadText[iTalkNo, (int)eCommType.Enum_bgm]);
		setStill(strStgLoadText[iTalkNo, (int)eCommType.Enum_still]);
		setEffect(strStgLoadText[iTalkNo, (int)eCommType.Enum_effect]);
		GC_GameManager.C_TalkObj.goTalkCharaText.GetComponent<UILabel>().text = strStgLoadText[iTalkNo, (int)eCommType.Enum_name];

		// この行から出るキャラ
		string strChara = strStgLoadText[iTalkNo, (int)eCommType.Enum_chara];
		// The prefab is only rebuilt when the row names another character; for example a live
		// "Chara4(Clone)" is kept when the row says "Chara4".
		if (!string.IsNullOrEmpty(strChara)) {
			strCharaName = strChara;
			if (goChara == null || goChara.name != strChara + "(Clone)") {
				Destroy(goChara);
				setBottomObj("Chara/" + strChara, ref goChara);
			}
		}

		// この行でもらうアイテム・キャラ
		string strGet = strStgLoadText[iTalkNo, (int)eCommType.Enum_get];
		if (!string.IsNullOrEmpty(strGet)) {
			// Any value starting with "Item" goes to ctrlGetItem, every other non-empty value to
			// ctrlGetChara; both are subclass hooks.
			if (strGet.StartsWith("Item")) {
				ctrlGetItem(strGet);
			} else {
				ctrlGetChara(strGet);
			}
		}
	}

	/// <summary>
	/// Flg列でタップを決める。"Next":次の行 "":終了 "StgEnd":ステージ終了 "Question":設問 "Wrong":間違い探し
	/// "Common":調べる・考える会話は終了、ストーリーの会話は次の行へ
	/// 終了の仲間 "Teiji":終了後に提示（ファイル） "Event":終了後にイベント2
	/// </summary>
	private void setTalkFlg(int iTalkNo, string strNextFunc, string strEndFunc) {
		// Only the Flg values listed in the cases get special handling; "Teiji", "Event", an empty
		// cell and any other text fall to default, and setEndTalk reads the same cell again to act
		// on them.
		switch (strStgLoadText[iTalkNo, (int)eCommType.Enum_flg]) {
			case "Common":
				// "Common" continues only in story talk, detected by the next handler name; in
				// investigation and think talk it ends the conversation through the default case.
				if (strNextFunc != "setNextTalk") {
					goto default;
				}
				goto case "Next";
			case "Next":
				// The tap is rebound with the next row number, for example row 12 wires the tap to
				// call its handler with "13".
				MyMethod.setBm(ref GC_GameManager.C_TalkObj.goTap, strNextFunc, MyDT.EnumBtnTarget.SceneManager, new string[] { (iTalkNo + 1).ToString() }, false);
				break;
			case "StgEnd":
				// ゲームオーバーの会話ではステージは終わらない（Stg8 はオープニングテキストと共用）
				if (bGameOverTextStart) {
					// While the game-over conversation plays, a "StgEnd" row just ends the talk so
					// setEndTalk can start scToGameOver.
					goto default;
				}
				setEndStg();
				break;
			case "Question":
				// Question and Wrong rows do not rewire the tap; chkTalkTap then refuses taps
				// until the question menu or wrong-mode panel is gone.
				setQuestionMenu(iTalkNo);
				break;
			case "Wrong":
				setWrongMode();
				break;
			default:
				// End handlers receive the finished row number and "0".
				MyMethod.setBm(ref GC_GameManager.C_TalkObj.goTap, strEndFunc, MyDT.EnumBtnTarget.SceneManager, new string[] { iTalkNo.ToString(), "0" }, false);
				break;
		}
	}

	/// <summary>
	/// 文字送りに1行を渡す（"@"は改行）
	/// </summary>
	protected void setTypeingText(int iTalkNo, string[,] strLoadText) {
		// Both the typed text and the full label are cleared so the new row starts typing from
		// empty.
		ttTypingText.strMessageText = strLoadText[iTalkNo, (int)eCommType.Enum_text];
		ttTypingText.strViewText = string.Empty;
		GC_GameManager.C_TalkObj.uilFullLabel.text = string.Empty;
	}

	/// <summary>
	/// タップを受けられるか（文字送り中、設問中、間違い探し中は受けない）
	/// </summary>
	private bool chkTalkTap() {
		// Every condition must hold: typing finished, no question menu and no wrong-mode panel.
		return !chkTyping() && goQuestionMenu == null && goWrongModeBg == null;
	}

	/// <summary>
	/// 文字送り中か（途中で次の文を渡すと続きから打たれる）
	/// </summary>
	private bool chkTyping() {
		return ttTypingText != null && ttTypingText.bAnimeStatus;
	}

	/// <summary>
	/// strArrArg[0] is the next row, and the window and name flags from the previous row are
	/// carried over unchanged.
	/// </summary>
	protected void setNextTalk(string[] strArrArg) {
		if (!chkTalkTap()) {
			return;
		}
		AudioManager.instance._Play("button");
		ctrlTalk(int.Parse(strArrArg[0]), bTalkWindow, bTalkName);
	}

	/// <summary>
	/// strArrArg[0] is the row that ended the conversation.
	/// </summary>
	protected void setEndTalk(string[] strArrArg) {
		if (!chkTalkTap()) {
			return;
		}
		AudioManager.instance._Play("button");
		setCloseTalk();
		// 会話済みフラグを保存
		if (!string.IsNullOrEmpty(strLoadTalkFlg)) {
			// The pending flag key is saved as 1 and cleared, so one key is written at most once
			// per conversation.
			PPManager.instance.setPP(strLoadTalkFlg, 1);
			strLoadTalkFlg = null;
		}
		// ゲームオーバーの会話が終わった
		if (bGameOverTextStart) {
			// The game-over branch returns early, so Event, Teiji, button and search handling are
			// skipped.
			StartCoroutine("scToGameOver", 1.0f);
			return;
		}
		string strFlg = strStgLoadText[int.Parse(strArrArg[0]), (int)eCommType.Enum_flg];
		// Consumed later by chkEventStart2, which starts scEventStart2 only when this was set.
		bStartEvent2 = strFlg == "Event";
		// ボタンを戻す（続きがある会話は setEndTalkOption でグレーに戻る。裁判の提示でファイルが開いていればそのまま）
		if (!bFileMenuActive) {
			setButtonColorDefult();
		}
		setEndTalkOption(strArrArg);
		// 探索モードを抜けた会話なら探索表示も消す
		if (!bSearchMode) {
			GC_GameManager.goSerchMode.SetActive(false);
			GC_GameManager.goSearchFrame.SetActive(false);
		}
		// 提示モードでファイルを開く
		if (strFlg == "Teiji") {
			bTeijiMode = true;
			setFileMenuOpt();
		}
	}

	/// <summary>
	/// strArrArg[0] is the next row; only the tap checks and a button sound are added before
	/// continuing.
	/// </summary>
	protected void setNextCommon(string[] strArrArg) {
		if (!chkTalkTap()) {
			return;
		}
		AudioManager.instance._Play("button");
		ctrlCommon(int.Parse(strArrArg[0]));
	}

	/// <summary>
	/// strArrArg[0] is the last row, passed on as a number to the setEndCommonOption hook.
	/// </summary>
	protected void setEndCommon(string[] strArrArg) {
		if (!chkTalkTap()) {
			return;
		}
		AudioManager.instance._Play("button");
		setCloseTalk();
		setEndCommonOption(int.Parse(strArrArg[0]));
	}

	protected void setNextThink(string[] strArrArg) {
		if (!chkTalkTap()) {
			return;
		}
		AudioManager.instance._Play("button");
		ctrlThink(int.Parse(strArrArg[0]));
	}

	/// <summary>
	/// After thinking, buttons are first restored and then, in search mode, the search display
	/// returns with move and search greyed.
	/// </summary>
	protected void setEndThink(string[] strArrArg) {
		if (!chkTalkTap()) {
			return;
		}
		AudioManager.instance._Play("button");
		setCloseTalk();
		bThinkCommentActive = false;
		// 探索に戻す
		setButtonColorDefult();
		if (bSearchMode) {
			GC_GameManager.goSerchMode.SetActive(true);
			GC_GameManager.goSearchFrame.SetActive(true);
			setTwoButtonColorGray();
		}
		setEndThinkOption();
	}

	/// <summary>
	/// 会話ウィンドウを閉じる
	/// </summary>
	private void setCloseTalk() {
		// The typer object is deactivated and its reference dropped, which is why setTalkLine
		// looks it up again next time.
		GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		GC_GameManager.TyperManager.SetActive(false);
		ttTypingText = null;
		// 事件の回想のMaskのFalseは<EndTalk>
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
		// 拡大表示やファイルのグレーは残す
		if (!bZmItemSelect && !bFileMenuActive) {
			// Gray overlays are destroyed only when neither the zoomed view nor the file is open.
			setDestroyGrayScreen();
		}
		// Every closed conversation also removes its still image.
		resetBg();
	}

	/// <summary>
	/// 文字色。Color列が "11" なら赤
	/// </summary>
	protected virtual void setFontColor(int iTalkNo, string[,] strLoadText) {
		// The Color cell is compared as text, so only exactly "11" gives red; any other value,
		// including empty, gives white.
		if (strLoadText[iTalkNo, (int)eCommType.Enum_color] == "11") {
			GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32(255, 0, 0, 255);
		} else {
			GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32(255, 255, 255, 255);
		}
		// The outline is set to black on every row whatever the text color.
		GC_GameManager.C_TalkObj.uilFullLabel.effectColor = new Color32(0, 0, 0, 255);
	}

	/// <summary>
	/// BGM（空なら今のまま）
	/// </summary>
	protected void setBGM(string strBgm) {
		// An empty cell or the name already playing leaves music untouched, so consecutive rows
		// with the same BGM do not restart it.
		if (string.IsNullOrEmpty(strBgm) || strBgm == strNowBGM) {
			return;
		}
		if (strNowBGM != null) {
			AudioManager.instance._Stop(strNowBGM);
		}
		AudioManager.instance._Play(strBgm);
		strNowBGM = strBgm;
	}

	/// <summary>
	/// 効果音
	/// </summary>
	protected void setSeAudio(string strSe) {
		if (string.IsNullOrEmpty(strSe)) {
			return;
		}
		// Start registers only three sounds, so every row's SE is registered here right before it
		// is played.
		AudioManager.instance._SetData(strSe, enumSoundType.SE, false, 1f, false);
		AudioManager.instance._Play(strSe);
	}

	/// <summary>
	/// 静止画 Bg_still/名前（会話が終わると消える）
	/// </summary>
	protected void setStill(string strStill) {
		if (string.IsNullOrEmpty(strStill)) {
			return;
		}
		// The previous still is destroyed first, so at most one still tracked by goStill exists at
		// a time.
		Destroy(goStill);
		setMiddleObj("Bg_still/" + strStill, ref goStill);
	}

	/// <summary>
	/// 効果 Common/名前。"NoDes" 以外はTweenが終わったら消える
	/// </summary>
	protected void setEffect(string strEffect) {
		if (string.IsNullOrEmpty(strEffect)) {
			return;
		}
		// The effect object is not kept in a field; it is removed only by the timed Destroy below.
		GameObject goEffect = null;
		setMiddleObj("Common/" + strEffect, ref goEffect);
		TweenAlpha taEffect = goEffect.GetComponent<TweenAlpha>();
		if (taEffect != null) {
			taEffect.enabled = true;
			// Names ending in "NoDes" stay on screen; others are destroyed after the tween's
			// duration in seconds, and an effect without TweenAlpha is never scheduled for
			// destruction here.
			if (!strEffect.EndsWith("NoDes")) {
				Destroy(goEffect, taEffect.duration);
			}
		}
	}

	/// <summary>
	/// 背景を元に戻す（会話の静止画を消す）
	/// </summary>
	protected void resetBg() {
		Destroy(goStill);
		goStill = null;
	}

	/// <summary>
	/// 会話の変数初期化
	/// </summary>
	protected void setInitTalk() {
		// Clears the character number that setFileIconTap stores on character selection.
		strFileNum = null;
	}
	#endregion

	#region 設問
	/// <summary>
	/// 設問メニューを出す
	/// </summary>
	private void setQuestionMenu(int iTalkNo) {
		// The menu is created only when none exists, but child references are looked up on every
		// call, so they always point at the current menu.
		if (goQuestionMenu == null) {
			setMiddleObj("QuestionMenu", ref goQuestionMenu);
		}
		goQuestionText = goQuestionMenu.transform.FindChild("QuestionText").gameObject;
		goQuestionText1 = goQuestionMenu.transform.FindChild("QuestionAns1/QuestionText1").gameObject;
		goQuestionText2 = goQuestionMenu.transform.FindChild("QuestionAns2/QuestionText2").gameObject;
		goQuestionText3 = goQuestionMenu.transform.FindChild("QuestionAns3/QuestionText3").gameObject;
		goQuestionText4 = goQuestionMenu.transform.FindChild("QuestionAns4/QuestionText4").gameObject;
		goQuestionAns3 = goQuestionMenu.transform.FindChild("QuestionAns3").gameObject;
		goQuestionAns4 = goQuestionMenu.transform.FindChild("QuestionAns4").gameObject;
		setQuestionMenuOption(iTalkNo);
	}

	/// <summary>
	/// 設問の答えボタン。表示用ゲージの予告分は戻し、fDownPower は同じ設問にまた答えたとき
	/// （間違えた答えで設問に戻ってきたとき）だけ保存用ゲージに反映する
	/// </summary>
	protected void setQuestionSelect(string[] strArrArg) {
		// Pending cost from an open file is applied first, then the visible gauge is reset to the
		// hidden one and the answer hook runs. Whatever fDownPower holds after the hook is dropped
		// the first time this question text is answered and charged on repeats. For example hidden
		// 0.5 and fDownPower -0.1 on a repeated answer leave both gauges at 0.4, while on a first
		// answer they stay at 0.5.
		if (chkTyping()) {
			return;
		}
		AudioManager.instance._Play("button");
		setDownPower();		// 開いたままのファイルの分は先に反映
		string strQuestion = goQuestionText.GetComponent<UILabel>().text;
		// Questions are matched by their label text, so two questions with the same heading count
		// as one.
		bool bAnsweredBefore = listAnsweredQuestion.Contains(strQuestion);
		listAnsweredQuestion.Add(strQuestion);
		GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount;
		setQuestionAns(strArrArg);
		if (!bAnsweredBefore) {
			fDownPower = 0f;
		}
		setDownPower();
	}
	#endregion

	#region 背景・オブジェクト
	/// <summary>
	/// Overload for callers that do not need the created object.
	/// </summary>
	protected void setBottomObj(string strPath) {
		GameObject goObj = null;
		setBottomObj(strPath, ref goObj);
	}

	protected void setBottomObj(string strPath, ref GameObject goObj) {
		goObj = setObj(strPath, goBtoomObj);
	}

	protected void setMiddleObj(string strPath) {
		GameObject goObj = null;
		setMiddleObj(strPath, ref goObj);
	}

	/// <summary>
	/// Places the prefab under the upper UI root instead of the lower one.
	/// </summary>
	protected void setMiddleObj(string strPath, ref GameObject goObj) {
		goObj = setObj(strPath, goMiddleObj);
	}

	/// <summary>
	/// プレハブを出して親の下に置く。背景、キャラ、詳細画像はタップを付ける
	/// </summary>
	private GameObject setObj(string strPath, GameObject goParrent) {
		// Every object is parented, moved to the local origin and set to unit scale before the
		// path-based setup below.
		GameObject goObj = MyMethod.setInstantiate(strPath);
		MyMethod.setParrent(ref goObj, ref goParrent);
		MyMethod.setLocalPosition(ref goObj, Vector3.zero);
		MyMethod.setLocalScale(ref goObj, Vector3.one);

		// Only prefabs under "Bg_still/Bg" become goBg and get tappable colliders, so setPlace
		// overrides must build backgrounds through such a path for setObjBg to remove them later.
		if (strPath.StartsWith("Bg_still/Bg")) {
			// 部屋の背景
			goBg = goObj;
			setBgCollider(goObj.transform);
		} else if (strPath.StartsWith("Chara/")) {
			// キャラ "Chara4" → "4"
			UISprite uisChara = goObj.GetComponent<UISprite>();
			if (uisChara != null) {
				uisChara.depth = iCharaDepth;
			}
			// The argument is the number left after removing "Chara/Chara", for example
			// "Chara/Chara4" gives "4" to setCharaTap.
			MyMethod.setBm(ref goObj, "setCharaTap", MyDT.EnumBtnTarget.SceneManager, new string[] { strPath.Replace("Chara/Chara", string.Empty) }, false);
		} else if (strPath.StartsWith("ZmItem") && strPath.EndsWith("PicDetail")) {
			MyMethod.setBm(ref goObj, "resetPicDetail", MyDT.EnumBtnTarget.SceneManager, null, false);
		}
		return goObj;
	}

	/// <summary>
	/// 背景のさわれる所（BoxCollider）に名前でタップを付ける。"Item1"～"Item5" は置いてあるアイテム
	/// </summary>
	private void setBgCollider(Transform tParrent) {
		// Walks every descendant depth first, so nested colliders get setBgTap with their own
		// object name as argument.
		foreach (Transform tChild in tParrent) {
			GameObject goChild = tChild.gameObject;
			if (goChild.GetComponent<BoxCollider>() != null) {
				MyMethod.setBm(ref goChild, "setBgTap", MyDT.EnumBtnTarget.SceneManager, new string[] { goChild.name }, false);
			}
			// Item1 to Item5 are stored whether or not they have a collider, and a later child
			// with the same name replaces an earlier one.
			switch (goChild.name) {
				case "Item1": goItemOne = goChild; break;
				case "Item2": goItemTwo = goChild; break;
				case "Item3": goItemThree = goChild; break;
				case "Item4": goItemFour = goChild; break;
				case "Item5": goItemFive = goChild; break;
			}
			setBgCollider(tChild);
		}
	}

	/// <summary>
	/// 部屋の背景を入れ替える（移動中なら movePlaceOpt も）。iNowBg は変えない
	/// </summary>
	protected void setObjBg(int iBgNum) {
		// The old background is hidden before Destroy, so it no longer shows during the rest of
		// the frame.
		if (goBg != null) {
			goBg.SetActive(false);
			Destroy(goBg);
			goBg = null;
		}
		// setPlace is the subclass hook that builds the new background; iNowBg is left for the
		// caller to manage.
		setPlace(iBgNum);
		// Clearing bMovePlace tells scMovePlace that the background really changed.
		if (bMovePlace) {
			bMovePlace = false;
			movePlaceOpt();
		}
	}

	/// <summary>
	/// 置いてあるアイテムの初期化
	/// </summary>
	protected void setInitItem() {
		goItemOne = null;
		goItemTwo = null;
		goItemThree = null;
		goItemFour = null;
		goItemFive = null;
	}

	protected void setFadeIn() {
		// The fade-in object is created once; startFadeIn needs it to exist and must follow this
		// call.
		if (goSceneFadeIn == null) {
			setBottomObj("Common/BlackFadeIn", ref goSceneFadeIn);
		}
	}

	protected void startFadeIn() {
		goSceneFadeIn.GetComponent<TweenAlpha>().enabled = true;
	}

	protected void setFadeOut() {
		if (goSceneFadeOut == null) {
			setBottomObj("Common/BlackFadeOut", ref goSceneFadeOut);
		}
	}

	/// <summary>
	/// 明転。暗転を消して、2秒後に明転も消す（scFadeIn → scFadeOut）
	/// </summary>
	protected void startFadeOut() {
		// Needs setFadeOut to have run; scFadeIn is a subclass hook started by name with a zero
		// argument.
		goSceneFadeOut.GetComponent<TweenAlpha>().enabled = true;
		StartCoroutine("scFadeIn", 0.0f);
	}

	/// <summary>
	/// グレー（あれば使い回す）
	/// </summary>
	protected void setGrayScreen() {
		// A new gray is created when none is tracked or the tracked one is inactive.
		if (goGrayScreen == null || !goGrayScreen.activeSelf) {
			setBottomObj("Common/GrayScreen", ref goGrayScreen);
		}
	}

	protected void startGrayScreen() {
		goGrayScreen.GetComponent<TweenAlpha>().enabled = true;
	}

	private void setDestroyGrayScreen() {
		// Removes every object found by the GrayScreen tag, not only goGrayScreen, hiding each
		// first so it disappears before the deferred Destroy.
		foreach (GameObject goGray in GameObject.FindGameObjectsWithTag("GrayScreen")) {
			goGray.SetActive(false);
			Destroy(goGray);
		}
		goGrayScreen = null;
	}

	/// <summary>
	/// 全ての入力を止める（ステージ終了）
	/// </summary>
	protected void setAllNotActive(bool bActive) {
		// true blocks all input, hides the tap area, flags the typer and greys the buttons; false
		// only lifts the blocker and shows the tap area, leaving buttons grey.
		goAllNotActive.SetActive(bActive);
		if (ttTypingText != null) {
			ttTypingText.bStgEnd = bActive;
		}
		GC_GameManager.C_TalkObj.goTap.SetActive(!bActive);
		if (bActive) {
			setButtonColorGray();
		}
	}
	#endregion

	#region ボタン
	/// <summary>
	/// 下のボタン（移動、ファイル、探索）をグレーにして押せなくする
	/// </summary>
	protected void setButtonColorGray() {
		setButtonColor(goMoveButton, false);
		setButtonColor(goFileButton, false);
		setButtonColor(goSearchButton, false);
	}

	/// <summary>
	/// 下のボタンを戻す。裁判パートは移動も探索もないのでファイルだけ
	/// </summary>
	protected void setButtonColorDefult() {
		// In the trial part only the file button is enabled; move and search stay grey.
		setButtonColor(goMoveButton, !GC_GameManager.bSaibanPart);
		setButtonColor(goFileButton, true);
		setButtonColor(goSearchButton, !GC_GameManager.bSaibanPart);
	}

	/// <summary>
	/// 探索中：移動と探索をグレー（ファイルは使える）
	/// </summary>
	protected void setTwoButtonColorGray() {
		setButtonColor(goMoveButton, false);
		setButtonColor(goFileButton, true);
		setButtonColor(goSearchButton, false);
	}

	private void setButtonColor(GameObject goButton, bool bOn) {
		// A grey button also loses its collider, so it cannot be tapped.
		goButton.GetComponent<UISprite>().color = bOn ? new Color32(255, 255, 255, 255) : new Color32(70, 70, 70, 255);
		goButton.GetComponent<BoxCollider>().enabled = bOn;
	}
	#endregion

	#region 移動
	/// <summary>
	/// 下段の移動ボタン（Place5～7）。何度呼ばれても1つ
	/// </summary>
	protected void setDownButton() {
		// The existing "ToMoveStg2(Clone)" instance is the guard, so repeated calls build nothing.
		if (GameObject.Find("ToMoveStg2(Clone)") != null) {
			return;
		}
		GameObject goDown = null;
		setBottomObj("ToMoveStg2", ref goDown);
		Transform tMoveButton = goDown.transform.FindChild("MoveButton");
		// Each of places 5 to 7 is shown and tappable only if its flag is true.
		setPlaceOn(tMoveButton.FindChild("Place5").gameObject, bPlaceButton5);
		setPlaceOn(tMoveButton.FindChild("Place6").gameObject, bPlaceButton6);
		setPlaceOn(tMoveButton.FindChild("Place7").gameObject, bPlaceButton7);
		setNowPlacePanelOpt();
		setNextMoveMenuOpt();
	}

	private void setPlaceOn(GameObject goPlaceButton, bool bOn) {
		goPlaceButton.GetComponent<UISprite>().enabled = bOn;
		goPlaceButton.GetComponent<BoxCollider>().enabled = bOn;
	}

	/// <summary>
	/// 場所ボタン（引数は場所番号）
	/// </summary>
	protected void setMovePlace(string[] strArrArg) {
		// strArrArg[0] is the place number; the menu closes before the move coroutine starts.
		AudioManager.instance._Play("button");
		setCloseMoveMenu();
		StartCoroutine(scMovePlace(int.Parse(strArrArg[0])));
	}

	/// <summary>
	/// 移動メニューの戻るボタン（メニューで減らした表示ゲージも戻す）
	/// </summary>
	protected void resetMoveMenu() {
		AudioManager.instance._Play("cancel");
		setCloseMoveMenu();
		MyMethod.setDestroyTag("NowPlacePanel");
		// The visible gauge is reset to the hidden one, dropping any preview cost shown while the
		// menu was open.
		GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount;
		setButtonColorDefult();
	}

	private void setCloseMoveMenu() {
		MyMethod.setDestroyTag("ToMoveMenu");
		setDestroyGrayScreen();
	}

	/// <summary>
	/// 移動：iNowBg を行き先にして scMoveStg。背景を変えずに終わったら（会話になった等）元の場所に戻す
	/// </summary>
	private IEnumerator scMovePlace(int iPlaceNum) {
		// iNowBg is set to the destination before scMoveStg so the hook sees it. If the hook never
		// called setObjBg, bMovePlace is still true and the old place is restored; for example
		// moving from 2 to 5 into a talk without a background change leaves iNowBg at 2.
		int iBeforeBg = iNowBg;
		iNowBg = iPlaceNum;
		bMovePlace = true;
		yield return StartCoroutine("scMoveStg", 1.0f);
		if (bMovePlace) {
			bMovePlace = false;
			iNowBg = iBeforeBg;
		}
	}

	/// <summary>
	/// 行動値がなくなったら死亡。裁判パートは移動が無いのでその場で時間切れ
	/// </summary>
	protected void chkPower(float fPower) {
		// The value is rounded to two decimals, so 0.004 counts as empty and kills, while 0.006
		// rounds to 0.01 and survives.
		if (System.Math.Round(fPower, 2) > 0) {
			return;
		}
		bDead = true;
		// Outside the trial only bDead is set; in the trial setGameOver("1") runs unless the
		// game-over talk is already playing.
		if (GC_GameManager.bSaibanPart && !bGameOverTextStart) {
			setGameOver("1");
		}
	}

	/// <summary>
	/// fDownPower を保存用ゲージに（表示用がまだなら表示用にも）反映（保存はステージのセーブで）
	/// </summary>
	private void setDownPower() {
		// A positive change raises both gauges; a negative one lowers the hidden gauge and pulls
		// the visible one down only if it is higher. For example both at 0.6 with -0.2 gives 0.4
		// and 0.4, while a visible preview of 0.3 stays 0.3.
		if (fDownPower == 0f) {
			return;
		}
		UISprite uisPower = GC_GameManager.goPowerGauge.GetComponent<UISprite>();
		UISprite uisPowerHide = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>();
		uisPowerHide.fillAmount += fDownPower;
		if (fDownPower > 0f) {
			uisPower.fillAmount += fDownPower;
		} else if (uisPower.fillAmount > uisPowerHide.fillAmount) {
			uisPower.fillAmount = uisPowerHide.fillAmount;
		}
		fDownPower = 0f;
		// Death is judged on the hidden gauge, not on the visible preview.
		chkPower(uisPowerHide.fillAmount);
	}

	/// <summary>
	/// ゲームオーバーの会話の後
	/// </summary>
	protected IEnumerator scToGameOver(float fTime) {
		// Buttons are greyed and the screen fades out, then after fTime seconds all sounds are
		// destroyed and the Load scene is told to open GameOver.
		setButtonColorGray();
		setFadeIn();
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		AudioManager.instance._ALLSoundDestroy();
		AppManager.instance.strLoadScene = "GameOver";
		AppManager.instance.setMoveScene("Load");
	}

	/// <summary>
	/// イベント2（"Event" の行で終わった会話の後）
	/// </summary>
	protected void chkEventStart2() {
		// One-shot: the flag is cleared before scEventStart2 starts with a 3 second argument.
		if (!bStartEvent2) {
			return;
		}
		bStartEvent2 = false;
		StartCoroutine("scEventStart2", 3.0f);
	}
	#endregion

	#region 会話メニュー
	/// <summary>
	/// キャラをタップ。ファイルを開いていれば提示、でなければ会話メニュー
	/// </summary>
	protected void setCharaTap(string[] strArrArg) {
		// strArrArg[0] is the character number; taps are ignored while talking, while the talk
		// menu is open or while zoomed.
		if (GC_GameManager.C_TalkObj.goParrent.activeSelf || GC_GameManager.goTalkMenu.activeSelf || bZmItemSelect) {
			return;
		}
		// 手前のマスクかグレーに当たる
		if (GC_GameManager.goMask.GetComponent<BoxCollider>().enabled && GC_GameManager.goMask.GetComponent<UISprite>().depth > iCharaDepth) {
			return;
		}
		if (goGrayScreen != null && goGrayScreen.GetComponent<UISprite>().depth > iCharaDepth) {
			return;
		}
		// With the file open, the selected item or character is presented to the tapped character
		// instead of starting a talk menu.
		if (bFileMenuActive) {
			if (strItemSelectNum != null) {
				setUseItemCharaAction(strItemSelectNum, strArrArg[0]);
			} else if (strCharaSelectNum != null) {
				setUseCharaItemAction(strCharaSelectNum, strArrArg[0]);
			}
			return;
		}
		// 探索中と裁判では話さない
		if (bSearchMode || GC_GameManager.bSaibanPart) {
			return;
		}
		AudioManager.instance._Play("button");
		GC_GameManager.goTalkMenu.SetActive(true);
		if (goTalkButton1 == null) {
			// The titles are looked up only once and after the talk menu is activated, since
			// GameObject.Find skips inactive objects.
			goTalkButton1 = GameObject.Find("TalkTitle1");
			goTalkButton2 = GameObject.Find("TalkTitle2");
			goTalkButton3 = GameObject.Find("TalkTitle3");
			goTalkButton4 = GameObject.Find("TalkTitle4");
		}
		goTalkButton1.SetActive(true);
		goTalkButton2.SetActive(true);
		goTalkButton3.SetActive(true);
		goTalkButton4.SetActive(true);
		setTalkMenuOpt(strArrArg[0]);
	}

	/// <summary>
	/// 会話メニューを閉じる
	/// </summary>
	protected void resetTalkMenu() {
		AudioManager.instance._Play("cancel");
		GC_GameManager.goTalkMenu.SetActive(false);
		setButtonColorDefult();
	}
	#endregion

	#region ファイル
	/// <summary>
	/// ファイルにアイテムとキャラのアイコンを並べる（"Item1icon(Clone)" など）
	/// </summary>
	protected void setFirstItemBox() {
		// Requires a "File(Clone)" object to exist; the item tab starts visible and the character
		// tab hidden.
		GameObject goFile = GameObject.Find("File(Clone)");
		GameObject goItemBox = goFile.transform.FindChild("ItemBox").gameObject;
		GameObject goCharaBox = goFile.transform.FindChild("CharaBox").gameObject;
		for (int i = 0; i < listItem.Count; i++) {
			setFileIcon(listItem[i], goItemBox, i);
		}
		for (int i = 0; i < listChara.Count; i++) {
			string strChara = listChara[i];
			// 3月はChara3を別のキャラに
			if (strChara == "Chara3" && System.DateTime.Now.Month == 3) {
				// The setForSangatuTaiou hook returns "Chara3" in the base, so the swap only has
				// an effect when a subclass overrides it.
				strChara = setForSangatuTaiou();
			}
			setFileIcon(strChara, goCharaBox, i);
		}
		goItemBox.SetActive(true);
		goCharaBox.SetActive(false);
		bPersonMenuActive = false;
		// 意見を聞くボタンは裁判だけ
		goFile.transform.FindChild("FileAsk").gameObject.SetActive(GC_GameManager.bSaibanPart);
	}

	private void setFileIcon(string strName, GameObject goBox, int iNum) {
		GameObject goIcon = MyMethod.setInstantiate("FileIcon");
		MyMethod.setParrent(ref goIcon, ref goBox);
		// Six icons per row, 96 units apart; for example index 7 is column 1, row 1, at (-144,
		// 64).
		MyMethod.setLocalPosition(ref goIcon, new Vector3(-240 + (iNum % 6) * 96, 160 - (iNum / 6) * 96, 0));
		MyMethod.setLocalScale(ref goIcon, Vector3.one);
		// The icon name is what setFileIconTap searches for, so it must be the entry name plus
		// "icon(Clone)".
		goIcon.name = strName + "icon(Clone)";
		goIcon.GetComponent<UISprite>().spriteName = strName + "icon";
		MyMethod.setBm(ref goIcon, "setFileIconTap", MyDT.EnumBtnTarget.SceneManager, new string[] { strName }, false);
	}

	/// <summary>
	/// タブ（"Item" か "Chara"）
	/// </summary>
	protected void setFileTab(string[] strArrArg) {
		// Ignored while the talk window is open; "Chara" shows the character box and any other
		// value shows the item box.
		if (GC_GameManager.C_TalkObj.goParrent.activeSelf) {
			return;
		}
		AudioManager.instance._Play("button");
		GameObject goFile = GameObject.Find("File(Clone)");
		bPersonMenuActive = strArrArg[0] == "Chara";
		goFile.transform.FindChild("ItemBox").gameObject.SetActive(!bPersonMenuActive);
		goFile.transform.FindChild("CharaBox").gameObject.SetActive(bPersonMenuActive);
		if (bPersonMenuActive) {
			chkItemSelected();
		}
	}

	/// <summary>
	/// アイコンをタップ。1回目は選択、同じアイコンの2回目は拡大
	/// </summary>
	protected void setFileIconTap(string[] strArrArg) {
		// strArrArg[0] is an entry name such as "Item3" or "Chara12"; whether it is a character is
		// taken from the "Chara" prefix.
		if (GC_GameManager.C_TalkObj.goParrent.activeSelf || bZmItemSelect) {
			return;
		}
		string strName = strArrArg[0];
		bool bChara = strName.StartsWith("Chara");
		GameObject goIcon = GameObject.Find(strName + "icon(Clone)");
		AudioManager.instance._Play("button");

		// A second tap zooms only on the icon already selected; a tap on another icon while
		// iClickCount is 2 falls through and selects it instead.
		if (iClickCount == 2 && (strName == strItemSelectNum || strName == strCharaSelectNum)) {
			// 拡大中はアイコンを押せない
			goIcon.GetComponent<BoxCollider>().enabled = false;
			GC_ItemManager.setZmItem(strName);
			bZmItemSelect = true;
			setGrayScreen();
			startGrayScreen();
			GC_GameManager.goBatuButton.SetActive(true);
			if (bChara) {
				setCharaText(strName);
			} else {
				setItemText(strName);
			}
			setPicDetail(strName);
			// The file buttons are greyed while zoomed, and resetFileButtonColor restores them.
			setFileButtonColor(false);
			return;
		}

		// 選択
		setSelectReset();
		iClickCount = 2;
		GameObject goSelect = GameObject.Find("File(Clone)").transform.FindChild(bChara ? "CharaBoxSelect" : "ItemBoxSelect").gameObject;
		goSelect.GetComponent<UISprite>().enabled = true;
		goSelect.transform.position = goIcon.transform.position;
		if (bChara) {
			strCharaSelectNum = strName;
			// For example "Chara12" stores "12" in strFileNum.
			strFileNum = strName.Replace("Chara", string.Empty);
			goCharaBoxSelect = goSelect;
		} else {
			strItemSelectNum = strName;
			bItemSelect = true;
			goItemBoxSelect = goSelect;
		}
		// キャラがいれば「見せる相手をタップ」
		if (goChara != null) {
			GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = true;
			GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = true;
		}
		chkItemUsePossible();
	}

	/// <summary>
	/// 選択を解除
	/// </summary>
	private void setSelectReset() {
		// Also sets iClickCount back to 1, so the next icon tap selects again.
		if (goItemBoxSelect != null) {
			goItemBoxSelect.GetComponent<UISprite>().enabled = false;
		}
		if (goCharaBoxSelect != null) {
			goCharaBoxSelect.GetComponent<UISprite>().enabled = false;
		}
		goItemBoxSelect = null;
		goCharaBoxSelect = null;
		strItemSelectNum = null;
		strCharaSelectNum = null;
		bItemSelect = false;
		iClickCount = 1;
	}

	/// <summary>
	/// 拡大を閉じたらファイルのボタンを戻す
	/// </summary>
	protected void resetFileButtonColor() {
		setFileButtonColor(true);
	}

	private void setFileButtonColor(bool bOn) {
		// Does nothing when no file is open; otherwise the four named children must exist.
		GameObject goFile = GameObject.Find("File(Clone)");
		if (goFile == null) {
			return;
		}
		foreach (string strButton in new string[] { "FileClose", "ItemTab", "CharaTab", "FileAsk" }) {
			setButtonColor(goFile.transform.FindChild(strButton).gameObject, bOn);
		}
	}

	/// <summary>
	/// 裁判：選んだアイテムかキャラの意見を聞く
	/// </summary>
	protected void setFileAsk() {
		// The target is an empty string; a selected item takes precedence over a selected
		// character, and the selection is cleared afterwards either way.
		if (GC_GameManager.C_TalkObj.goParrent.activeSelf || bZmItemSelect) {
			return;
		}
		AudioManager.instance._Play("button");
		if (strItemSelectNum != null) {
			setUseItemCharaAction(strItemSelectNum, string.Empty);
		} else if (strCharaSelectNum != null) {
			setUseCharaItemAction(strCharaSelectNum, string.Empty);
		}
		setSelectReset();
	}

	/// <summary>
	/// ファイルを閉じる（閉じるボタン、提示）
	/// </summary>
	protected void resetToFileMenu() {
		// Ignored while a conversation is open, so a presentation that starts a talk keeps the
		// file until the talk closes.
		if (GC_GameManager.C_TalkObj.goParrent.activeSelf) {
			return;
		}
		Destroy(GameObject.Find("File(Clone)"));
		setDestroyGrayScreen();
		setSelectReset();
		bFileMenuActive = false;
		bFirstFileMenu = false;
		bTeijiMode = false;
		bPersonMenuActive = false;
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
		// Mask depth 64 sits below iCharaDepth so a present character stays tappable; with no
		// character 79 is used.
		GC_GameManager.goMask.GetComponent<UISprite>().depth = goChara != null ? 64 : 79;
		if (!bSearchMode) {
			setButtonColorDefult();
		}
		resetToFileMenuOpt();
		// 提示しなかった分は resetToFileMenuOpt で戻っている
		setDownPower();
	}
	#endregion

	#region 探索・思考
	/// <summary>
	/// 探索モードに入る
	/// </summary>
	protected void setSearchMode() {
		// The mask collider is disabled so background taps reach setBgTap; the file button stays
		// usable.
		AudioManager.instance._Play("button");
		bSearchMode = true;
		GC_GameManager.goSerchMode.SetActive(true);
		GC_GameManager.goSearchFrame.SetActive(true);
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
		setTwoButtonColorGray();
		setSearchModeOpt();
	}

	/// <summary>
	/// 探索モードを出る。いなくなったキャラは戻す
	/// </summary>
	protected void resetSearchMode() {
		AudioManager.instance._Play("cancel");
		bSearchMode = false;
		GC_GameManager.goSerchMode.SetActive(false);
		GC_GameManager.goSearchFrame.SetActive(false);
		setButtonColorDefult();
		// A character is rebuilt by the parameterless setPlace hook only when none is on screen
		// and bBornChara is false; afterwards bBornChara is true, so this happens once unless a
		// subclass clears it.
		if (goChara == null && !bBornChara) {
			setPlace();
		}
		bBornChara = true;
	}

	/// <summary>
	/// 背景のさわれる所をタップ（探索中でマスクもグレーも無いとき）
	/// </summary>
	protected void setBgTap(string[] strArrArg) {
		// strArrArg[0] is the tapped collider's name; taps count only in search mode with no
		// enabled mask collider and no GrayScreen-tagged object.
		if (!bSearchMode || GC_GameManager.goMask.GetComponent<BoxCollider>().enabled || GameObject.FindWithTag("GrayScreen") != null) {
			return;
		}
		// Names starting with "Item" are treated as placed items; every other name goes to
		// setBgColliderAction.
		if (strArrArg[0].StartsWith("Item")) {
			ctrlGetItemTalk(strArrArg);
		} else {
			setBgColliderAction(strArrArg);
		}
	}
	#endregion

	#region 間違い探し
	/// <summary>
	/// 間違い探しを出す（"Wrong" の行）
	/// </summary>
	private void setWrongMode() {
		// While goWrongModeBg is non-null, chkTalkTap refuses talk taps.
		bTriggerPoint = false;
		setMiddleObj("WrongMode", ref goWrongModeBg);
		setWrongUseObj();
		uisWrongModeOkButton.spriteName = "Button_OK_off";
		uilWrongModeTitle.enabled = true;
	}

	/// <summary>
	/// 間違い探しのオブジェクト
	/// </summary>
	protected void setWrongUseObj() {
		// Expects children named WrongModeOk and WrongModeTitle under the wrong-mode panel.
		goWrongModeTap = goWrongModeBg.transform.FindChild("WrongModeOk").gameObject;
		uisWrongModeOkButton = goWrongModeTap.GetComponent<UISprite>();
		uilWrongModeTitle = goWrongModeBg.transform.FindChild("WrongModeTitle").GetComponent<UILabel>();
	}

	/// <summary>
	/// 正しい所に印を置く
	/// </summary>
	protected void setWrongModePos() {
		// The circle is moved to the world position of the Trigger child and then shown.
		GameObject goCircle = goWrongModeBg.transform.FindChild("Circle").gameObject;
		goCircle.transform.position = goWrongModeBg.transform.FindChild("Trigger").position;
		goCircle.GetComponent<UISprite>().enabled = true;
	}

	/// <summary>
	/// 間違い探しのOKボタン
	/// </summary>
	protected void setWrongModeOk() {
		// Ignored with no wrong-mode panel or while text is still typing; the answer hook runs
		// before pending cost is applied.
		if (goWrongModeBg == null || chkTyping()) {
			return;
		}
		AudioManager.instance._Play("button");
		setWrongModeAnsOpt();
		setDownPower();
	}
	#endregion

	#region ステージ終了
	/// <summary>
	/// ステージクリア
	/// </summary>
	protected virtual void setEndStg() {
		// For example clear 6 while playing 7 stores clear 7 and challenge 8; the clear number
		// never goes down.
		setAllNotActive(true);
		if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
			PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
		}
		AppManager.instance.iChallengeStgNum++;
		PPManager.instance.setPP("ChallengeStgNum", AppManager.instance.iChallengeStgNum);
		// Deleting "Start" drops the continue state written in Start.
		PlayerPrefs.DeleteKey("Start");
		StartCoroutine("scEndStg", 3.0f);
	}

	/// <summary>
	/// 次のステージのスタート画面へ（最後のステージの後はエンディング）
	/// </summary>
	protected IEnumerator scEndStg(float fTime) {
		// For example a challenge number of 10 after stage 9 exceeds iLastStgNum and loads Ending,
		// while 8 loads GameStart.
		yield return new WaitForSeconds(fTime);
		AudioManager.instance._ALLSoundDestroy();
		if (AppManager.instance.iChallengeStgNum > iLastStgNum) {
			AppManager.instance.strLoadScene = "Ending";
		} else {
			AppManager.instance.strLoadScene = "GameStart";
		}
		AppManager.instance.setMoveScene("Load");
	}
	#endregion

	#region フック（各Stgで上書き）
	/// <summary>
	/// Base hooks do nothing; several coroutines are started by string name, so overrides must keep
	/// these exact names and signatures.
	/// </summary>
	protected virtual void StartStg() { }
	protected virtual IEnumerator scEventStart1(float fTime) { yield break; }
	protected virtual IEnumerator scEventStart2(float fTime) { yield break; }
	protected virtual IEnumerator scFadeIn(float fTime) { yield break; }
	protected virtual IEnumerator scFadeOut(float fTime) { yield break; }
	protected virtual IEnumerator scFadePackToTalk(float fTime) { yield break; }
	protected virtual IEnumerator scFadePackToTalk2(float fTime) { yield break; }
	protected virtual IEnumerator scFadePackToTalk3(float fTime) { yield break; }
	protected virtual IEnumerator scFadePackToTalk4(float fTime) { yield break; }
	protected virtual IEnumerator scFadePackToTalk5(float fTime) { yield break; }
	protected virtual IEnumerator scFadePackToTalk6(float fTime) { yield break; }
	protected virtual IEnumerator scFadePackToTalk7(float fTime) { yield break; }
	protected virtual IEnumerator scFileMask(float fTime) { yield break; }
	protected virtual IEnumerator scMoveStg(float fTime) { yield break; }
	protected virtual IEnumerator scPlace1Talk(float fTime) { yield break; }
	protected virtual IEnumerator scPlace2Talk(float fTime) { yield break; }
	protected virtual IEnumerator scPlace2TalkSecond(float fTime) { yield break; }
	protected virtual IEnumerator scPlace3Talk(float fTime) { yield break; }
	protected virtual IEnumerator scPlace4Talk(float fTime) { yield break; }
	protected virtual IEnumerator scPlace5Talk(float fTime) { yield break; }
	protected virtual IEnumerator scPlace6Talk(float fTime) { yield break; }
	protected virtual IEnumerator scPlace7Talk(float fTime) { yield break; }
	protected virtual string setForSangatuTaiou() { return "Chara3"; }
	protected virtual void chkAddPlacePanel() { }
	protected virtual void chkEventStart1() { }
	protected virtual void chkItemSelected() { }
	protected virtual void chkItemUsePossible() { }
	protected virtual void ctrlGetChara(string strArrArg) { }
	protected virtual void ctrlGetItem(string strItemName) { }
	protected virtual void ctrlGetItemTalk(string[] strArrArg) { }
	protected virtual void destroyViewItem(string strItemName) { }
	protected virtual void destroyZmItem() { }
	protected virtual void loadTalk() { }
	protected virtual void movePlaceOpt() { }
	protected virtual void resetPicDetail() { }
	protected virtual void resetTalkButton() { }
	protected virtual void resetTalkChecked(string charaNum) { }
	protected virtual void resetTalkMenuOpt() { }
	protected virtual void resetTalkSave() { }
	protected virtual void resetToFileMenuOpt() { }
	protected virtual void setAutoType(int iTalkNo) { }
	protected virtual void setBgColliderAction(string[] strArrArg) { }
	protected virtual void setCharaAction(string[] talkNum) { }
	protected virtual void setCharaText(string charaName) { }
	protected virtual void setEndCommonOption(int talkNum) { }
	protected virtual void setEndTalkAfterChara() { }
	protected virtual void setEndTalkButtonCtrl(string[] strArrArg) { }
	protected virtual void setEndTalkGetItem(string[] strArrArg) { }
	protected virtual void setEndTalkOption(string[] strArrArg) { }
	protected virtual void setEndTalkSpecialProcessing(string[] strArrArg) { }
	protected virtual void setEndThinkOption() { }
	protected virtual void setFileMenuOpt() { }
	protected virtual void setGameOver(string strGameOverNum) { }
	protected virtual void setInitEndTalk() { }
	protected virtual void setItemText(string itemName) { }
	protected virtual void setMoveMenuPlace() { }
	protected virtual void setNextCommonOption(int talkNum) { }
	protected virtual void setNextMoveMenuOpt() { }
	protected virtual void setNextTalkOption(int talkNum) { }
	protected virtual void setNowPlacePanel() { }
	protected virtual void setNowPlacePanelOpt() { }
	protected virtual void setPicDetail(string itemName) { }
	/// <summary>
	/// Called from setObjBg with the place number to build.
	/// </summary>
	protected virtual void setPlace(int iNowBg) { }
	/// <summary>
	/// Called from resetSearchMode when no character is on screen.
	/// </summary>
	protected virtual void setPlace() { }
	protected virtual void setPlace5Event() { }
	protected virtual void setPlaceButton() { }
	protected virtual void setQuestionAns(string[] strArrArg) { }
	protected virtual void setQuestionMenuOption(int iTalkNum) { }
	protected virtual void setSearchModeOpt() { }
	protected virtual void setTalkFukidasi(string charaNum) { }
	protected virtual void setTalkMenuOpt(string charaNum) { }
	protected virtual void setTalkSave(string strSaveFlg, int iTalkNum) { }
	protected virtual void setThinkComment() { }
	protected virtual void setUseCharaItemAction(string strSelectCharaNum, string strCharaNum) { }
	protected virtual void setUseItemCharaAction(string strSelectCharaNum, string strCharaNum) { }
	protected virtual void setWrongModeAnsOpt() { }
	protected virtual void setWrongModeTrue() { }
	protected virtual void showPicDetail() { }
	#endregion
}
