/*
 * Runs one stage of the story: it queues the stage's BGM clips, reloads talk, item, event and
 * think flags through PPManager, and then either resumes at the last saved talk or sets up the
 * opening classroom. Player input reaches the stage as overrides of StgBase: moving between
 * places, opening the file menu, clicking background objects, choosing a talk option, or using an
 * item or character card on a character. Each of these ends in ctrlTalk or ctrlCommon with a row
 * number of the stage's talk table. When a talk ends, setEndTalkOption hands out items, starts
 * scene-change coroutines keyed on the last talk number, and clears the per-talk state. The code
 * leans on a few shared values. iNowBg is the current place, goChara is the character on screen,
 * and the mask and grey-screen sprite depths decide what covers what. The per-character Talked and
 * Checked flags drive the speech bubble and the check marks in the talk menu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using MyLib;
using static MyLib.MyDT;

/* ************************************************ */
/*                  Stg8 - 8_透明な箱                  */
/* ************************************************ */
/// <summary>
/// Stg8 - 8_透明な箱
/// </summary>
public class Stg8 : StgBase {

	/// <summary>
	/// goBg01 holds the classroom background placed at the opening. goBg07 is looked up by name in
	/// scEventStart1 the first time it is needed.
	/// </summary>
	private GameObject goBg01, goBg07;

	/// <summary>
	/// アイテム(7~11,16,17,18,19)を取得したか、使ったかチェック
	/// バグってたのでいっそのことboolで…。
	/// </summary>
	private bool bItem7Get, bItem8Get, bItem9Get, bItem10Get, bItem11Get, bItem18Get, bItem19Get;
	/// <summary>
	/// 場所３のトーク開始フラグ
	/// </summary>
	private bool bPlace3Talk = false;
	/// <summary>
	/// ChkThinkUpdate実行済みかチェック
	/// </summary>
	private bool bChkThinkUpdate = false;
	/// <summary>
	/// bItem16Use, bItem17Use and bItem19Use are restored in StartStg and set when the item is
	/// handed over in setUseItemCharaAction. They decide which talk each character gives and
	/// whether later check marks appear. bItem12Use is only read, in setSearchModeOpt.
	/// </summary>
	private bool bItem12Use, bItem16Use, bItem17Use, bItem19Use;
	/// <summary>
	/// Holds the place-4 background instance found in setPlace(), so that its PC child can be
	/// switched off.
	/// </summary>
	private GameObject goTosyosituPc;
	/// <summary>
	/// The Item16 icon in the file menu, found lazily by chkItemSelected and destroyed again by
	/// resetToFileMenuOpt.
	/// </summary>
	private GameObject goItemSelectedObj;
	/// <summary>
	/// Scene overlays. goBgTaikukan is removed by the next scMoveStg. goBlackScreenKyousitu is
	/// faded out when talk 2 ends and destroyed by scBlackScreenAfter.
	/// </summary>
	private GameObject goBgTaikukan, goBgSityoukaku, goBlackScreenKyousitu;
	/// <summary>
	/// goTemp caches the move-menu instance and goTemp2 its MoveButton child; both are used by
	/// setNextMoveMenuOpt.
	/// </summary>
	private GameObject goTemp, goTemp2;

	/// <summary>
	/// Talk numbers that act as save points. setTalkSave keeps at most one of them stored, and
	/// loadTalk resumes from whichever stored value comes last in this order. StartStg treats 1 as
	/// the opening and 357 as the death point.
	/// </summary>
	private int[] iMaxSavePoint = {1,3,19,57,84,95,112,
									  120,128,135,148,155,169,
									  176,204,211,236,264,357};

	private string strFaceNumTemp, strFaceTemp, strBodyNumTemp, strBodyTemp, strHandNumTemp, strHandTemp;
	/// <summary>
	/// A Talked flag records that a talk option has been opened for that character. A Checked flag
	/// records that its check mark has already been shown during the current menu opening;
	/// resetTalkChecked clears the Checked flags each time the menu opens.
	/// </summary>
	private bool bTalk1Chara4Talked, bTalk2Chara4Talked, bTalk3Chara4Talked, bTalk4Chara4Talked,
				 bTalk1Chara4Checked, bTalk2Chara4Checked, bTalk3Chara4Clicked, bTalk4Chara4Clicked;
	private bool bTalk1Chara5Talked, bTalk2Chara5Talked, bTalk3Chara5Talked,
				 bTalk1Chara5Checked, bTalk2Chara5Checked;
	private bool bTalk1Chara6Talked, bTalk2Chara6Talked, bTalk3Chara6Talked,
				 bTalk1Chara6Checked, bTalk2Chara6Checked, bTalk3Chara6Checked;
	/// <summary>
	/// True from the moment talk 3 of character "6" starts until setInitEndTalk runs. While it is
	/// set, the file menu's grey screen drops to depth 60, and using items or cards on character
	/// "4" is no longer refused with talk 135.
	/// </summary>
	protected bool bTalkingTalk3Chara6;
	private bool bTalk1Chara9Talked, bTalk2Chara9Talked, bTalk3Chara9Talked, bTalk4Chara9Talked,
				 bTalk1Chara9Checked, bTalk2Chara9Checked, bTalk3Chara9Checked, bTalk4Chara9Checked;
	private bool bTalk1Chara10Talked, bTalk2Chara10Talked, bTalk3Chara10Talked,
				 bTalk1Chara10Checked, bTalk2Chara10Checked, bTalk3Chara10Checked;
	private bool bTalk1Chara12Talked, bTalk2Chara12Talked, bTalk3Chara12Talked,
				 bTalk1Chara12Checked, bTalk2Chara12Checked, bTalk3Chara12Checked;

	private int iItemCount, iCharaCount;
	/// <summary>
	/// Each flag is set by setItemText when that item's description is shown. setPicDetail then
	/// offers the full-picture button only for items whose flag is set.
	/// </summary>
	private bool bItemDetailPic1, bItemDetailPic4, bItemDetailPic7, bItemDetailPic9, bItemDetailPic10,
				 bItemDetailPic11, bItemDetailPic12, bItemDetailPic13, bItemDetailPic17, bItemDetailPic18,
				 bItemDetailPic19;
	/// <summary>
	/// The full-screen picture created by showPicDetail; resetPicDetail destroys it.
	/// </summary>
	private GameObject goZmItemTmp;
	/// <summary>
	/// Scratch strings for the numeric part of an item or character name. They are cleared right
	/// after the value is persisted.
	/// </summary>
	private string strItemNumReplace;
	private string strCharaNumReplace;
	/// <summary>
	/// Cached detail label. destroyZmItem sets it to null after disabling the label, so the next
	/// setItemText or setCharaText enables the label again before writing to it.
	/// </summary>
	private UILabel uilZmFileLabelDetail;
	private GameObject goZmItemPicDetail;
	/// <summary>
	/// The grey screen's depth before showPicDetail raised it to 6004; resetPicDetail puts this
	/// value back.
	/// </summary>
	private int iGrayScreenDepth;
	/// <summary>
	/// Filled by loadTalk with the stored save point, and stays 0 when no save point is found.
	/// </summary>
	private int iTalkSaveLastNum;

	/// <summary>
	/// One flag per place records that its think text has been read. They are restored in StartStg,
	/// set in setThinkComment, and decide whether setThinkCheckPanel shows the mark.
	/// </summary>
	private bool bThinkKyousituOne, bThinkRoukaOne, bThinkTaikukanOne, bThinkTosyosituOne,
				 bThinkSityoukakuOne, bThinkSyoukougutiOne, bThinkSyoukougutiTwo, bThinkNakaniwaOne;
	/// <summary>
	/// Cached think-check sprite, looked up by name the first time it is needed.
	/// </summary>
	private GameObject goThinkCheck;

	private string strQuestionName;

	/* ************************************************ */
	/*					基本的なメソッド                    */
	/* ************************************************ */
	/// <summary>
	/// ステージの始めにやりたいこと。
	/// </summary>
	protected override void StartStg() {
		/* 音 */
		AudioManager.instance._Destroy(enumSoundType.BGM, true);
		// Each of the seven clips is registered under its name with the same settings, after all
		// existing BGM has been destroyed.
		AudioManager.instance._SetData ("kanasimi", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData ("horror_inai", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData ("tansaku", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData ("horror_huan", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData ("horror_usagi", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData ("mystery_aku", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData ("saiban", enumSoundType.BGM, false, 0.3f, true);
		// All persisted flags are read before any branch below. setPlace, scMoveStg and the bubble
		// logic read them straight away.
		bFirstShowPlace1 = PPManager.instance.getPPFirstPlace(1);
		bTalk1Chara4Talked = PPManager.instance.getPPTalkedFlg("Talk1Chara4");
		bTalk2Chara4Talked = PPManager.instance.getPPTalkedFlg("Talk2Chara4");
		bTalk1Chara5Talked = PPManager.instance.getPPTalkedFlg("Talk1Chara5");
		bTalk2Chara5Talked = PPManager.instance.getPPTalkedFlg("Talk2Chara5");
		bTalk1Chara6Talked = PPManager.instance.getPPTalkedFlg("Talk1Chara6");
		bTalk2Chara6Talked = PPManager.instance.getPPTalkedFlg("Talk2Chara6");
		bTalk3Chara6Talked = PPManager.instance.getPPTalkedFlg("Talk3Chara6");
		bTalk1Chara9Talked = PPManager.instance.getPPTalkedFlg("Talk1Chara9");
		bTalk2Chara9Talked = PPManager.instance.getPPTalkedFlg("Talk2Chara9");
		bTalk3Chara9Talked = PPManager.instance.getPPTalkedFlg("Talk3Chara9");
		bTalk4Chara9Talked = PPManager.instance.getPPTalkedFlg("Talk4Chara9");
		bTalk1Chara10Talked = PPManager.instance.getPPTalkedFlg("Talk1Chara10");
		bTalk2Chara10Talked = PPManager.instance.getPPTalkedFlg("Talk2Chara10");
		bTalk3Chara10Talked = PPManager.instance.getPPTalkedFlg("Talk3Chara10");
		bTalk1Chara12Talked = PPManager.instance.getPPTalkedFlg("Talk1Chara12");
		bTalk2Chara12Talked = PPManager.instance.getPPTalkedFlg("Talk2Chara12");
		bTalk3Chara12Talked = PPManager.instance.getPPTalkedFlg("Talk3Chara12");
		bItem16Use = PPManager.instance.getPPUseItem("UseItem16");
		bItem17Use = PPManager.instance.getPPUseItem("UseItem17");
		bItem19Use = PPManager.instance.getPPUseItem("UseItem19");
		bStartEvent1 = PPManager.instance.getPPEventStatus("Event1");
		bThinkKyousituOne = PPManager.instance.getPPThinkCheck("ThinkKyousitu1");
		bThinkRoukaOne = PPManager.instance.getPPThinkCheck("ThinkRouka1");
		bThinkTaikukanOne = PPManager.instance.getPPThinkCheck("ThinkTaikukan1");
		bThinkTosyosituOne = PPManager.instance.getPPThinkCheck("ThinkTosyositu1");
		bThinkSityoukakuOne = PPManager.instance.getPPThinkCheck("ThinkSityoukaku1");
		bThinkSyoukougutiOne = PPManager.instance.getPPThinkCheck("ThinkSyoukouguti1");
		bThinkSyoukougutiTwo = PPManager.instance.getPPThinkCheck("ThinkSyoukouguti2");
		bThinkNakaniwaOne = PPManager.instance.getPPThinkCheck("ThinkNakaniwa1");
		setThinkUpdate();

		// A resume loads the background and then the talk. loadTalk is what fills
		// iTalkSaveLastNum, so both checks below must come after it.
		if( iFirstStartFlg == (int)Stg_Flg.StgPlay ) {
			loadBg();
			loadTalk();
			// Resuming at save point 357 only marks the player dead. The next scMoveStg then
			// starts game-over talk 344 through setGameOver, as long as that text and an ad video
			// have not already started.
			if( iTalkSaveLastNum == 357 ) {
				bDead = true;
			}
			// Resuming at the opening sets the black screen and the classroom as a fresh start does.
			if( iTalkSaveLastNum == 1 ) {
				setBottomObj( "Common/BlackScreen", ref goBlackScreenKyousitu );
				setBottomObj( "Bg_still/Bg01", ref goBg01 );
			}
			chkAdUnityVideo();
		}
		/* -------- 再確認用 -------- */
		bAddPlacePanel = true;
		// Every place button from 2 to 7 is flagged on whatever the saved progress. When the move
		// menu opens, setPlaceButton therefore shows places 2 to 4 and also runs chkAddPlacePanel.
		bPlaceButton2 = true;
		bPlaceButton3 = true;
		bPlaceButton4 = true;
		bPlaceButton5 = true;
		bPlaceButton6 = true;
		bPlaceButton7 = true;
		/* ------------------------- */

		if( !GC_GameManager.C_TalkObj.goParrent.activeSelf && goChara != null ) {
			// Depth 64 is used while a character stands on screen with no talk window open, and 79
			// otherwise. Other methods in the stage switch between these same two values.
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
		} else {
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
		}

		/* 1回目の起動じゃない場合は重複するので処理を続けない */
		if( iFirstStartFlg == (int)Stg_Flg.NewPlay ) {
			/* 手紙・アイテムorキャラ追加 */
			setAddFile();

			// A new play starts at background 10, which only setPlace() handles, as the classroom.
			// Talk 1 and background 10 are saved at once, so a resume before any later save point
			// takes the opening branch above.
			iNowBg = 10;
			PPManager.instance.setPPTalk (1);
			PPManager.instance.setPPBg (10);	// 背景設定

			setBottomObj( "Common/BlackScreen", ref goBlackScreenKyousitu );

			setBottomObj( "Bg_still/Bg01", ref goBg01 );
			setPlace();

			// Step1 is the only think status with a case in setThinkComment.
			strThinkStatus = "Step1";
			PPManager.instance.setPPThinkStatus(1);
			// The buttons are greyed right after this call, so nothing can be pressed during the
			// 7-second wait before talk 1.
			StartCoroutine("scTalkStart");
			setButtonColorGray();
		}
	}
	/// <summary>
	/// Waits a fixed 7 seconds and then opens talk 1.
	/// </summary>
	private IEnumerator scTalkStart() {
		yield return new WaitForSeconds(7);
		ctrlTalk( 1, true, true );
	}


	/* ========================================================================== */
	//1[TO_stg1]OP開始時に場所移動メニュー
	protected override void setMoveMenuPlace() {
		AudioManager.instance._Play("button");
		// Opening the move menu costs 0.05 of the visible power gauge's fill, for example 0.60
		// down to 0.55.
		GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.05f;

		setButtonColorGray();
		setBottomObj( "ToMoveStg1" );
		setGrayScreen();
		startGrayScreen();
		// The grey screen can only be found by its clone name here because setGrayScreen has just
		// created it. Depth 67 is set on it every time the menu opens.
		GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth = 67;
		// These three calls look up buttons inside the ToMoveStg1 instance, so they must come
		// after setBottomObj has created it.
		chkAddPlacePanel();
		setPlaceButton();
		setNowPlacePanel();
	}
	protected override void movePlaceOpt() {
		// Moving costs 0.05 of the hidden gauge as well. The reduced value is persisted and passed
		// to chkPower before the old place is cleared.
		GC_GameManager.goPowerGaugeHide.GetComponent<UISprite> ().fillAmount -= 0.05f;
		float gaugeAmount = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite> ().fillAmount;
		PPManager.instance.setPPPower(gaugeAmount);
		chkPower(gaugeAmount);
		setInitItem();
		MyMethod.setDestroyTag ("ItemBg");
		MyMethod.setDestroyTag ("Chara");
		if( goCharaComment != null ) {
			goCharaComment.GetComponent<UISprite>().enabled = false;
		}
		// goChara is set to null as well as destroyed, because later checks decide on goChara !=
		// null, and the destroyed object would otherwise still be referenced.
		Destroy(goChara);
		goChara = null;
		setPlace ();
	}

	//2,3,4,5,6,7[ToMoveStg2]選んだ場所にのみ移動できる
	protected override void chkAddPlacePanel() {
		if( bAddPlacePanel ) {
			setDownButton();
		}
	}

	//2,3,4,5,6,7[ToMoveStg2]選んだ場所によって色を反転
	protected override void setNowPlacePanel() {
		// Places 1 to 4 get their NowPlacePanel overlay and their own move button's collider
		// switched off, so the player cannot move to the place they are already in. Places 5 to 7
		// are handled by setNowPlacePanelOpt. Background 10 matches no case and gets neither.
		if( iNowBg <= 4 ) {
			setBottomObj( "NowPlacePanel" + (iNowBg).ToString() );
		}
		switch(iNowBg) {
		case 1:
			goPlace = GameObject.Find( "Place"+(iNowBg).ToString() );
			goPlace.GetComponent<BoxCollider>().enabled = false;
			break;
		case 2:
			goPlace = GameObject.Find( "Place"+(iNowBg).ToString() );
			goPlace.GetComponent<BoxCollider>().enabled = false;
			break;
		case 3:
			goPlace = GameObject.Find( "Place"+(iNowBg).ToString() );
			goPlace.GetComponent<BoxCollider>().enabled = false;
			break;
		case 4:
			goPlace = GameObject.Find( "Place"+(iNowBg).ToString() );
			goPlace.GetComponent<BoxCollider>().enabled = false;
			break;
		default:
			break;
		}
	}
	protected override void setNowPlacePanelOpt() {
		// Same treatment as setNowPlacePanel for places 5 to 7: the panel is added and the current
		// place's button collider is disabled.
		switch(iNowBg) {
		case 5:
			setBottomObj( "NowPlacePanel" + (iNowBg).ToString() );
			goPlace = GameObject.Find( "Place"+(iNowBg).ToString() );
			goPlace.GetComponent<BoxCollider>().enabled = false;
			break;
		case 6:
			setBottomObj( "NowPlacePanel" + (iNowBg).ToString() );
			goPlace = GameObject.Find( "Place"+(iNowBg).ToString() );
			goPlace.GetComponent<BoxCollider>().enabled = false;
			break;
		case 7:
			setBottomObj( "NowPlacePanel" + (iNowBg).ToString() );
			goPlace = GameObject.Find( "Place"+(iNowBg).ToString() );
			goPlace.GetComponent<BoxCollider>().enabled = false;
			break;
		}
	}

	//2,3,4,5,6,7[ToMoveStg2]開かれたドアのみボタンが表示
	protected override void setPlaceButton() {
		// Places 2 to 4 are found by name and made visible and clickable. Each Find must succeed,
		// or the GetComponent call fails on null. Place 5 only triggers chkAddPlacePanel again.
		if( bPlaceButton2 ) {
			GameObject.Find("Place2").GetComponent<UISprite>().enabled = true;
			GameObject.Find("Place2").GetComponent<BoxCollider>().enabled = true;
		}
		if( bPlaceButton3 ) {
			GameObject.Find("Place3").GetComponent<UISprite>().enabled = true;
			GameObject.Find("Place3").GetComponent<BoxCollider>().enabled = true;
		}
		if( bPlaceButton4 ) {
			GameObject.Find("Place4").GetComponent<UISprite>().enabled = true;
			GameObject.Find("Place4").GetComponent<BoxCollider>().enabled = true;
		}
		if( bPlaceButton5 ) {
			chkAddPlacePanel();
		}
	}

	/* ================ FileMenu ================ */
	//3
	protected override void setFileMenuOpt() {
		// The mask's collider is switched on and placed at depth 79 for the whole menu. In search
		// mode the search UI and the think mark are hidden first.
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
		GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
		AudioManager.instance._Play("button");
		if( bSearchMode ) {
			GC_GameManager.goSerchMode.SetActive(false);
			if( goThinkCheck == null ) {
				goThinkCheck = GameObject.Find("ThinkCheck");
			}
			goThinkCheck.GetComponent<UISprite>().enabled = false;
		}
		setBottomObj( "File" );
		bFirstFileMenu = true;
		// chkItemSelected looks up the Item16 icon by its clone name, so it has to run after the
		// File menu and its first item box exist.
		setFirstItemBox();
		chkItemSelected();

		setButtonColorGray();

		bFileMenuActive = true;

		// With a character present outside search mode, the grey screen goes to depth 60 for three
		// talk situations and in bTeijiMode, and to 69 otherwise. One example of the third
		// situation is standing at place 4 with Chara9 while holding Item16, with talks 1 to 3
		// heard and Item16 not yet used.
		if( !bSearchMode && goChara != null ) {
			setGrayScreen();
			startGrayScreen();
			if( goGrayScreen != null && iNowBg == 1 && goChara.name == "Chara4(Clone)" ) {
				goGrayScreen.GetComponent<UISprite>().depth = 60;

			} else if( iNowBg == 5 && goChara.name == "Chara6(Clone)" && bTalkingTalk3Chara6 && goGrayScreen != null ) {
				goGrayScreen.GetComponent<UISprite>().depth = 60;

			} else if( iNowBg == 4 && goChara.name == "Chara9(Clone)" && listItem.Contains("Item16") && bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk3Chara9Talked && !bItem16Use && goGrayScreen != null ) {
				goGrayScreen.GetComponent<UISprite>().depth = 60;

			} else {
				if( bTeijiMode ) {
					goGrayScreen.GetComponent<UISprite>().depth = 60;
				} else {
					goGrayScreen.GetComponent<UISprite>().depth = 69;
				}
			}
		}
	}

	/* --------------- Item --------------- */
	//4
	protected override void ctrlGetItem(string strItemName) {
		// The sound and the description text come first, whether or not the item is new. Nothing
		// else happens once listItem.Count has reached iMaxItem.
		AudioManager.instance._Play("get");
		setItemText(strItemName);
		if( listItem.Count < iMaxItem ) {
			GC_ItemManager.setZmItem(strItemName);
			bZmItemSelect = true;
			setGrayScreen();
			startGrayScreen();
			GC_GameManager.goBatuButton.SetActive(true);

			/* contains */
			bItemListContains = listItem.Contains(strItemName);
			// A duplicate returns after the zoom view is already open, but before persisting or
			// destroying the scene object. Since a new play pre-adds all nineteen items in
			// setAddFile, later rewards such as Item10 and Item18 take this early return.
			if ( !bItemListContains ) {
				listItem.Add(strItemName);
			} else {
				return;
			}

			/* PlayerPrefs */
			strItemNumReplace = strItemName.Replace("Item",string.Empty);
			PPManager.instance.setPPHaveItem(strItemNumReplace.ToString(),int.Parse(strItemNumReplace));
			strItemNumReplace = null;

			destroyViewItem( strItemName );
		}
	}
	//4[ctrlCommon]Stg1-8ボタン使用
	protected override void ctrlGetItemTalk(string[] strArrArg) {
		// Only Item1 has an effect here: under a grey screen it opens common text 13. Item2 and
		// Item3 are matched but do nothing.
		switch( strArrArg[ 0 ].ToString() ) {
		case "Item1":
			GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
			GC_GameManager.goSerchMode.SetActive(false);
			setGrayScreen();
			startGrayScreen();
			ctrlCommon(13);
			break;
		case "Item2":
			break;
		case "Item3":
			break;
		}
	}

	/* --------------- Chara --------------- */
	//4
	protected override void ctrlGetChara(string strArrArg) {
		/* contains */
		bCharaListContains = listChara.Contains(strArrArg);
		// Characters already in listChara are ignored. A new one is added and persisted by number,
		// so "Chara12" becomes key "12" with value 12.
		if ( !bCharaListContains ) {
			listChara.Add(strArrArg);
		} else {
			return;
		}

		/* PlayerPrefs */
		strCharaNumReplace = strArrArg.Replace("Chara",string.Empty);
		PPManager.instance.setPPHaveChara(strCharaNumReplace,int.Parse(strCharaNumReplace));
		strCharaNumReplace = null;

	}

	/* --------------- SelectMenu --------------- */
	//4[ctrlGetItem,LvStgMgr]
	protected override void destroyViewItem(string strItemName) {
		// Only Item1 to Item5 have scene objects that this method destroys. Other names only
		// trigger the unload of unused assets.
		switch( strItemName ) {
		case "Item1":
			Destroy(goItemOne);
			goItemOne = null;
			break;
		case "Item2":
			Destroy(goItemTwo);
			goItemTwo = null;
			break;
		case "Item3":
			Destroy(goItemThree);
			goItemThree = null;
			break;
		case "Item4":
			Destroy(goItemFour);
			goItemFour = null;
			break;
		case "Item5":
			Destroy(goItemFive);
			goItemFive = null;
			break;
		}
		Resources.UnloadUnusedAssets();
	}

	/* --------------- ZmItemMenu --------------- */
	//4
	protected override void destroyZmItem() {
		AudioManager.instance._Play("cancel");
		// The file menu's button colours and mask are restored only if the menu is still open
		// underneath the zoom view.
		if( bFileMenuActive ) {
			resetFileButtonColor();
			GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
		}
		MyMethod.setDestroyTag( "ItemZm" );
		GC_GameManager.goZmItemBg.SetActive(false);
		GC_GameManager.goBatuButton.SetActive(false);
		if( goZmItemPicDetail != null ) {
			goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
		}
		GameObject goFile = GameObject.Find("File(Clone)");
		// The grey screen is removed only when no file menu is open or the search frame is
		// showing. An open menu without the search frame keeps its grey layer.
		if( goFile == null || GC_GameManager.goSearchFrame.activeSelf ) {
			MyMethod.setDestroyTag( "GrayScreen" );
		}
		// The selected icon's collider, disabled while it was zoomed, is switched back on. The
		// icon is found by name, for example "Item16icon(Clone)".
		if( goItemBoxSelect != null ) {
			goItemBoxSelect.GetComponent<UISprite>().enabled = false;
			GameObject goTmp = GameObject.Find( strItemSelectNum + "icon(Clone)" );
			goTmp.GetComponent<BoxCollider>().enabled = true;
		}
		if( goCharaBoxSelect != null ) {
			goCharaBoxSelect.GetComponent<UISprite>().enabled = false;
			GameObject goTmp = GameObject.Find( strCharaSelectNum + "icon(Clone)" );
			goTmp.GetComponent<BoxCollider>().enabled = true;
		}
		// The click count, the selected item and the zoom flag are reset. strCharaSelectNum is
		// left as it is.
		iClickCount = 1;
		strItemSelectNum = null;
		bZmItemSelect = false;
		Resources.UnloadUnusedAssets();
		uilZmFileLabelDetail = null;
		GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = false;
		setThinkCheckPanel( iNowBg );
	}

	//4[SetData]
	protected override void setPlace() {
		// This overload handles iNowBg values 4, 5 and 10. For 10 it hides the classroom text and
		// board. Once place 1 has been seen, the text only has its sprite switched to
		// bg_kyousitu_05 and stays disabled here, whereas setPlace(int) also enables it.
		switch( iNowBg ) {
		case 4:		// 図書室
			goTosyosituPc = GameObject.Find( "Bg04(Clone)" );
			goTosyosituPc.transform.FindChild("bg_tosyositu_PC").gameObject.SetActive(false);
			break;

		case 5:		// 視聴覚室
			GameObject.Find("sityoukaku_saku").GetComponent<UISprite>().enabled = false;
			break;

		case 10:	// 教室
			GameObject.Find("kyousitu_moji").GetComponent<UISprite>().enabled = false;
			GameObject.Find( "kyousitu_keijiban" ).GetComponent<UISprite>().enabled = false;
			if( bFirstShowPlace1 ) {
				GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_05";		//「ないんな～」
			}
			break;
		}

		// A character left on screen brings the mask back to depth 64.
		if( goChara != null ) {
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
		}
	}

	//4[setColliderOption,LvStgMgr]crl～
	protected override void setBgColliderAction(string[] strArrArg) {
		// Each clicked background object's name selects a common-text row for ctrlCommon. Several
		// of the place-5 objects share row 335. Row 332 (sityoukaku_tobira) is picked up again in
		// setEndCommonOption and leads to scToSityoukakusitu. bg_sumaho is the object that
		// scEventStart1 reveals.
		AudioManager.instance._Play("button");
		GC_GameManager.goSerchMode.SetActive(false);
		setButtonColorGray();
		switch( strArrArg[ 0 ] ) {

		case "kyousitu_kokuban":
			ctrlCommon( 273 );
			break;

		case "kyousitu_kyoutaku":
			ctrlCommon( 277 );
			break;

		case "kyousitu_keijiban":
			ctrlCommon( 281 );
			break;

		case "kyousitu_tukue":
			ctrlCommon( 269 );
			break;

		case "kyousitu_map":
			ctrlCommon( 156 );
			break;

		case "rouka_Oku":
			ctrlCommon( 265 );
			break;

		case "rouka_Mado":
			ctrlCommon( 260 );
			break;

		case "taikukan_Iriguchi":
			ctrlCommon( 31 );
			break;

		case "tosyositu_hondana":
			ctrlCommon( 285 );
			break;

		case "tosyositu_PC":
			ctrlCommon( 293 );
			break;

		case "tosyositu_mado":
			ctrlCommon( 289 );
			break;

		case "tosyositu_kaunta":
			ctrlCommon( 301 );
			break;

		case "tosyositu_tana":
			ctrlCommon( 305 );
			break;

		case "tosyositu_tukue":
			ctrlCommon( 55 );
			break;

		case "sityoukaku_mado":
			ctrlCommon( 335 );
			break;

		case "sityoukaku_tobira":
			ctrlCommon( 332 );
			break;

		case "sityoukaku_tukue":
			ctrlCommon( 335 );
			break;

		case "sityoukaku_plate":
			ctrlCommon( 335 );
			break;

		case "sityoukaku_yuka":
			ctrlCommon( 335 );
			break;

		case "syoukouguti_keijiban":
			ctrlCommon( 128 );
			break;

		case "syoukouguti_getabako":
			ctrlCommon( 310 );
			break;

		case "bg_sumaho":
			ctrlCommon( 185 );
			break;

		case "bg_taikukan":
			ctrlCommon( 329 );
			break;

		case "nakaniwa_haisuikou":
			ctrlCommon( 326 );
			break;

		case "nakaniwa_kousya":
			ctrlCommon( 314 );
			break;

		case "nakaniwa_ueki":
			ctrlCommon( 318 );
			break;

		case "nakaniwa_bench":
			ctrlCommon( 322 );
			break;

		// bg_keiziban and keiziban_card only play the sound, hide search mode and grey the
		// buttons, and open no text.
		case "bg_keiziban":
			break;

		case "bg_syoukouguti_houki":
			ctrlCommon( 243 );
			break;

		case "keiziban_card":
			break;

		// "pera" opens no text. It hides its own sprite and collider under goBg, so it can be
		// clicked only once per background instance.
		case "pera":
			goBg.transform.FindChild("pera").gameObject.GetComponent<UISprite>().enabled = false;
			goBg.transform.FindChild("pera").gameObject.GetComponent<BoxCollider>().enabled = false;
			break;
		}
	}

	//4[next~]場所保存
	protected override void setPlace( int iNowBg ) {
		// The prefab path uses a two-digit place number, so place 4 loads "Bg_still/Bg04".
		string filePath = "Bg_still/Bg" + iNowBg.ToString( "00" );
		setBottomObj( filePath );
		if( goCharaComment == null ) {
			goCharaComment = GameObject.Find("Comment");
		}

		switch( iNowBg ) {
		case 1:
			GameObject.Find( "kyousitu_keijiban" ).GetComponent<UISprite>().enabled = false;
			GameObject.Find("kyousitu_moji").GetComponent<UISprite>().enabled = false;
			// Unlike setPlace(), this case enables the classroom text with bg_kyousitu_05 once
			// place 1 has been seen, and otherwise leaves it hidden.
			if( bFirstShowPlace1 ) {
				GameObject.Find("kyousitu_moji").GetComponent<UISprite>().enabled = true;
				GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_05";		//「ないんな～」
			}
			break;

		case 4:		// 図書室
			GameObject.Find("bg_tosyositu_PC").GetComponent<UISprite>().enabled = false;
			break;

		case 5:		// 視聴覚室
			GameObject.Find("sityoukaku_saku").GetComponent<UISprite>().enabled = false;
			break;
		}
	}

	//5[scFadeIn]背景暗転削除
	protected override IEnumerator scFadeIn( float fTime) {
		// Once fTime has passed, the fade-in object is destroyed and scFadeOut is chained by name
		// with 2 seconds. That coroutine then destroys the fade-out object in the same way.
		yield return new WaitForSeconds(fTime);
		Destroy(goSceneFadeIn);
		goSceneFadeIn = null;
		Resources.UnloadUnusedAssets();
		StartCoroutine("scFadeOut", 2.0f);
	}
	//5[scFadeOut]背景明転削除
	protected override IEnumerator scFadeOut(float fTime) {
		yield return new WaitForSeconds(fTime);
		Destroy(goSceneFadeOut);
		goSceneFadeOut = null;
		Resources.UnloadUnusedAssets();
	}

	//7[setChara~]
	protected override void setCharaAction(string[] talkNum) {
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;

		// The speech bubble is hidden and its blinking tween stopped as soon as any option is
		// chosen.
		if( goCharaComment != null ) {
			goCharaComment.GetComponent<UISprite>().enabled = false;
			goCharaComment.GetComponent<TweenAlpha>().enabled = false;
		}

		// talkNum[0] is the option number "1" to "4". This switch records the talked flag and the
		// load key for the character in strCharaNumTmp, even if the talk itself is not started
		// below.
		switch( talkNum[0].ToString() ) {
		case "1":
			setCharaTalkOne();
			break;
		case "2":
			setCharaTalkTwo();
			break;
		case "3":
			setCharaTalkThree();
			break;
		case "4":
			setCharaTalkFour();
			break;
		}

		GC_GameManager.goTalkMenu.SetActive( false );
		// The talk starts only when no item is selected and the file menu is closed. The CSV data
		// is loaded first, because setTalkNum* then passes row numbers to ctrlTalk.
		if( strItemSelectNum == null && !bFileMenuActive ) {
			setCsvData();
			setButtonColorGray();
			/* トークするキャラ名を取得 */
			strCharaName = goChara.name.Replace( "(Clone)", string.Empty );

			switch( talkNum[0] ) {
			case "1":
				setTalkNumOne();
				GC_GameManager.C_TalkObj.goParrent.SetActive(true);
				GC_GameManager.C_TalkObj.goTap.SetActive(true);
				break;
			case "2":
				setTalkNumTwo();
				GC_GameManager.C_TalkObj.goParrent.SetActive(true);
				GC_GameManager.C_TalkObj.goTap.SetActive(true);
				break;
			case "3":
				setTalkNumThree();
				GC_GameManager.C_TalkObj.goParrent.SetActive(true);
				GC_GameManager.C_TalkObj.goTap.SetActive(true);
				break;
			case "4":
				setTalkNumFour();
				GC_GameManager.C_TalkObj.goParrent.SetActive(true);
				GC_GameManager.C_TalkObj.goTap.SetActive(true);
				break;
			}
			//7[setChara~] タップ上にButtonを表示
			resetTalkButton();
		}
	}

	//9[setNextTalk]場所保存
	protected override void setNextTalkOption( int talkNum ) {
		// Reaching talk 123 turns both sepia masks on and restarts their fade. Talk 202 turns the
		// current fade-in into a one-second fade from opaque to clear, so goSceneFadeIn must exist
		// at that point; scKaisouNakaniwa leaves such an object in place before talk 200.
		if( talkNum == 123 ) {
			GC_GameManager.goSepiaMask.SetActive( true );
			GC_GameManager.goSepiaMask2.SetActive( true );
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
		} else if( talkNum == 202 ) {
			goSceneFadeIn.GetComponent<TweenAlpha>().duration = 1.0f;
			goSceneFadeIn.GetComponent<TweenAlpha>().from = 1.0f;
			goSceneFadeIn.GetComponent<TweenAlpha>().to = 0.0f;
			goSceneFadeIn.GetComponent<TweenAlpha>().enabled = true;
			goSceneFadeIn.GetComponent<TweenAlpha>().ResetToBeginning();
		}
		// Every next step of a talk raises an existing grey screen to depth 1201.
		if( goGrayScreen != null ) {
			goGrayScreen.GetComponent<UISprite>().depth = 1201;
		}
	}

	//10[setEnd~]アイテム取得
	protected override void setEndTalkOption( string[] strArrArg ) {
		// The order matters. Rewards and scene changes read the talk number, and
		// setEndTalkAfterChara reads strCharaNumTmp before setInitEndTalk clears it together with
		// bSearchMode. chkEventStart1 then sees any iNowBg change made for talk 2.
		setEndTalkGetItem( strArrArg );
		setEndTalkSpecialProcessing( strArrArg );
		setEndTalkAfterChara();
		setEndTalkButtonCtrl( strArrArg );
		setInitTalk();
		setInitEndTalk();
		chkEventStart1();
		chkEventStart2();
		chkThinkUpdate( iNowBg );
	}

	//11[ctrlCommon]ボタン明転
	protected override void setNextCommonOption( int talkNum ) {
		if( goGrayScreen != null ) {
			goGrayScreen.GetComponent<UISprite>().depth = 1201;
		}
	}

	//11[ctrlCommon]ボタン明転
	protected override void setEndCommonOption( int talkNum ) {
		// Common text 332 leads straight into the place-5 scene through scToSityoukakusitu with a
		// 2.9-second fade, and skips the cleanup below.
		if( talkNum == 332 ) {
			StartCoroutine( "scToSityoukakusitu", 2.9f );
		} else {
			// Otherwise the grey screen is raised, the search UI and think mark are refreshed,
			// event 1 is checked, the button colours are reset, and the character on screen is
			// destroyed.
			if( goGrayScreen != null ) {
				goGrayScreen.GetComponent<UISprite>().depth = 1201;
			}
			if( bSearchMode ) {
				GC_GameManager.goSerchMode.SetActive(true);
			}
			chkThinkUpdate( iNowBg );
			setThinkCheckPanel( iNowBg );
			chkEventStart1();
			setButtonColorDefult();
			setTwoButtonColorGray();
			if( goChara != null ) {
				Destroy( goChara );
				goChara = null;
			}
			bBornChara = false;
			if( bSearchMode ) {
				GC_GameManager.goSearchFrame.SetActive(true);
			}
		}
	}

	//13[CtrlThink]
	protected override void setEndThinkOption() {
		setThinkCheckPanel( iNowBg );
		bBornChara = false;
	}

	//50[OnClickFileReset]
	protected override void setSearchModeOpt() {
		setThinkCheckPanel( iNowBg );
		// Search mode moves the think status to Step3, and persists it as 3, once bItem12Use is
		// set and Chara9 is in the character list.
		if( bItem12Use && listChara.Contains("Chara9") ) {
			strThinkStatus = "Step3";
			PPManager.instance.setPPThinkStatus(3);
		}
	}

	/* --------------- SetTalkSave --------------- */
	//54[ctrlTalk]保存
	protected override void setTalkSave( string strSaveFlg, int iTalkNum ) {
		// Only flag "1" saves. Exactly the matching save point is written and every other one is
		// deleted, so saving at 84 writes Talk84 and removes the other eighteen. A number that is
		// not in iMaxSavePoint deletes all of them and writes nothing.
		switch( strSaveFlg ) {
		case "1":
			for( int i=0; i<iMaxSavePoint.Length; i++ ) {
				if( iMaxSavePoint[i] == iTalkNum ) {
					PPManager.instance.setPPTalk(iTalkNum);
				} else {
					PPManager.instance.setPPTalkDelete(iMaxSavePoint[i]);
				}
			}
			PPManager.instance.setPPBg (iNowBg);
			if( strThinkStatus != null ) {
				// The think status is stored as its number, so "Step3" is saved as 3.
				string strTmp = strThinkStatus.Replace("Step",string.Empty);
				PPManager.instance.setPPThinkStatus( int.Parse( strTmp ) );

			}
			float gaugeAmount = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite> ().fillAmount;
			// The hidden gauge is rounded to two decimals before it is stored, for example 0.8499
			// becomes 0.85.
			gaugeAmount = (float)System.Math.Round( gaugeAmount, 2 );
			PPManager.instance.setPPPower(gaugeAmount);
			break;
		}
	}

	/* ------------- SetTalkMenu (テラス移動開始) ---------------- */
	//55[OnClickTalkMenu]プレハブ格納
	protected override void setTalkMenuOpt( string charaNum ) {
		setButtonColorGray();
		// The Checked flags are cleared so setChkPanel can show the marks again. Switching to a
		// different character also hides all four marks left from the previous one.
		resetTalkChecked( charaNum );
		if( strCharaNumTmp != charaNum ) {
			resetTalkMenuOpt();
		}
		// strCharaNumTmp must be set before an option is picked, because setCharaTalkOne to
		// setCharaTalkFour switch on it.
		strCharaNumTmp = charaNum;
		setChkPanel( charaNum );
	}
	protected override void resetTalkMenuOpt() {
		if( uisTalkCheck1 != null ) {
			uisTalkCheck1.enabled = false;
		}
		if( uisTalkCheck2 != null ) {
			uisTalkCheck2.enabled = false;
		}
		if( uisTalkCheck3 != null ) {
			uisTalkCheck3.enabled = false;
		}
		if( uisTalkCheck4 != null ) {
			uisTalkCheck4.enabled = false;
		}
	}
	protected override void setTalkFukidasi( string charaNum ) {
		// A null name does nothing. A name with "(Clone)" is accepted, because the suffix is
		// stripped before the switch.
		if( charaNum == null ) {
			return;
		}

		if( goCharaComment == null ) {
			goCharaComment = GameObject.Find("Comment");
		}

		if( charaNum.Contains( "(Clone)" ) ) {
			charaNum = charaNum.Replace( "(Clone)", string.Empty );
		}

		// The bubble is put back to its default position each call. Chara9 alone moves it to x 216
		// while its talks remain.
		goCharaComment.transform.localPosition = new Vector3( 94, 256 );
	
		switch( charaNum ) {
		// The bubble shows while any of the counted talks is still unheard: talks 1 and 2 for
		// Chara4, Chara5 and Chara10, and talks 1 to 3 for Chara9 and Chara12. A name with no case
		// keeps its previous visibility.
		case "Chara4":
			if( bTalk1Chara4Talked && bTalk2Chara4Talked ) {
				goCharaComment.GetComponent<UISprite>().enabled = false;
				goCharaComment.GetComponent<TweenAlpha>().enabled = false;
			} else {
				goCharaComment.GetComponent<UISprite>().enabled = true;
				goCharaComment.GetComponent<TweenAlpha>().enabled = true;
			}
			break;

		case "Chara5":
			if( bTalk1Chara5Talked && bTalk2Chara5Talked ) {
				goCharaComment.GetComponent<UISprite>().enabled = false;
				goCharaComment.GetComponent<TweenAlpha>().enabled = false;
			} else {
				goCharaComment.GetComponent<UISprite>().enabled = true;
				goCharaComment.GetComponent<TweenAlpha>().enabled = true;
			}
			break;

		case "Chara6":
			// Chara6's bubble stays on until Item17 has been used, whatever talks have been heard.
			// After that it follows talks 1 to 3.
			if( !bItem17Use ) {
				goCharaComment.GetComponent<UISprite>().enabled = true;
				goCharaComment.GetComponent<TweenAlpha>().enabled = true;
				return;
			}
			if( bTalk1Chara6Talked && bTalk2Chara6Talked && bTalk3Chara6Talked ) {
				goCharaComment.GetComponent<UISprite>().enabled = false;
				goCharaComment.GetComponent<TweenAlpha>().enabled = false;
			} else {
				goCharaComment.GetComponent<UISprite>().enabled = true;
				goCharaComment.GetComponent<TweenAlpha>().enabled = true;
			}
			break;

		case "Chara9":
			if( bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk3Chara9Talked ) {
				goCharaComment.GetComponent<UISprite>().enabled = false;
				goCharaComment.GetComponent<TweenAlpha>().enabled = false;
			} else {
				goCharaComment.transform.localPosition = new Vector3( 216, 256 );
				goCharaComment.GetComponent<UISprite>().enabled = true;
				goCharaComment.GetComponent<TweenAlpha>().enabled = true;
			}
			break;

		case "Chara10":
			if( bTalk1Chara10Talked && bTalk2Chara10Talked ) {
				goCharaComment.GetComponent<UISprite>().enabled = false;
				goCharaComment.GetComponent<TweenAlpha>().enabled = false;
			} else {
				goCharaComment.GetComponent<UISprite>().enabled = true;
				goCharaComment.GetComponent<TweenAlpha>().enabled = true;
			}
			break;

		case "Chara12":
			if( bTalk1Chara12Talked && bTalk2Chara12Talked && bTalk3Chara12Talked ) {
				goCharaComment.GetComponent<UISprite>().enabled = false;
				goCharaComment.GetComponent<TweenAlpha>().enabled = false;
			} else {
				goCharaComment.GetComponent<UISprite>().enabled = true;
				goCharaComment.GetComponent<TweenAlpha>().enabled = true;
			}
			break;
		}
	}
	protected override void resetTalkChecked( string charaNum ) {
		// The keys here are bare numbers such as "9", the same form that setTalkMenuOpt receives.
		switch( charaNum ) {
		case "4":
			bTalk1Chara4Checked = false;
			bTalk2Chara4Checked = false;
			break;
		case "5":
			bTalk1Chara5Checked = false;
			bTalk2Chara5Checked = false;
			break;
		case "6":
			bTalk1Chara6Checked = false;
			bTalk2Chara6Checked = false;
			bTalk3Chara6Checked = false;
			break;
		case "9":
			bTalk1Chara9Checked = false;
			bTalk2Chara9Checked = false;
			bTalk3Chara9Checked = false;
			bTalk4Chara9Checked = false;
			break;
		case "10":
			bTalk1Chara10Checked = false;
			bTalk2Chara10Checked = false;
			bTalk3Chara10Checked = false;
			break;
		case "12":
			bTalk1Chara12Checked = false;
			bTalk2Chara12Checked = false;
			bTalk3Chara12Checked = false;
			break;
		}
	}

	//58[ZmItemMenu]アイテム名を格納
	protected override void setItemText( string itemName ) {
		// The label is enabled and cached only when the cache is empty, which is the case after
		// destroyZmItem has cleared it.
		if( uilZmFileLabelDetail == null ) {
			GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
			uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
		}
		// Setting a bItemDetailPic flag is a side effect of showing the text. An item's picture
		// button can only appear after its description has been shown once. Names with no case
		// leave the previous text in the label.
		switch( itemName ) {

		case "Item1":
			uilZmFileLabelDetail.text = "我上學時使用的書包，裡面裝著課本跟辭典。";
			break;
		case "Item2":
			uilZmFileLabelDetail.text = "這些是我的文具。有自動鉛筆、橡皮擦、圓規等。";
			break;
		case "Item3":// 本物之凶器
			uilZmFileLabelDetail.text = "這是犯案時使用的凶器，非常容易入手，上面未發現任何指紋。";
			break;
		case "Item4":// 凶器の写真
			uilZmFileLabelDetail.text = "這是東校舍視聽教室的現場照片。";
			bItemDetailPic4 = true;
			break;
		case "Item5":
			uilZmFileLabelDetail.text = "推定死亡時間為16點10分至18點20分。";
			break;
		case "Item6":
			uilZmFileLabelDetail.text = "這是東校舍視聽教室的備用鑰匙，上面的指紋應該是屬於雙胞胎的。";
			break;
		case "Item7":// 部活動出欠簿
			uilZmFileLabelDetail.text = "案發當日，我跟柴郡貓有在午休跟下課後簽到。";
			bItemDetailPic7 = true;
			break;
		case "Item8":// 鏡の横文字
			uilZmFileLabelDetail.text = "5只烏鴉代表「辛苦了」，這是惡作劇犯留下的東西。";
			break;
		case "Item9":// 借出記録
			uilZmFileLabelDetail.text = "這是電腦列印的圖書借閱記錄";
			bItemDetailPic9 = true;
			break;
		case "Item10":// 生徒手帳
			uilZmFileLabelDetail.text = "這是我的學生手冊。";
			bItemDetailPic10 = true;
			break;
		case "Item11":// 足跡
			uilZmFileLabelDetail.text = "積滿灰塵的地面，新留下的大腳印下，有很多略小的腳印。";
			bItemDetailPic11 = true;
			break;
		case "Item12":// ジャバウォック
			uilZmFileLabelDetail.text = "這是巨型烏鴉會的卡片。";
			bItemDetailPic12 = true;
			break;
		case "Item13":// 見取り図
			uilZmFileLabelDetail.text = "這應該是雙胞胎畫的學校示意圖，雖然潦草但一定沒有錯。";
			bItemDetailPic13 = true;
			break;
		case "Item14":// 血のついた手袋
			uilZmFileLabelDetail.text = "這是在中庭排水口發現的手套，上面沾有少量血跡…";
			break;
		case "Item15":// モップ
			uilZmFileLabelDetail.text = "這是在川堂發現的掃把，應該是誰忘記收起來了吧。";
			break;
		case "Item16":// 黒い携帯
			uilZmFileLabelDetail.text = "這是在中庭發現的手機，究竟是誰的呢？";
			break;
		case "Item17":// KEIZIBAN-list
			uilZmFileLabelDetail.text = "教室中張貼著本月並非壽星的同學名單。";
			bItemDetailPic17 = true;
			break;
		case "Item18":// diagram
			uilZmFileLabelDetail.text = "這是瘋帽子檢察官提供的。東校舍唯一的出入口資料。";
			bItemDetailPic18 = true;
			break;
		case "Item19":// 白兔の携帯
			uilZmFileLabelDetail.text = "從瘋帽子那裡拿到的白兔的手機。";
			bItemDetailPic19 = true;
			break;
		}
	}
	protected override void setCharaText( string charaName ) {
		if( uilZmFileLabelDetail == null ) {
			GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
			uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
		}

		// From challenge stage Stg5 onward, both character title labels are looked up again by
		// name each call.
		if( AppManager.instance.iChallengeStgNum >= (int)Stg_Num.Stg5 ) {
			goZmFileLabelTitle = GameObject.Find("ZmCharaLabelTitle");
			goZmFileLabelTitle2 = GameObject.Find("ZmCharaLabelTitle2");
		}

		switch( charaName ) {
		case "Chara1":
			uilZmFileLabelDetail.text = "雖然被當做殺人兇手，但已經證明了我的清白。但記憶還是沒有恢復。";
			break;
		case "Chara2":
			uilZmFileLabelDetail.text = "遺體在東校舍視聽教室被發現。";
			break;
		case "Chara3":
			uilZmFileLabelDetail.text = "這神出鬼沒的孩子，到底是什麼人呢…";
			break;
		case "Chara4":
			uilZmFileLabelDetail.text = "知道案發當時我的行動。好像不能說話，正在進行筆談。";
			break;
		case "Chara5":
			uilZmFileLabelDetail.text = "事件的第一發現人，被認為是霸凌白兔的人。";
			break;
		case "Chara6":
			uilZmFileLabelDetail.text = "精神審判的檢察官，巧言善辯，善於誘導他人。";
			break;
		case "Chara9":
			uilZmFileLabelDetail.text = "備份鑰匙的持有人，事件發生兩天前將備用鑰匙借給白兔。";
			break;
		case "Chara10":
			uilZmFileLabelDetail.text = "2年3班的班導師，略冷淡。";
			break;
		case "Chara11":
			uilZmFileLabelDetail.text = "掌管精神審判的國王，據說沒有人可以反抗他。";
			break;
		case "Chara12":
			uilZmFileLabelDetail.text = "案發當時在圖書館。個性老實。";
			break;
		case "Chara13":
			uilZmFileLabelDetail.text = "遺體在東校舍視聽教室被發現。";
			break;
		// Chara66 is the name returned by setForSangatuTaiou and shares its text with Chara3.
		// Chara13 shares its text with Chara2.
		case "Chara66":
			uilZmFileLabelDetail.text = "這神出鬼沒的孩子，到底是什麼人呢…";
			break;
		}
	}
	//58[setItemPic] 写真詳細表示ボタンを表示
	protected override void setPicDetail( string itemName ) {
		if( goZmItemPicDetail == null ) {
			goZmItemPicDetail = GameObject.Find("ZmPicDetailButton");
		}

		// The button appears only when the name matches and that item's flag is set, so
		// setItemText has to run for the same item first. Items without a full picture, such as
		// Item1, always hide it.
		if( 	 ( bItemDetailPic4 && itemName == "Item4" )
			  || ( bItemDetailPic7 && itemName == "Item7" )
			  || ( bItemDetailPic9 && itemName == "Item9" )
			  || ( bItemDetailPic10 && itemName == "Item10" )
			  || ( bItemDetailPic11 && itemName == "Item11" )
			  || ( bItemDetailPic12 && itemName == "Item12" )
			  || ( bItemDetailPic13 && itemName == "Item13" )
			  || ( bItemDetailPic17 && itemName == "Item17" )
			  || ( bItemDetailPic18 && itemName == "Item18" )
			  || ( bItemDetailPic19 && itemName == "Item19" )
		) {
			goZmItemPicDetail.GetComponent<UISprite>().enabled = true;
			goZmItemPicDetail.GetComponent<BoxCollider>().enabled = true;
		} else {
			goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
			goZmItemPicDetail.GetComponent<BoxCollider>().enabled = false;
		}
	}

	//59[setItemPic] 全面表示
	protected override void showPicDetail() {
		AudioManager.instance._Play("button");
		// The current depth is saved before it is raised to 6004, so resetPicDetail can put the
		// grey screen back exactly.
		iGrayScreenDepth = GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth;
		if( goGrayScreen == null ) {
			goGrayScreen = GameObject.Find("GrayScreen(Clone)");
		}
		goGrayScreen.GetComponent<UISprite>().depth = 6004;
		// The picture prefab is chosen by strItemSelectNum, the item currently zoomed, not by the
		// item passed to setPicDetail.
		switch( strItemSelectNum ) {
		case "Item4":
			setMiddleObj( "ZmItem4PicDetail", ref goZmItemTmp );
			break;

		case "Item7":
			setMiddleObj( "ZmItem7PicDetail", ref goZmItemTmp );
			break;

		case "Item9":
			setMiddleObj( "ZmItem9PicDetail", ref goZmItemTmp );
			break;

		case "Item10":
			setMiddleObj( "ZmItem10PicDetail", ref goZmItemTmp );
			break;

		case "Item11":
			setMiddleObj( "ZmItem11PicDetail", ref goZmItemTmp );
			break;

		case "Item12":
			setMiddleObj( "ZmItem12PicDetail", ref goZmItemTmp );
			break;

		case "Item13":
			setMiddleObj( "ZmItem13PicDetail", ref goZmItemTmp );
			break;

		case "Item17":
			setMiddleObj( "ZmItem17PicDetail", ref goZmItemTmp );
			break;

		case "Item18":
			setMiddleObj( "ZmItem18PicDetail", ref goZmItemTmp );
			break;

		case "Item19":
			setMiddleObj( "ZmItem19PicDetail", ref goZmItemTmp );
			break;
		}
	}
	//59[resetItemPic] 全面表示解除
	protected override void resetPicDetail() {
		AudioManager.instance._Play("cancel");
		Destroy( goZmItemTmp );
		goZmItemTmp = null;
		GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth = iGrayScreenDepth;
	}

	//63[setThink]
	protected override void setThinkComment() {
		AudioManager.instance._Play("button");
		bThinkCommentActive = true;
		GC_GameManager.goSerchMode.SetActive(false);
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
		setButtonColorGray();

		// The talk table is loaded only if no CSV has been loaded yet in this stage.
		if( taStgCsvFile == null ) {
			setCsvData();
		}
		GC_GameManager.C_TalkObj.goParrent.SetActive(true);
		GC_GameManager.C_TalkObj.goTap.SetActive(true);
		// Under Step1, each place maps to its own think row. The place is marked in memory and
		// persisted under its place name with 1, so setThinkCheckPanel shows the mark afterwards.
		// Place 6 sets only its first flag here.
		switch( strThinkStatus ) {
		case "Step1":
			if( iNowBg == 1 ) {
				ctrlThink( 277 );
				bThinkKyousituOne = true;
				PPManager.instance.setPPThinkCheck( "Kyousitu" , 1 );
			} else if( iNowBg == 2 ) {
				ctrlThink( 271 );
				bThinkRoukaOne = true;
				PPManager.instance.setPPThinkCheck( "Rouka" , 1 );
			} else if( iNowBg == 3 ) {
				ctrlThink( 265 );
				bThinkTaikukanOne = true;
				PPManager.instance.setPPThinkCheck( "Taikukan" , 1 );
			} else if( iNowBg == 7 ) {
				ctrlThink( 295 );
				bThinkNakaniwaOne = true;
				PPManager.instance.setPPThinkCheck( "Nakaniwa" , 1 );
			} else if( iNowBg == 5 ) {
				ctrlThink( 301 );
				bThinkSityoukakuOne = true;
				PPManager.instance.setPPThinkCheck( "Sityoukaku" , 1 );
			} else if( iNowBg == 6 ) {
				ctrlThink( 289 );
				bThinkSyoukougutiOne = true;
				PPManager.instance.setPPThinkCheck( "Syoukouguti" , 1 );
			} else if( iNowBg == 4 ) {
				ctrlThink( 282 );
				bThinkTosyosituOne = true;
				PPManager.instance.setPPThinkCheck( "Tosyositu" , 1 );
			}
			break;
		}
	}

	protected void setChkPanel( string charaNum ) {
		// The four check sprites are found once and cached. resetTalkMenuOpt later only disables
		// them.
		if( uisTalkCheck1 == null ) {
			uisTalkCheck1 = GameObject.Find("Check1").GetComponent<UISprite>();
		}
		if( uisTalkCheck2 == null ) {
			uisTalkCheck2 = GameObject.Find("Check2").GetComponent<UISprite>();
		}
		if( uisTalkCheck3 == null ) {
			uisTalkCheck3 = GameObject.Find("Check3").GetComponent<UISprite>();
		}
		if( uisTalkCheck4 == null ) {
			uisTalkCheck4 = GameObject.Find("Check4").GetComponent<UISprite>();
		}
		switch( charaNum ) {
		case "4":
			// A mark is shown for each heard talk at most once per menu opening, because its
			// Checked flag is set and only resetTalkChecked clears it.
			if( bTalk1Chara4Talked && !bTalk1Chara4Checked ) {
				uisTalkCheck1.enabled = true;
				bTalk1Chara4Checked = true;
			}
			if( bTalk2Chara4Talked && !bTalk2Chara4Checked ) {
				uisTalkCheck2.enabled = true;
				bTalk2Chara4Checked = true;
			}
			break;

		case "5":
			if( bTalk1Chara5Talked && !bTalk1Chara5Checked ) {
				uisTalkCheck1.enabled = true;
				bTalk1Chara5Checked = true;
			}
			if( bTalk2Chara5Talked && !bTalk2Chara5Checked ) {
				uisTalkCheck2.enabled = true;
				bTalk2Chara5Checked = true;
			}
			break;

		case "6":
			if( bTalk1Chara6Talked && !bTalk1Chara6Checked ) {
				uisTalkCheck1.enabled = true;
				bTalk1Chara6Checked = true;
			}
			if( bTalk2Chara6Talked && !bTalk2Chara6Checked ) {
				uisTalkCheck2.enabled = true;
				bTalk2Chara6Checked = true;
			}
			if( bTalk3Chara6Talked && !bTalk3Chara6Checked ) {
				// Chara6's third mark also needs Item17 to have been used. Without it the method
				// returns at once, leaving the other marks as they are.
				if( !bItem17Use ) {
					return;
				}
				uisTalkCheck3.enabled = true;
				bTalk3Chara6Checked = true;
			}
			break;

		case "9":
			if( bTalk1Chara9Talked && !bTalk1Chara9Checked ) {
				uisTalkCheck1.enabled = true;
				bTalk1Chara9Checked = true;
			}
			if( bTalk2Chara9Talked && !bTalk2Chara9Checked ) {
				uisTalkCheck2.enabled = true;
				bTalk2Chara9Checked = true;
			}
			if( bTalk3Chara9Talked && !bTalk3Chara9Checked ) {
				uisTalkCheck3.enabled = true;
				bTalk3Chara9Checked = true;
			}
			// Chara9's fourth mark also needs Item19 to have been used.
			if( bTalk4Chara9Talked && !bTalk4Chara9Checked && bItem19Use ) {
				uisTalkCheck4.enabled = true;
				bTalk4Chara9Checked = true;
			}
			break;

		case "10":
			if( bTalk1Chara10Talked && !bTalk1Chara10Checked ) {
				uisTalkCheck1.enabled = true;
				bTalk1Chara10Checked = true;
			}
			if( bTalk2Chara10Talked && !bTalk2Chara10Checked ) {
				uisTalkCheck2.enabled = true;
				bTalk2Chara10Checked = true;
			}
			if( bTalk3Chara10Talked && !bTalk3Chara10Checked ) {
				uisTalkCheck3.enabled = true;
				bTalk3Chara10Checked = true;
			}
			break;

		case "12":
			if( bTalk1Chara12Talked && !bTalk1Chara12Checked ) {
				uisTalkCheck1.GetComponent<UISprite>().enabled = true;
				bTalk1Chara12Checked = true;
			}
			if( bTalk2Chara12Talked && !bTalk2Chara12Checked ) {
				uisTalkCheck2.enabled = true;
				bTalk2Chara12Checked = true;
			}
			if( bTalk3Chara12Talked && !bTalk3Chara12Checked ) {
				uisTalkCheck3.enabled = true;
				bTalk3Chara12Checked = true;
			}
			break;
		}
	}

	protected void setCharaTalkOne() {
		// Marks talk 1 of the chosen character as heard and sets the load key to the same string
		// that StartStg reads back with getPPTalkedFlg.
		switch( strCharaNumTmp ) {
		case "4":
			bTalk1Chara4Talked = true;
			strLoadTalkFlg = "Talk1Chara4";
			break;

		case "5":
			bTalk1Chara5Talked = true;
			strLoadTalkFlg = "Talk1Chara5";
			break;

		case "6":
			bTalk1Chara6Talked = true;
			strLoadTalkFlg = "Talk1Chara6";
			break;

		case "9":
			bTalk1Chara9Talked = true;
			strLoadTalkFlg = "Talk1Chara9";
			break;

		case "10":
			bTalk1Chara10Talked = true;
			strLoadTalkFlg = "Talk1Chara10";
			break;

		case "12":
			bTalk1Chara12Talked = true;
			strLoadTalkFlg = "Talk1Chara12";
			break;
		}
	}

	protected void setCharaTalkTwo() {
		// Same mapping as setCharaTalkOne for the second option.
		switch( strCharaNumTmp ) {
		case "4":
			bTalk2Chara4Talked = true;
			strLoadTalkFlg = "Talk2Chara4";
			break;

		case "5":
			bTalk2Chara5Talked = true;
			strLoadTalkFlg = "Talk2Chara5";
			break;

		case "6":
			bTalk2Chara6Talked = true;
			strLoadTalkFlg = "Talk2Chara6";
			break;

		case "9":
			bTalk2Chara9Talked = true;
			strLoadTalkFlg = "Talk2Chara9";
			break;

		case "10":
			bTalk2Chara10Talked = true;
			strLoadTalkFlg = "Talk2Chara10";
			break;

		case "12":
			bTalk2Chara12Talked = true;
			strLoadTalkFlg = "Talk2Chara12";
			break;
		}
	}

	protected void setCharaTalkThree() {
		// For character "5" only the load key is set. Its talk-3 flag is never marked here, and
		// setTalkNumThree has no case for Chara5.
		switch( strCharaNumTmp ) {
		case "5":
			strLoadTalkFlg = "Talk3Chara5";
			break;

		case "6":
			bTalk3Chara6Talked = true;
			strLoadTalkFlg = "Talk3Chara6";
			// Starting Chara6's third talk sets bTalkingTalk3Chara6, which lasts until
			// setInitEndTalk.
			bTalkingTalk3Chara6 = true;
			break;

		case "9":
			bTalk3Chara9Talked = true;
			strLoadTalkFlg = "Talk3Chara9";
			break;

		case "10":
			bTalk3Chara10Talked = true;
			strLoadTalkFlg = "Talk3Chara10";
			break;

		case "12":
			bTalk3Chara12Talked = true;
			strLoadTalkFlg = "Talk3Chara12";
			break;
		}
	}

	protected void setCharaTalkFour() {
		// Only character "9" records a talked flag for option 4. The others only get a load key.
		switch( strCharaNumTmp ) {
		case "5":
			strLoadTalkFlg = "Talk4Chara5";
			break;

		case "6":
			strLoadTalkFlg = "Talk4Chara6";
			break;

		case "9":
			bTalk4Chara9Talked = true;
			strLoadTalkFlg = "Talk4Chara9";
			break;

		case "10":
			strLoadTalkFlg = "Talk4Chara10";
			break;

		case "12":
			strLoadTalkFlg = "Talk4Chara12";
			break;
		}
	}

	protected void setTalkNumOne() {
		// The first talk row for each character comes from goChara's name without "(Clone)". A
		// character with no case starts nothing.
		string charaName = goChara.name.Replace("(Clone)",string.Empty);
		switch( charaName ) {
		case "Chara4":
			ctrlTalk( 61, true, true );
			break;

		case "Chara5":
			ctrlTalk( 169, true, true );
			break;

		case "Chara6":
			ctrlTalk( 342, true, true );
			break;

		case "Chara9":
			ctrlTalk( 515, true, true );
			break;

		case "Chara10":
			ctrlTalk( 722, true, true );
			break;

		case "Chara12":
			ctrlTalk( 233, true, true );
			break;
		}
	}

	protected void setTalkNumTwo() {
		// Same lookup as setTalkNumOne for the second option.
		string charaName = goChara.name.Replace("(Clone)",string.Empty);
		switch( charaName ) {
		case "Chara4":
			ctrlTalk( 71, true, true );
			break;

		case "Chara5":
			ctrlTalk( 182, true, true );
			break;

		case "Chara6":
			ctrlTalk( 366, true, true );
			break;

		case "Chara9":
			ctrlTalk( 536, true, true );
			break;

		case "Chara10":
			ctrlTalk( 750, true, true );
			break;

		case "Chara12":
			ctrlTalk( 257, true, true );
			break;
		}
	}

	protected void setTalkNumThree() {
		// Only Chara6, Chara9, Chara10 and Chara12 have a third talk here.
		string charaName = goChara.name.Replace("(Clone)",string.Empty);
		switch( charaName ) {
		case "Chara6":
			ctrlTalk( 400, true, true );
			break;

		case "Chara9":
			ctrlTalk( 582, true, true );
			break;

		case "Chara10":
			ctrlTalk( 172, true, true );
			break;

		case "Chara12":
			ctrlTalk( 280, true, true );
			break;
		}
	}

	protected void setTalkNumFour() {
		// Several cases pass false as ctrlTalk's second argument, unlike options 1 to 3.
		string charaName = goChara.name.Replace("(Clone)",string.Empty);
		switch( charaName ) {
		case "Chara1":
			ctrlTalk( 1, false, true );
			break;

		case "Chara3":
			ctrlTalk( 23, false, true );
			break;

		case "Chara6":
			ctrlTalk( 2, false, true );
			break;

		case "Chara9":
			// After Item19 has been used, option 4 for Chara9 opens row 667, the same row that
			// handing over Item19 opens. Before that it opens 644.
			if( bItem19Use ) {
				ctrlTalk( 667, true, true );
			} else {
				ctrlTalk( 644, true, true );
			}
			break;

		case "Chara10":
			ctrlTalk( 33, false, true );
			break;

		case "Chara11":
			ctrlTalk( 27, false, true );
			break;

		case "Chara14":
			ctrlTalk( 27, false, true );
			break;
		}
	}

	protected void chkThinkUpdate( int iNowBgNum ) {
	}

	/* ==================================== */
	/*  考えるCheckパネル                    */
	/* ==================================== */
	protected void setThinkCheckPanel() {	// なぞとき終了後、そもそもこのゲームをやってないと触れることがないのでfalseのみ。
		// This overload only hides the mark, and only in search mode.
		if( !bSearchMode ) {
			return;
		}

		if( goThinkCheck == null ) {
			goThinkCheck = GameObject.Find("ThinkCheck");
		}
		goThinkCheck.GetComponent<UISprite>().enabled = false;
	}
	/// <summary>
	/// Outside search mode the mark is left untouched. In search mode, places 1 to 7 show it once
	/// that place's think text has been read. Place 6 counts either of its two flags, and other
	/// places, such as 10, leave the mark unchanged.
	/// </summary>
	protected void setThinkCheckPanel( int iNowBgNum ) {
		if( !bSearchMode ) {
			return;
		}

		if( goThinkCheck == null ) {
			goThinkCheck = GameObject.Find("ThinkCheck");
		}

		switch( iNowBgNum ) {
		case 1:
			if( bThinkKyousituOne ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else {
				goThinkCheck.GetComponent<UISprite>().enabled = false;
			}
			break;

		case 2:
			if( bThinkRoukaOne ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else {
				goThinkCheck.GetComponent<UISprite>().enabled = false;
			}
			break;

		case 3:
			if( bThinkTaikukanOne ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else {
				goThinkCheck.GetComponent<UISprite>().enabled = false;
			}
			break;

		case 4:
			if( bThinkTosyosituOne ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else {
				goThinkCheck.GetComponent<UISprite>().enabled = false;
			}
			break;

		case 5:
			if( bThinkSityoukakuOne ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else {
				goThinkCheck.GetComponent<UISprite>().enabled = false;
			}
			break;

		case 6:
			if( bThinkSyoukougutiTwo ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else if( bThinkSyoukougutiOne ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else {
				goThinkCheck.GetComponent<UISprite>().enabled = false;
			}
			break;

		case 7:
			if( bThinkNakaniwaOne ) {
				goThinkCheck.GetComponent<UISprite>().enabled = true;
			} else {
				goThinkCheck.GetComponent<UISprite>().enabled = false;
			}
			break;
		}
	}


	/* ********************************************* */
	/*               I-a - トークやコースごとの処理               */
	/* ********************************************* */
	/* --------------- スタート時 --------------- */
	protected override IEnumerator scPlace1Talk(float fTime) {
		// The place-1 entry talk greys the buttons, waits 2 seconds whatever fTime is, and starts
		// row 773. The other scPlace*Talk coroutines follow the same pattern with their own rows.
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		ctrlTalk( 773, true, true );
	}
	protected override IEnumerator scPlace2Talk(float fTime) {
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		ctrlTalk( 225, true, true );
	}
	protected override IEnumerator scPlace2TalkSecond(float fTime) {
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		ctrlTalk( 191, true, true );
	}
	protected override IEnumerator scPlace3Talk(float fTime) {
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		ctrlTalk( 707, true, true );
	}
	protected override IEnumerator scPlace4Talk(float fTime) {
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		ctrlTalk( 503, true, true );
	}
	protected override IEnumerator scPlace5Talk(float fTime) {
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		// Place 5's first-visit talk is 236, as in scMoveStg.
		ctrlTalk( 236, true, true );
		// Only this entry coroutine records the first visit itself, in memory and persisted. That
		// stops setPlace5Event and scMoveStg from running the place-5 opening again.
		bFirstShowPlace5 = true;
		PPManager.instance.setPPFirstPlace(5);
	}
	protected override IEnumerator scPlace6Talk(float fTime) {
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		ctrlTalk( 494, true, true );
	}
	protected override IEnumerator scPlace7Talk(float fTime) {
		setButtonColorGray();
		yield return new WaitForSeconds(2);
		ctrlTalk( 156, true, true );
	}
	protected override IEnumerator scMoveStg(float fTime) {
		// The screen fades to black, and only after fTime is the overlay removed and the new
		// background placed, so the swap is hidden.
		setFadeIn();
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		if( goBgTaikukan != null ) {
			Destroy(goBgTaikukan);
			goBgTaikukan = null;
		}
		setObjBg(iNowBg);
		MyMethod.setDestroyTag("NowPlacePanel");
		setFadeOut();
		startFadeOut();

		// A dead player is sent to the game-over text instead of any first-visit talk, unless that
		// text or an ad video has already started.
		if( bDead && !bGameOverTextStart && !bAdUnityVideo ) {
			setGameOver("2");
			yield break;
		}

		/* Talk */
		if( !bFirstShowPlace1 && iNowBg == 1 ) {
			GameObject.Find("kyousitu_moji").GetComponent<UISprite>().enabled = true;
			GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_05";		//「ないんな～」
			GameObject.Find("kyousitu_keijiban").GetComponent<UISprite>().enabled = false;
			yield return new WaitForSeconds(fTime);
			setButtonColorGray();
			ctrlTalk( 120, true, true );
			bFirstShowPlace1 = true;
			PPManager.instance.setPPFirstPlace(1);

		} else if( !bFirstShowPlace4 && iNowBg == 4 ) {
			yield return new WaitForSeconds(fTime);
			GC_GameManager.goSepiaMask.SetActive( true );
			GC_GameManager.goSepiaMask2.SetActive( true );
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
			setButtonColorGray();
			ctrlTalk( 135, true, true );
			bFirstShowPlace4 = true;
			PPManager.instance.setPPFirstPlace(4);

		} else if( !bFirstShowPlace6 && iNowBg == 6 ) {
			yield return new WaitForSeconds(fTime);
			GC_GameManager.goSepiaMask.SetActive( true );
			GC_GameManager.goSepiaMask2.SetActive( true );
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
			setButtonColorGray();
			ctrlTalk( 155, true, true );
			bFirstShowPlace6 = true;
			PPManager.instance.setPPFirstPlace(6);

		} else if( !bFirstShowPlace7 && iNowBg == 7 ) {
			yield return new WaitForSeconds(fTime);
			GC_GameManager.goSepiaMask.SetActive( true );
			GC_GameManager.goSepiaMask2.SetActive( true );
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
			setButtonColorGray();
			ctrlTalk( 176, true, true );
			bFirstShowPlace7 = true;
			PPManager.instance.setPPFirstPlace(7);

		} else if( !bFirstShowPlace3 && iNowBg == 3 ) {
			yield return new WaitForSeconds(fTime);
			setButtonColorGray();
			ctrlTalk( 211, true, true );
			bFirstShowPlace3 = true;
			PPManager.instance.setPPFirstPlace(3);

		} else if( !bFirstShowPlace5 && iNowBg == 5 ) {
			GameObject.Find("sityoukaku_saku").GetComponent<UISprite>().enabled = false;
			yield return new WaitForSeconds(fTime);
			GC_GameManager.goSepiaMask.SetActive( true );
			GC_GameManager.goSepiaMask2.SetActive( true );
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
			GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
			setButtonColorGray();
			ctrlTalk( 236, true, true );
			bFirstShowPlace5 = true;
			PPManager.instance.setPPFirstPlace(5);
		} else {
			setButtonColorDefult();
			GC_GameManager.goAdPanel.GetComponent<TweenAlpha>().ResetToBeginning();
			GC_GameManager.goAdPanel.GetComponent<BoxCollider>().enabled = true;
			GC_GameManager.goAdPanel.SetActive(true);
		}
	}

	protected override void loadTalk() {
		// The last non-zero stored save point wins. Because setTalkSave keeps only one key, at
		// most one is normally stored. With none stored, the row checked is 0.
		for( int i = 0; i < iMaxSavePoint.Length; i++ ) {
			int iLoadTalk = PPManager.instance.getPPTalk("Talk" + iMaxSavePoint[i]);
			if( iLoadTalk != 0 ) {
				iTalkSaveLastNum = iLoadTalk;
			}
		}

		// A row whose flag column is empty, null or "StgEnd" is not replayed. Any other row
		// restarts the talk at that row, greys the buttons and turns the mask's collider on.
		if (strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == string.Empty || strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == null || strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == "StgEnd") {
			return;
		} else {
			ctrlTalk( iTalkSaveLastNum, true, true );
			setButtonColorGray();
			GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
		}
	}
	protected override void setGameOver(string strGameOverNum) {
		// bGameOverTextStart is set first, so scMoveStg does not start the game-over text a second
		// time. Only "2" opens a talk, row 344.
		bGameOverTextStart = true;
		if( strGameOverNum == "2" ) {
			setButtonColorGray();
			ctrlTalk( 344, true, true );
		}
	}

	protected override void resetTalkSave() {
		// The keys removed are "Talk" plus the save point, for example "Talk84", matching what
		// getPPTalk reads. Only keys with a non-zero value are deleted.
		for( int i = 0; i < iMaxSavePoint.Length; i++ ) {
			int iLoadTalk = PPManager.instance.getPPTalk("Talk" + iMaxSavePoint[i]);
			if( iLoadTalk != 0 ) {
				PlayerPrefs.DeleteKey ("Talk" + iMaxSavePoint[i].ToString());
			}
		}
	}
	protected override void resetTalkButton() {
		goTalkButton1.SetActive(true);
		goTalkButton2.SetActive(true);
		goTalkButton3.SetActive(true);
		goTalkButton4.SetActive(true);
	}

	/* アイテムコンプ時,場所移動時のイベント */
	protected override void chkEventStart1() {
		// Event 1 fires once per save: after both Chara5 talks have been heard and the player is
		// at place 7. It is persisted before the coroutine runs, and setEndCommonOption also
		// checks it.
		if( bTalk1Chara5Talked && bTalk2Chara5Talked && !bStartEvent1 && iNowBg == 7 ) {
			StartCoroutine( "scEventStart1", 3f );
			bStartEvent1 = true;
			PPManager.instance.setPPEventStatus( 1 );
			return;
		}
	}

	/* モブップ起動 */
	protected override IEnumerator scEventStart1(float fTime) {
		// With a character present, the mask goes to depth 74 during the event. The buttons are
		// reset and then greyed, so none can be pressed during the wait.
		if( goChara != null ) {
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 74;
		}
		if( goBg07 == null ) {
			goBg07 = GameObject.Find("Bg07(Clone)");
		}
		setButtonColorDefult();
		setButtonColorGray();
		yield return new WaitForSeconds(fTime);
		// The phone object is revealed only after the wait. Clicking it opens common text 185
		// through setBgColliderAction.
		goBg07.transform.FindChild("bg_sumaho").gameObject.SetActive(true);
		ctrlTalk( 213, true, true );
	}
	/// <summary>
	/// Same pattern as scEventStart1, ending in talk 811 after fTime.
	/// </summary>
	protected override IEnumerator scEventStart2(float fTime) {
		if( goChara != null ) {
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 74;
		}
		setButtonColorDefult();
		setButtonColorGray();
		yield return new WaitForSeconds(fTime);
		ctrlTalk( 811, true, true );
	}

	protected override void setEndTalkGetItem(string[] strArrArg) {
		// strArrArg[0] is the number of the talk that just ended. Ending 268 grants Item10 once
		// per session. int.Parse throws on a non-numeric value.
		if( int.Parse(strArrArg[0]) == 268 && !bItem10Get ) {	// マジメ君と話してたらitem取得
			ctrlGetItem("Item10");
			bItem10Get = true;
		}
		// Ending 471 calls ctrlGetItem every time. Repeats are stopped only by its listItem check,
		// after the zoom has opened.
		if( int.Parse(strArrArg[0]) == 471 ) {	// 久太郎になって医師を呼んだらitem取得
			ctrlGetItem("Item18");
		}

		if( goGrayScreen != null ) {
			goGrayScreen.GetComponent<UISprite>().depth = 1201;
		}
	}
	protected override void setEndTalkSpecialProcessing(string[] strArrArg) {
		// Ending talk 2 sets the place to 1 and starts the classroom black screen's fade.
		// scBlackScreenAfter then opens talk 3 after one second.
		if( strArrArg[0] == "2" ) {	// モブップ起動時に暗転させる
			iNowBg = 1;
			goBlackScreenKyousitu.GetComponent<TweenAlpha>().enabled = true;
			StartCoroutine( "scBlackScreenAfter", 1.0f );
		} else if( strArrArg[0] == "85" ) {	// 案内所へ移動(02へ戻る～)
			StartCoroutine( "scKaisouRouka", 2.9f );
		} else if( strArrArg[0] == "148" || strArrArg[0] == "264" ) {	// 案内所から戻る～
			StartCoroutine( "scKaisouReturn", 2.9f );
		} else if( strArrArg[0] == "127" ) {	// 教室(セピア)を戻る～
			StartCoroutine( "scKaisouKyousituReturn", 1.9f );
		} else if( strArrArg[0] == "168" ) {	// 生活習慣室(セピア)を戻る～
			StartCoroutine( "scKaisouSyoukougutiReturn", 2.9f );
		} else if( strArrArg[0] == "199" ) {	// 中庭
			StartCoroutine( "scKaisouNakaniwa", 2.9f );
		} else if( strArrArg[0] == "203" ) {	// 中庭から戻る～
			StartCoroutine( "scKaisouNakaniwaReturn", 2.9f );
		} else if( strArrArg[0] == "211" ) {	// 体育館
			StartCoroutine( "scKaisouTaikukan", 2.9f );
		} else if( strArrArg[0] == "335" ) {	// 視聴覚室オープニングテキスト
			StartCoroutine( "scOpTaistText", 2.9f );
		} else if( strArrArg[0] == "230" ) {	// 体育館(セピア)を戻る～
			StartCoroutine( "scKaisouTaikukanReturn", 2.9f );
		}
	}
	protected override void setEndTalkAfterChara() {
		// If no character was picked for this talk, the file number is used instead, so the
		// per-character logic that follows still has a value. The mask always goes back to depth
		// 64.
		if( strCharaNumTmp == null && strFileNum != null ) {
			strCharaNumTmp = strFileNum;
		}
		GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
	}
	protected override void setEndTalkButtonCtrl(string[] strArrArg) {
		// For endings that start a scene change, the buttons are reset to default and then greyed
		// at once. Every other ending leaves them at default.
		if( strArrArg[0] == "2" || strArrArg[0] == "85" || strArrArg[0] == "127" || strArrArg[0] == "168" || strArrArg[0] == "199" || strArrArg[0] == "203" || strArrArg[0] == "211" || strArrArg[0] == "230" ) {
			setButtonColorDefult();
			setButtonColorGray();
		} else {
			setButtonColorDefult();
		}
	}
	protected override void setInitEndTalk() {
		// Clears the character and search-mode state of the finished talk. This is why
		// setEndTalkOption calls it after the steps that read them.
		strCharaNameTmp = string.Empty;
		strCharaNumTmp = null;
		bSearchMode = false;
		strCharaName = null;
		bTalkingTalk3Chara6 = false;
	}
		
	protected IEnumerator scKaisouRouka( float fTime ) {
		// Like a normal move, this costs 0.05 of the visible gauge. Both fades last 3 seconds. The
		// place switches to 2 while the screen is dark, and talk 95 starts 2 seconds after the
		// fade-out begins.
		GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.05f;
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		iNowBg = 2;
		setObjBg( 2 );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();
		yield return new WaitForSeconds(2);
		ctrlTalk( 95, true, true );
	}
	protected IEnumerator scKaisouSyoukougutiReturn( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		// The sepia masks are switched off while the screen is dark, and talk 169 follows the fade
		// back in.
		GC_GameManager.goSepiaMask.SetActive( false );
		GC_GameManager.goSepiaMask2.SetActive( false );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();
		yield return new WaitForSeconds(2);
		ctrlTalk( 169, true, true );
	}
	protected IEnumerator scKaisouNakaniwa( float fTime ) {
		// Any existing fade-in object is replaced by the "BlackFadeInNoDes" prefab and stays
		// stored in goSceneFadeIn. fTime is not used; talk 200 starts after 2 seconds.
		setButtonColorGray();
		Destroy(goSceneFadeIn);
		goSceneFadeIn = null;
		setBottomObj( "Common/BlackFadeInNoDes", ref goSceneFadeIn );
		yield return new WaitForSeconds(2);
		ctrlTalk( 200, true, true );
	}
	protected IEnumerator scKaisouNakaniwaReturn( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		// The character is destroyed and assets are unloaded while the screen is dark, before the
		// sepia is removed and talk 204 begins.
		Destroy(goChara);
		goChara = null;
		Resources.UnloadUnusedAssets();
		GC_GameManager.goSepiaMask.SetActive( false );
		GC_GameManager.goSepiaMask2.SetActive( false );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();
		yield return new WaitForSeconds(2);
		ctrlTalk( 204, true, true );
	}
	protected IEnumerator scKaisouKyousituReturn( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		// This return uses 2-second fades instead of 3 and ends in talk 128.
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 2.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		Resources.UnloadUnusedAssets();
		GC_GameManager.goSepiaMask.SetActive( false );
		GC_GameManager.goSepiaMask2.SetActive( false );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 2.0f;
		startFadeOut();
		yield return new WaitForSeconds(2);
		ctrlTalk( 128, true, true );
	}
	protected IEnumerator scKaisouTosyosituReturn( float fTime ) {
		// Fades out of the sepia view and back without greying the buttons or starting a talk.
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		GC_GameManager.goSepiaMask.SetActive( false );
		GC_GameManager.goSepiaMask2.SetActive( false );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();
	}
	protected IEnumerator scKaisouReturn( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		// The character is destroyed at the start of the fade, not after the wait. The coroutine
		// ends without a talk.
		if( goChara != null ) {
			Destroy( goChara );
			goChara = null;
		}
		yield return new WaitForSeconds(fTime);
		GC_GameManager.goSepiaMask.SetActive( false );
		GC_GameManager.goSepiaMask2.SetActive( false );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();
	}
	protected IEnumerator scKaisouTaikukan( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);

		// The place-3 still is laid over the scene while the screen is dark and stays until the
		// next scMoveStg destroys it. The sepia masks come on just before talk 212.
		setMiddleObj( "Bg_still/bg_taikukan", ref goBgTaikukan );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();

		yield return new WaitForSeconds(2);
		GC_GameManager.goSepiaMask.SetActive( true );
		GC_GameManager.goSepiaMask2.SetActive( true );
		GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
		GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
		ctrlTalk( 212, true, true );
	}
	protected IEnumerator scKaisouTaikukanReturn( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		// The sepia masks are removed, but the place-3 still placed by scKaisouTaikukan stays
		// until scMoveStg. Talk 231 follows.
		GC_GameManager.goSepiaMask.SetActive( false );
		GC_GameManager.goSepiaMask2.SetActive( false );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();
		yield return new WaitForSeconds(2);
		ctrlTalk( 231, true, true );
	}
	protected IEnumerator scOpTaistText( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);

		// Switches the talk UI to full-screen text. The label is emptied, a black screen goes to
		// depth 10000, the window, name plate and tap button are hidden, and the centred label and
		// the tap button sit just above it at 10001.
		GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().text = string.Empty;
		setBottomObj( "Common/BlackScreen", ref goBlackScreen );
		goBlackScreen.GetComponent<UISprite>().depth = 10000;
		GC_GameManager.C_TalkObj.goParrent.SetActive(true);
		GC_GameManager.C_TalkObj.goWindow.SetActive(false);
		GC_GameManager.C_TalkObj.goTalkCharaText.SetActive(false);
		GC_GameManager.C_TalkObj.goTap.SetActive(false);
		// TalkTitleBack is found by name and deactivated here.
		GameObject.Find( "TalkTitleBack" ).SetActive(false);
		GC_GameManager.C_TalkObj.goFullLabel.transform.localPosition = new Vector3( -264, 20, 0 );
		GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().depth = 10001;
		GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
		GC_GameManager.C_TalkObj.goTap.GetComponent<UISprite>().depth = 10001;
		yield return new WaitForSeconds(2);
		// The text is driven by ctrlTalkOpTeist instead of ctrlTalk. The tap button is shown again
		// only after the first row has been bound.
		ctrlTalkOpTeist( 344 );
		GC_GameManager.C_TalkObj.goTap.SetActive(true);
	}
	protected IEnumerator scToSityoukakusitu( float fTime ) {
		setButtonColorGray();
		setFadeIn();
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeIn();
		yield return new WaitForSeconds(fTime);
		// The search UI is hidden before the place-5 still is laid over the scene, and talk 272
		// starts 2 seconds after the fade-out begins.
		GC_GameManager.goSerchMode.SetActive(false);
		GC_GameManager.goSearchFrame.SetActive(false);

		setMiddleObj( "Bg_still/bg_sityoukaku", ref goBgSityoukaku );
		setFadeOut();
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
		startFadeOut();
		yield return new WaitForSeconds(2);
		ctrlTalk( 272, true, true );
	}

	/* なぞとき適当時、視聴覚室に戻る */
	protected IEnumerator scTeijiSityoukaku( float fTime ) {
		// This coroutine and the two after it only wait fTime and open one fixed talk row.
		yield return new WaitForSeconds(fTime);
		ctrlTalk( 623, true, true );
	}

	/* なぞとき適当時、保健室からカードを取る */
	protected IEnumerator scTeijiCard( float fTime ) {
		yield return new WaitForSeconds(fTime);
		ctrlTalk( 602, true, true );
	}

	/* 久遠待夜が気絶してから言うこと */
	protected IEnumerator scStg5LastTalk( float fTime ) {
		yield return new WaitForSeconds(fTime);
		ctrlTalk( 632, true, true );
	}

	protected IEnumerator scBlackScreenAfter( float fTime ) {
		yield return new WaitForSeconds(fTime);
		// The talk starts after fTime, and the black screen is destroyed after a second fTime.
		ctrlTalk( 3, true, true );
		yield return new WaitForSeconds(fTime);
		// The classroom black screen is destroyed one more fTime after talk 3 has started.
		Destroy(goBlackScreenKyousitu);
		goBlackScreenKyousitu = null;
	}

	/* 場所5|視聴覚室の処理 */
	protected override void setPlace5Event() {
		// Starts the place-5 entry talk only if place 5 has not been seen yet and the player is
		// there.
		if( !bFirstShowPlace5 && iNowBg == 5 ) {
			StartCoroutine( "scPlace5Talk", 2f );
		}
	}

	protected override void setUseItemCharaAction( string strSelectCharaNum, string strCharaNum ) {
		// strSelectCharaNum is the selected item's name and strCharaNum the target character's
		// bare number. The selection message and file menu are cleared before the reply talk
		// starts.
		bUsingItem = true;
		GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
		GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;
		resetToFileMenu();
		setButtonColorGray();
		if( bSearchMode ) {
			GC_GameManager.goSerchMode.SetActive(false);
		}
		switch( strSelectCharaNum ) {
		//解除
		case "Item17":
			// Item17 given to character "6" while held opens 435 and is persisted as used. Given
			// to "9", it opens 651 once Item16 has been used and 837 before that.
			if( strCharaNum == "6" && listItem.Contains("Item17") ) {
				ctrlTalk( 435, true, true );
				bItem17Use = true;
				PPManager.instance.setPPUseItem(17);
			} else if( strCharaNum == "4" && !bTalkingTalk3Chara6 ) {	//ハイネのtalk3を見るまでだめ。
				ctrlTalk( 135, true, true );
				return;

			} else if( strCharaNum == "9" && bItem16Use ) {
				ctrlTalk( 651, true, true );
			} else if( strCharaNum == "9" ) {	// Item17 before Item16: the default reply
				ctrlTalk( 837, true, true );
			}
			break;

			//ハイネ訪問
		case "Item16":
			// Item16 given to character "9" while held opens 620 and is persisted as used.
			// Character "6" refuses Item16 and Item19 with 426.
			if( strCharaNum == "9" && listItem.Contains("Item16") ) {
				ctrlTalk( 620, true, true );
				bItem16Use = true;
				PPManager.instance.setPPUseItem(16);
			} else if( strCharaNum == "4" && !bTalkingTalk3Chara6 ) {	//ハイネのtalk3を見るまでだめ。
				ctrlTalk( 135, true, true );
				return;
			} else if( strCharaNum == "6" ) {									//fursin4終わってても遷移できないのよ…
				ctrlTalk( 426, true, true );
				return;
			} else if( strCharaNum == "9" && bItem16Use ) {
				ctrlTalk( 651, true, true );
			}
			break;

		case "Item19":
			// Item19 opens 667 for character "9" only after Item16 has been both held and used.
			// Until then the reply is 651.
			if( strCharaNum == "9" && listItem.Contains("Item16") && bItem16Use ) {
				ctrlTalk( 667, true, true );
				bItem19Use = true;
				PPManager.instance.setPPUseItem(19);

			} else if( strCharaNum == "4" && !bTalkingTalk3Chara6 ) {	//ハイネのtalk3を見るまでだめ。
				ctrlTalk( 135, true, true );
				return;
			} else if( strCharaNum == "6" ) {									//fursin4終わってても遷移できないのよ…
				ctrlTalk( 426, true, true );
				return;
			} else if( strCharaNum == "9" ) {	//1回話さないと遷移できないのよ…
				ctrlTalk( 651, true, true );
			}
			break;

		// Any other item gets the same replies by target: 135 from "4" before that talk, 426 from
		// "6", and from "9" 837 before Item16 has been used or 651 after. Other targets open
		// nothing.
		default:
			if( strCharaNum == "4" && !bTalkingTalk3Chara6 ) {	//ハイネのtalk3を見るまでだめ。
				ctrlTalk( 135, true, true );
			} else if( strCharaNum == "6" ) {									//fursin4終わってても遷移できないのよ…
				ctrlTalk( 426, true, true );
			} else if( strCharaNum == "9" && !bItem16Use ) {	//1回話さないと遷移できないのよ…
				ctrlTalk( 837, true, true );
			} else if( strCharaNum == "9" && bItem16Use ) {
				ctrlTalk( 651, true, true );
			}
			break;
		}
	}

	protected override void setUseCharaItemAction(string strSelectNum, string strCharaNum) {
		/*
		 * strSelectNum:使用されるオブジェクト
		 * strCharaNum:使用されるキャラ
		 */
		bUsingChara = true;
		GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
		GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;
		resetToFileMenu();
		setButtonColorGray();
		if( bSearchMode ) {
			GC_GameManager.goSerchMode.SetActive(false);
		}
		// Showing a character card follows the same target rules as items. The one difference is
		// Chara5 shown to character "4", which opens 145 instead of 135.
		switch( strSelectNum ) {
		case "Chara5":
			if( strCharaNum == "4" && !bTalkingTalk3Chara6 ) {	//ハイネのtalk3を見るまでだめ。
				ctrlTalk( 145, true, true );
			} else if( strCharaNum == "6" ) {									//fursin4終わってても遷移できないのよ…
				ctrlTalk( 426, true, true );
			} else if( strCharaNum == "9" && !bItem16Use ) {	//1回話さないと遷移できないのよ…
				ctrlTalk( 837, true, true );
			} else if( strCharaNum == "9" && bItem16Use ) {
				ctrlTalk( 651, true, true );
			}
			break;

		default:
			if( strCharaNum == "4" && !bTalkingTalk3Chara6 ) {	//ハイネのtalk3を見るまでだめ。
				ctrlTalk( 135, true, true );
			} else if( strCharaNum == "6" ) {									//fursin4終わってても遷移できないのよ…
				ctrlTalk( 426, true, true );
			} else if( strCharaNum == "9" && !bItem16Use ) {	//1回話さないと遷移できないのよ…
				ctrlTalk( 837, true, true );
			} else if( strCharaNum == "9" && bItem16Use ) {
				ctrlTalk( 651, true, true );
			}
			break;
		}
	}

	//60[resetToFileMenu]カウントリセット
	protected override void resetToFileMenuOpt() {
		// In search mode, the search UI comes back and the mask's collider is switched off, so the
		// scene can be clicked again.
		if( bSearchMode ) {
			GC_GameManager.goSerchMode.SetActive(true);
			GC_GameManager.goSearchFrame.SetActive(true);
			GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
			setTwoButtonColorGray();
		}
		if( GameObject.Find("FileSelectMessage").activeSelf ) {
			GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
			GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;
		}
		// Destroying the cached Item16 icon means the next chkItemSelected finds it again by name.
		if( goItemSelectedObj != null ) {
			Destroy(goItemSelectedObj);
			goItemSelectedObj = null;
		}
		bUsingItem = false;
		bUsingChara = false;
		setThinkCheckPanel( iNowBg );
	}

	//60[chkItemSelected]Item使用不可の与
	protected override void chkItemSelected() {
		// The Item16 icon is greyed and made unclickable only at place 4 with Chara9 on screen,
		// after Item16 has been used and before Item19 has.
		if( goItemSelectedObj == null ) {
			goItemSelectedObj = GameObject.Find("Item16icon(Clone)");
		}
		if( goChara != null && goChara.name == "Chara9(Clone)" && iNowBg == 4 && bItem16Use && !bItem19Use ) {
			goItemSelectedObj.GetComponent<BoxCollider>().enabled = false;
			goItemSelectedObj.GetComponent<UISprite>().color = new Color32( 70, 70, 70, 255 );
		}
	}

	//61[chkItemUsePossible]アイテム使用可能の与
	protected override void chkItemUsePossible() {
		// In search mode, holding Item15 lets clicks through the mask by disabling its collider.
		// Otherwise the mask takes depth 64 or 79, depending on whether a character is present.
		if (bSearchMode && listItem.Contains("Item15")) {
			GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
		} else if( goChara != null ) {
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
		} else {
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
		}
	}
		
	private void setThinkUpdate() {
	}	// setThinkUpdate

	protected void setAddFile () {
		// A new play adds all nineteen items and ten characters (Chara2, Chara7 and Chara8 are not
		// among them) without checking for duplicates. Each is persisted under its number.
		listItem.Add("Item1");	//add未入手
		listItem.Add("Item2");
		listItem.Add("Item3");
		listItem.Add("Item4");
		listItem.Add("Item5");
		listItem.Add("Item6");
		listItem.Add("Item7");
		listItem.Add("Item8");
		listItem.Add("Item9");
		listItem.Add("Item10");
		listItem.Add("Item11");
		listItem.Add("Item12");
		listItem.Add("Item13");
		listItem.Add("Item14");
		listItem.Add("Item15");
		listItem.Add("Item16");
		listItem.Add("Item17");
		listItem.Add("Item18");
		listItem.Add("Item19");

		listChara.Add ("Chara1");//add未入手
		listChara.Add ("Chara3");
		listChara.Add ("Chara4");
		listChara.Add ("Chara5");
		listChara.Add ("Chara6");
		listChara.Add ("Chara9");
		listChara.Add ("Chara10");
		listChara.Add ("Chara11");
		listChara.Add ("Chara12");
		listChara.Add ("Chara13");

		PPManager.instance.setPPHaveItem("1", 1);
		PPManager.instance.setPPHaveItem("2", 2);
		PPManager.instance.setPPHaveItem("3", 3);
		PPManager.instance.setPPHaveItem("4", 4);
		PPManager.instance.setPPHaveItem("5", 5);
		PPManager.instance.setPPHaveItem("6", 6);
		PPManager.instance.setPPHaveItem("7", 7);
		PPManager.instance.setPPHaveItem("8", 8);
		PPManager.instance.setPPHaveItem("9", 9);
		PPManager.instance.setPPHaveItem("10", 10);
		PPManager.instance.setPPHaveItem("11", 11);
		PPManager.instance.setPPHaveItem("12", 12);
		PPManager.instance.setPPHaveItem("13", 13);
		PPManager.instance.setPPHaveItem("14", 14);
		PPManager.instance.setPPHaveItem("15", 15);
		PPManager.instance.setPPHaveItem("16", 16);
		PPManager.instance.setPPHaveItem("17", 17);
		PPManager.instance.setPPHaveItem("18", 18);
		PPManager.instance.setPPHaveItem("19", 19);

		PPManager.instance.setPPHaveChara("1", 1);
		PPManager.instance.setPPHaveChara("3", 3);
		PPManager.instance.setPPHaveChara("4", 4);
		PPManager.instance.setPPHaveChara("5", 5);
		PPManager.instance.setPPHaveChara("6", 6);
		PPManager.instance.setPPHaveChara("9", 9);
		PPManager.instance.setPPHaveChara("10", 10);
		PPManager.instance.setPPHaveChara("11", 11);
		PPManager.instance.setPPHaveChara("12", 12);
		PPManager.instance.setPPHaveChara("13", 13);
	}
		
	protected override void setNextMoveMenuOpt() {
		// A destroyed menu instance compares equal to null in Unity, so a reopened menu is found
		// again by name.
		if( goTemp == null ) {
			goTemp = GameObject.Find("ToMoveStg2(Clone)");
		}

		// Once places 1, 3, 4, 6 and 7 have all been seen, nothing changes. Until then the Place5
		// button is greyed and its collider is disabled.
		if( bFirstShowPlace1 && bFirstShowPlace3 && bFirstShowPlace4 && bFirstShowPlace6 && bFirstShowPlace7 ) {
			return;
		}

		goTemp2 = goTemp.transform.FindChild("MoveButton").gameObject;
		goTemp2.transform.FindChild("Place5").gameObject.GetComponent<UISprite>().color = new Color32( 70, 70, 70, 255 );
		goTemp2.transform.FindChild("Place5").gameObject.GetComponent<BoxCollider>().enabled = false;

	}

	protected override void setAutoType( int iTalkNo ) {
		// Nothing changes while the typing animation is still running.
		if( ttTypingText.bAnimeStatus ) {
			return;
		}

		// Talk 306 switches auto-advance on and raises the mask to depth 101. Talk 315 switches it
		// off and returns to 79 without scheduling another talk.
		if( iTalkNo == 306 ) {
			bAutoType = true;
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 101;

		} else if( iTalkNo == 315 ) {
			bAutoType = false;
			GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
			return;
		}

		// While auto-advance is on, typing speeds up to 0.01 and the next row is scheduled. For
		// example, 306 schedules 307, and 307 schedules 308.
		if( bAutoType && !bAutoTypeReturn ) {
			ttTypingText.fIntervalQ = 0.01f;
			StartCoroutine( "scAutoType", iTalkNo+1 );
		}
	}

	protected IEnumerator scAutoType( int iTalkNo ) {
		yield return new WaitForSeconds(1);
		// The flag is checked again after the one-second wait, so switching auto-advance off
		// during the wait cancels the scheduled talk.
		if( bAutoType ) {
			ctrlTalk( iTalkNo, true, true );
		}
	}

	protected void ctrlTalkOpTeist( int iTalkNo ) {
		// The typer is activated and cached if it was released by setEndTalkOpTaist.
		if( ttTypingText == null ) {
			GC_GameManager.TyperManager.SetActive(true);
			ttTypingText = GameObject.Find("TyperManager").GetComponent<TypingText>();
		}
		// Text, colour and BGM all come from the same row of the stage table before the tap button
		// is bound.
		setTypeingText( iTalkNo, strStgLoadText );
		setFontColor( iTalkNo, strStgLoadText );
		setBGM( strStgLoadText[ iTalkNo, (int)eCommType.Enum_bgm ] );
		// The row's flag column decides what a tap does: "Next" binds the following row, an empty
		// flag binds the end handler, and "StgEnd" ends the stage. While typing is still
		// animating, or for any other flag, the tap keeps its previous binding.
		if( strStgLoadText[iTalkNo, (int)eCommType.Enum_flg] == "Next" && !ttTypingText.bAnimeStatus  ) {
			MyMethod.setBm( ref GC_GameManager.C_TalkObj.goTap, "setNextTalkOpTaist", EnumBtnTarget.SceneManager, new string[]{ (iTalkNo+1).ToString() }, false );

		} else if( strStgLoadText[iTalkNo, (int)eCommType.Enum_flg] == string.Empty && !ttTypingText.bAnimeStatus  ) {
			MyMethod.setBm( ref GC_GameManager.C_TalkObj.goTap, "setEndTalkOpTaist", EnumBtnTarget.SceneManager, new string[]{ iTalkNo.ToString(), "0" }, false );

		} else if( strStgLoadText[iTalkNo, (int)eCommType.Enum_flg] == "StgEnd" && !ttTypingText.bAnimeStatus ) {
			setEndStg();
			return;
		}
	}

	protected void setNextTalkOpTaist( string[] strArrArg ) {
		// strArrArg[0] holds the next row number bound by ctrlTalkOpTeist. A tap during typing is
		// ignored.
		int iTalkNo = int.Parse( strArrArg[0] );
		if( ttTypingText.bAnimeStatus ) {
			return;
		}
		AudioManager.instance._Play("button");
		ctrlTalkOpTeist( iTalkNo );
	}

	protected void setEndTalkOpTaist( string[] strArrArg ) {
		// Ignored during typing. Otherwise the typer is deactivated and its reference set to null,
		// so the next ctrlTalkOpTeist activates it again.
		if( ttTypingText.bAnimeStatus ) {
			return;
		}
		GC_GameManager.TyperManager.SetActive(false);
		AudioManager.instance._Play("button");
		ttTypingText = null;
	}

	protected override void setFontColor( int iTalkNo, string[ , ] strLoadText ) {
		// A colour column of "11" gives red text. Every other value gives white, and the outline
		// is always black.
		if( strLoadText[iTalkNo, (int)eCommType.Enum_color] == "11" ) {
			GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32( 255, 0, 0, 255 );
			GC_GameManager.C_TalkObj.uilFullLabel.effectColor = new Color32( 0, 0, 0, 255 );
		} else {
			GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32( 255, 255, 255, 255 );
			GC_GameManager.C_TalkObj.uilFullLabel.effectColor = new Color32( 0, 0, 0, 255 );
		}
	}

	protected override string setForSangatuTaiou() {
		// Always "Chara66", a name that setCharaText has a description for.
		return "Chara66";
	}
}
