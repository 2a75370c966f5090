/*
 * Drives one stage of a talk-driven story. It either resumes a saved conversation or starts a
 * fresh one, then reacts when the player presents an item or a character from the File menu. It
 * also builds and answers multiple-choice questions, and runs timed fade coroutines that swap
 * backgrounds before resuming the talk at a fixed number. Progress is held in ordered boolean
 * stage flags: the two presentation handlers test them as an else-if chain, so only the earliest
 * unresolved stage reacts. Finished talks arrive through setEndTalkOption, which hands the talk
 * number to helpers that start the matching coroutine by name. Saving and loading go through
 * PPManager, which stores talk numbers, held items and characters, and the rounded power value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/// <summary>
/// Stage subclass of StgBase. It overrides the base hooks for start, menus, talk endings, questions
/// and item display, and adds its own scene-change coroutines, which are started by string name
/// from setEndTalkSpecialProcessing.
/// </summary>
public class Stg7 : StgBase
{
	#region 変数宣言
	// 一時的にGameObjectを格納する変数
	protected GameObject goBgSaiban;			// 1830

	// アイテム3(凶器)の再取得不可視用
	private bool bItem3Get;
	// アイテム4(犯行現場写真)の再取得不可視用
	private bool bItem4Get;
	// アイテム5(メモ)の再取得不可視用
	private bool bItem5Get;
	// アイテム6(合鍵)の再取得不可視用
	private bool bItem6Get;
	// 鉛筆使用用
	private bool bChara5Use;

	// Stg7ストーリー用Flg
	private bool bFirstTeiji;		// はじめに白兎かどうか
	/// <summary>
	/// Together with bFirstTeiji, these flags are cleared in order. setUseItemCharaAction and
	/// setUseCharaItemAction test them as an else-if chain, so a later flag only matters once every
	/// earlier one is true. StartStg rebuilds them from the saved talk number.
	/// </summary>
	private bool bSecondTeiji;		// 発見される前の白兎の足取りについて
	private bool bThirdTeiji;		// 死亡推定時刻は確かなのか
	private bool bFourTeiji;		// 白兎に合鍵を貸した人物
	private bool bFiveTeiji;		// アリバイ（発見前）は誰と会話したか
	private bool bSixTeiji;			// 白兎のアリバイ（グッズ購入後）は誰と会話したか
	private bool bSevenTeiji;		// 完全な出入口は何か
	/// <summary>
	/// Set only by answer 2 of the question titled "―不可解的部分是―". Until it is true, presenting Item5
	/// or Chara10 in the second stage falls back to talk 266 instead of clearing the stage.
	/// </summary>
	private bool bHakkenJikokuTrue;			//被害者との待ち合わせ場所は東海の体育館倉庫か
	/// <summary>
	/// Set true by answer 1 and false by answer 2 of the testimony question. While it is true,
	/// every presentation in the third stage replays talk 335 and returns early.
	/// </summary>
	private bool bHeartJyououMujyun;
	/// <summary>
	/// Set when anything is presented before the first stage clears. setPowerFileMenu charges 0.2
	/// power the next time the File menu opens, then clears it, so each wrong presentation costs
	/// one charge.
	/// </summary>
	private bool bFirstFileMenuSaiban = false;	// 初むけのFile選択肢(1830)
	private bool bFileMenuSecond = false;	// 2回目以降のFile選択肢
	private bool bFileMenuThird = false;	// 3回目以降のFile選択肢

	/// <summary>
	/// Holds the enlarged picture created by showPicDetail; resetPicDetail destroys it and nulls
	/// it.
	/// </summary>
	private GameObject goZmItemTmp;
	/// <summary>
	/// Cached lookup of the picture-detail button, found by name on first use in setPicDetail and
	/// then reused.
	/// </summary>
	private GameObject goZmItemPicDetail;
	/// <summary>
	/// Cached detail label. destroyZmItem sets it back to null, so the next setItemText or
	/// setCharaText re-enables the label and caches it again.
	/// </summary>
	private UILabel uilZmFileLabelDetail;
	
	private int iItemCount = 0;
	private int iCharaCount = 0;

	private string strFaceNumTemp;
	private string strFaceTemp;
	private string strBodyNumTemp;
	private string strBodyTemp;
	private string strHandNumTemp;
	private string strHandTemp;
	private string strQuestionName;
	/// <summary>
	/// Scratch strings that hold the numeric part of an "ItemN" or "CharaN" name only long enough
	/// to save it, then reset to null.
	/// </summary>
	private string strItemNumReplace;
	private string strCharaNumReplace;

	/// <summary>
	/// Each flag is set by setItemText when that item's text is shown. setPicDetail enables the
	/// detail button only for an item whose flag is set.
	/// </summary>
	private bool bItemDetailPic1;
	private bool bItemDetailPic4;
	private bool bItemDetailPic7;
	private bool bItemDetailPic9;
	private bool bItemDetailPic10;
	private bool bItemDetailPic11;
	private bool bItemDetailPic12;
	private bool bItemDetailPic13;
	private bool bItemDetailPic17;
	private bool bItemDetailPic18;
	private bool bItemDetailPic19;
	/// <summary>
	/// Gray screen depth saved by showPicDetail before it raises the screen, and restored by
	/// resetPicDetail.
	/// </summary>
	private int iGrayScreenDepth;

	/// <summary>
	/// Talk numbers whose save keys loadTalk scans in order. The last nonzero entry wins: if both
	/// Talk54 and Talk71 hold values, iTalkSaveLastNum ends as the Talk71 value.
	/// </summary>
	private int[] iMaxSavePoint = {1,54,71,94,111,135,184,224,297,314,341,359,407,453,469,513,560,595,624,680,691,818,1022,1037};
	/// <summary>
	/// The resumed talk number. StartStg rebuilds the stage flags from it, and setPlace(int) uses
	/// it to decide whether the second court overlay is shown.
	/// </summary>
	private int iTalkSaveLastNum;
	#endregion

	#region 共通メソッド
	/// <summary>
	/// 事件の回想 最初に呼ばれる
	/// </summary>
	protected override void StartStg() {
		// The stage always starts on background 12, the court document still that setPlace
		// handles.
		iNowBg = 12;

		// Registers every BGM clip the stage may use; only "saiban" is actually played here, and
		// only on a new play.
		AudioManager.instance._SetData("saiban",enumSoundType.BGM, false, 0.3f, true);
			AudioManager.instance._SetData("mystery_harry",enumSoundType.BGM, false,0.3f, true);
				AudioManager.instance._SetData("mystery_aku",enumSoundType.BGM, false, 0.3f,true);
					AudioManager.instance._SetData("kanasimi",enumSoundType.BGM, false, 0.3f,true);
						AudioManager.instance._SetData("kinpaku_think",enumSoundType.BGM, false, 0.3f,true);
							AudioManager.instance._SetData("mystery",enumSoundType.BGM, false, 0.3f,true);
								AudioManager.instance._SetData("mystery2",enumSoundType.BGM, false, 0.3f,true);
									AudioManager.instance._SetData("mystery_gouka",enumSoundType.BGM, false, 0.3f,true);
										AudioManager.instance._SetData("horror_huan",enumSoundType.BGM, false, 0.3f,true);
											AudioManager.instance._SetData("horror_inai",enumSoundType.BGM, false, 0.3f,true);
												AudioManager.instance._SetData("tansaku",enumSoundType.BGM, false, 0.3f,true);

		#region 探偵パートフラグ
		// Marks the stage as a court part; with that set, the ad panel sprite is hidden.
		GC_GameManager.bSaibanPart = true;		// 裁判パートをTrue
		if(GC_GameManager.bSaibanPart == true) {
			// 推理モードボタンをみせない
			GC_GameManager.goAdPanel.GetComponent<UISprite>().enabled = false;
		}
		#endregion

		#region 初回OR2回目以降
		// 途中セーブがあった場合
		if(iFirstStartFlg == (int)Stg_Flg.StgPlay) {
			// loadTalk fills iTalkSaveLastNum and may already restart the talk, before the
			// background is loaded below.
			loadTalk();
			// 1022 and 1037 are the talks setGameOver jumps to, so resuming at either one marks
			// the player dead.
			if((iTalkSaveLastNum == 1022) || (iTalkSaveLastNum == 1037)) {
				bDead = true;
			}

			#region セーブした背景をロード
			loadBg();
			#endregion

			#region 広告のスキップ判別
			chkAdUnityVideo();
			#endregion
			// Rebuilds the stage flags from the resumed talk. Above 602, the first six flags are
			// true. From 453 to 602, four are true plus the fifth if the talk is 513 or more. From
			// 261 to 452, two are true plus the third if the talk is 370 or more. From 159 to 260,
			// only the first is true. Example: a save at 400 gives first, second and third true,
			// and fourth false.
			if(iTalkSaveLastNum > 602){
				bFirstTeiji = true;
				bSecondTeiji = true;
				bThirdTeiji = true;
				bFourTeiji = true;
				bFiveTeiji = true;
				bSixTeiji = true;
				// These returns skip enabling the mask collider below, so a resume past talk 260
				// leaves the menu mask as it was.
				return;
			}else if(iTalkSaveLastNum > 452){
				bFirstTeiji = true;
				bSecondTeiji = true;
				bThirdTeiji = true;	
				bFourTeiji = true;
				bFiveTeiji = iTalkSaveLastNum >= 513;	// Item18 clears the fifth at 513
				return;
			}else if(iTalkSaveLastNum > 260){
				bFirstTeiji = true;
				bSecondTeiji = true;			
				bThirdTeiji = iTalkSaveLastNum >= 370;	// Item13 clears the third at 370
				return;
			}else if(iTalkSaveLastNum > 158){
				bFirstTeiji = true;
			}
		}
		#region メニュー画面開けないようにしておく
		// Blocks the menu through the mask collider. This is reached by new plays and by resumes
		// at or below talk 260.
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
		#endregion
		#endregion

		// 背景に初着弾したとき(1830参照)
		if (iFirstStartFlg == (int)Stg_Flg.NewPlay) {
			// アイテムの追加
			setAddFile();


			#region 事件の回想1
			// 会話を送る準備
			PPManager.instance.setPPTalk(1);
			// 背景を送る準備
			PPManager.instance.setPPBg(12);
			// 事件の回想1の背景セット
			setPlace();
			// Step5にしてScreenをさわれないようにする。
			strThinkStatus = "Step5";
			// Started by name, so the scTalkStart coroutine must keep this exact name. It waits 7
			// seconds and then opens talk 1.
			StartCoroutine("scTalkStart");

			// Saveボタンの色をグレーに
			setButtonColorGray();
			// The current track name is stored so other code can tell which BGM is playing.
			AudioManager.instance._Play("saiban");
			strNowBGM = "saiban";
			#endregion
		}
	}

	/// <summary>
	/// 事件の回想が始まったら自動的に始める
	/// </summary>
	IEnumerator scTalkStart() {
		yield return new WaitForSeconds(7.0f);
		// The 7-second delay lets the opening background show before the first talk begins.
		ctrlTalk(1, true, true);
	}
	
	/// <summary>
	/// 足下Objスタート関数(1860)
	/// </summary>
	protected override void chkAddPlacePanel() {
		// 最初は足下Objをfalse
		bAddPlacePanel = false;
		// かつ、bAddPlacePanelをtrueにしなければ生きる
		if(bAddPlacePanel == true) {
			setDownButton();
		}
	}
	
	/// <summary>
	/// File画面を開いたときの処理. ボタンをon/offしている
	/// </summary>
	protected override void setFileMenuOpt() {
		// setPowerFileMenu charges power before the menu opens, using the stage flags and
		// bFirstFileMenuSaiban.
		AudioManager.instance._Play("button");
		// タップ時Sound
		setPowerFileMenu();
		// In search mode the think button and search label are hidden here; resetToFileMenuOpt
		// shows them again.
		if(bSearchMode) {
			// 推理ボタンを見せない
			GC_GameManager.goThinkButton.GetComponent<UISprite>().enabled = false;
			GC_GameManager.goThinkTitleText.GetComponent<UILabel>().enabled = false;

			// 探索表示を消す
			GameObject.Find("SearchText").GetComponent<UISprite>().enabled = false;
		}
		// 左下ボタンのObj変更
		setBottomObj("File");
		bFirstFileMenu = true;
		// アイテムと人物を見れるかどうか.そして、現在タップしているアイテムを格納
		setFirstItemBox();
		// Saveボタンの色をグレーに
		setButtonColorGray();
		// The gray screen is added only outside search mode.
		if(!bSearchMode) {
			// 背景を暗くする
			setGrayScreen();
			startGrayScreen();
		}
		// Flg
		bFileMenuActive = true;
		// 事件の回想のMaskのFalseは<EndTalk>
	}
	
	/// <summary>
	/// アイテムをget
	/// </summary>
	protected override void ctrlGetItem(string strItemName) {
		AudioManager.instance._Play("get");
		setItemText(strItemName);

		// iMaxItem comes from the base class. When the list is full, only the sound and the item
		// text above have run, and nothing is added or saved.
		if(listItem.Count < iMaxItem) {		// アイテムリストが23以下のとき(No,24基本アイテム、探索場所削除するなら23？)
			// 文字画面
			GC_ItemManager.setZmItem(strItemName);
			bZmItemSelect = true;

			// もどるボタンを見れるようにする
			GC_GameManager.goBatuButton.SetActive(true);
	
			// Prevents duplicate entries, but the save and the scene object removal below still
			// run for an item already held.
			if(!listItem.Contains(strItemName)) {	// strArgがリストにない場合追加
				listItem.Add(strItemName);
			}
			// セーブ--------------------------
			strItemNumReplace = strItemName.Replace("Item", string.Empty);
			// "Item14" becomes "14" and is saved under key "14" with value 14. int.Parse throws if
			// anything other than digits remains after removing "Item".
			PPManager.instance.setPPHaveItem(strItemNumReplace.ToString(),int.Parse(strItemNumReplace));
			strItemNumReplace = null;

			// 背景を暗くする
			setGrayScreen();
			startGrayScreen();
			// アイテム獲得時に獲得したObjを消す
			destroyViewItem(strItemName);
		} else {
			return;
		}
	}

	/// <summary>
	/// 人物をget
	/// </summary>
	protected override void ctrlGetChara(string strArrArg) {
		// Characters are added and saved only the first time; a repeat name returns without
		// further work.
		bCharaListContains = listChara.Contains(strArrArg);
		if(bCharaListContains == false) {
			listChara.Add(strArrArg);

			// セーブ-----------------------
			strCharaNumReplace = strArrArg.Replace("Chara", string.Empty);
			// "Chara9" is saved under key "9" with value 9. The same digit-only rule applies as
			// for items.
			PPManager.instance.setPPHaveChara(strCharaNumReplace,int.Parse(strCharaNumReplace));
			strCharaNumReplace = null;
		}
		else{
			return;
		}
	}

	/// <summary>
	/// アイテム獲得時に獲得したObjを消す
	/// </summary>
	protected override void destroyViewItem(string strItemName) {
		// Only Item1 to Item5 have scene objects here; any other name only triggers the asset
		// unload.
		switch(strItemName) {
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
		// Frees assets that are no longer referenced now that the picked-up object is gone.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Zmアイテムを消す
	/// </summary>
	protected override void destroyZmItem() {
		AudioManager.instance._Play("cancel");
		// 再タップできるようにする
		if(bFileMenuActive) {
			resetFileButtonColor();
			GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
		}

		// Zm表示を消す
		MyMethod.setDestroyTag("ItemZm");
		GC_GameManager.goZmItemBg.SetActive(false);
		GC_GameManager.goBatuButton.SetActive(false);

		// 獲得時の文章を消す
		if(goZmItemPicDetail != null) {
			// Hides the picture-detail button that setPicDetail may have enabled for this item.
			goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
		}

		// GrayScreen(Clone) = Fileリストボタンのグレー用
		GameObject goFile = GameObject.Find("File(Clone)");
		// The gray screen is removed only when no File menu clone exists, because an open File
		// menu keeps its own gray backdrop.
		if(goFile == null) {
			MyMethod.setDestroyTag("GrayScreen");
		}

		// グレーに戻していたアイテムを元に戻す
		if(goItemBoxSelect != null) {
			goItemBoxSelect.GetComponent<UISprite>().enabled = false;
			// The icon is found by the name "<selection>icon(Clone)"; its collider was disabled
			// while selected and is re-enabled here.
			GameObject goItemIcon = GameObject.Find(strItemSelectNum + "icon(Clone)");
			goItemIcon.GetComponent<BoxCollider>().enabled = true;
		}
		if(goCharaBoxSelect != null) {
			goCharaBoxSelect.GetComponent<UISprite>().enabled = false;
			// Same restore for a selected character icon, built from strCharaSelectNum.
			GameObject goCharaIcon = GameObject.Find(strCharaSelectNum + "icon(Clone)");
			goCharaIcon.GetComponent<BoxCollider>().enabled = true;
		}
		// Resetting the click count and selection lets the next tap start a fresh selection.
		iClickCount = 1;
		strItemSelectNum = null;

		bZmItemSelect = false;

		Resources.UnloadUnusedAssets();
		// Nulling the cache forces the next text setter to re-enable the label that is hidden on
		// the next line.
		uilZmFileLabelDetail = null;
		GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = false;
	}
	
	/// <summary>
	/// 背景をセットする(初回着弾時も有効)
	/// </summary>
	protected override void setPlace() {
		// Only background 12 is handled; on first arrival only the bg_saiban1 overlay is shown.
		switch(iNowBg) {
		case 12:// なんかの書類
				setBottomObj("Bg_still/Bg12", ref goBgSaiban);
				goBgSaiban.transform.FindChild("bg_saiban1").GetComponent<UISprite>().enabled = true;
			break;
		}
			// キャラは置けないようにしておく処理
		if(goChara != null) {
			// With a character on screen, the mask collider is turned off.
			GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// 背景をセットする(途中セーブ用)
	/// </summary>
	/// <param name="iNowBg">背景Num</.param>
	protected override void setPlace(int iNowBg) {
		// オブジェクトを一度セットしてから次のシーンをセットする
		string strPath = "Bg_still/Bg" + iNowBg.ToString("00");		// "Bg_still/Bg01"とか
		setBottomObj(strPath, ref goBgSaiban);
		switch(iNowBg) {
			// 誰がため？の文字があるかどうか
			case 12:
				// Saves past talk 53 also show bg_saiban2, matching scFadePackToTalk, which turns
				// both overlays on before talk 54.
				if(iTalkSaveLastNum > 53) {
					goBgSaiban.transform.FindChild("bg_saiban2").GetComponent<UISprite>().enabled = true;
				}
				break;
		}
	}

	/// <summary>
	/// 場面切り替え
	/// </summary>
	protected override IEnumerator scFadeIn(float fTime) {
		// After fTime the fade-in object is destroyed and scFadeOut is chained with 2 seconds to
		// remove the fade-out object.
		yield return new WaitForSeconds(fTime);	// タイトルに行く

		Destroy(goSceneFadeIn);
		goSceneFadeIn = null;
		Resources.UnloadUnusedAssets();

		StartCoroutine("scFadeOut" , 2.0f);
	}

	/// <summary>
	/// 場面切り替え
	/// </summary>
	protected override IEnumerator scFadeOut(float fTime) {
		yield return new WaitForSeconds(fTime);	// タイトルに行く

		Destroy(goSceneFadeOut);
		goSceneFadeOut = null;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// アイテムと人物、選択して意見を聞く、を選択したときの処理
	/// </summary>
	/// <param name="itemNum">Item Num格納</.param>
	protected override void setUseItemCharaAction(string itemNum,string charaNum) {
		// 予め選択メッセージを非表示に(予定)
		GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
		// Hides the selection prompt and its tween, and disables the mask collider so the talk can
		// take input.
		GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;
		GameObject.Find("Mask").GetComponent<BoxCollider>().enabled = false;

		#region ストーリー展開　Talk list参照
		// Item branch of the stage chain. Only the first unset flag is tested, and each stage has
		// its own wrong-answer talk.
		if(!bFirstTeiji) {	// はじめに白兎かどうか
			switch(itemNum) {
				// Only Item19 clears the first stage; any other item sets bFirstFileMenuSaiban and
				// plays talk 164.
				case "Item19"	:
					bFirstTeiji = true;
					ctrlTalk(184,true,true);
					break;
				default			:
					bFirstFileMenuSaiban = true;
					ctrlTalk(164,true,true);
					break;
			}
		} else if(!bSecondTeiji) {	// 発見される前の白兎の足取りについて
			switch(itemNum) {
				case "Item5"	:
					// Item5 clears the second stage only after bHakkenJikokuTrue. This path
					// returns early, so the selection reset at the end is skipped.
					if(bHakkenJikokuTrue){
						bSecondTeiji = true;
						ctrlTalk(284,true,true);
						return;
					}else{
						ctrlTalk(266,true,true);
					}
					break;
				default			:
					ctrlTalk(266,true,true);
					break;
			}
		} else if(!bThirdTeiji) {	// 死亡推定時刻は確かなのか
			// A wrong answer to the testimony question locks the third stage into talk 335 until
			// the question is answered with button 2.
			if(bHeartJyououMujyun){
				ctrlTalk(335,true,true);
				return;
			}else{
				switch(itemNum) {
					case "Item13"	:
						bThirdTeiji = true;
						ctrlTalk(370,true,true);
						break;
					default			:
						ctrlTalk(355,true,true);
						break;
				}
			}
		} else if(!bFourTeiji) {	// 白兎に合鍵を貸し人物
			// No item clears the fourth stage; only Chara9 does, in setUseCharaItemAction.
			switch(itemNum) {
				default			:
					ctrlTalk(395,true,true);
					break;
			}
		} 
		else if(!bFiveTeiji) {	// アリバイ（発見前）は誰と会話したか
			switch(itemNum) {
				// Item18 clears the fifth stage and jumps to talk 513, the same boundary StartStg
				// uses when restoring bFiveTeiji.
				case "Item18"	:	// 東海の体育館倉庫の出入口
					bFiveTeiji = true;
					ctrlTalk(513,true,true);
					break;
				default			:
					ctrlTalk(483,true,true);
					break;
			}
		} 
		else if(!bSixTeiji) {	// 白兎のアリバイ（グッズ購入後）は誰と会話したか
			// No item clears the sixth or seventh stage; both only play their fallback talk.
			switch(itemNum) {
				default			:
					ctrlTalk(589,true,true);
					break;
			}
		} else if(!bSevenTeiji) {	// 完全な出入口
			switch(itemNum) {
				default			:
					ctrlTalk(804,true,true);
					break;
			}
		}
		#endregion
		// Clears the item selection after every path that did not return early.
		iClickCount = 1;
		strItemSelectNum = null;
		bItemSelect = false;
	}
	/// <summary>
	/// Character branch of the same stage chain. It also resets the File menu and hides search mode
	/// objects before choosing a talk.
	/// </summary>
	protected override void setUseCharaItemAction(string strSelectNum , string strCharaNum) {
		bUsingChara = true;
		// 予め選択メッセージを非表示に(予定)
		GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
		GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;

		// Closes back to the File menu state and grays the save button before the talk starts.
		resetToFileMenu();
		setButtonColorGray();

		 // 探索モードの表示用objをfalse
		if(bSearchMode) {
			GC_GameManager.goSerchMode.SetActive(false);
		}

		#region ストーリー展開　Talk list参照
		if(!bFirstTeiji) {	// 現場
			switch(strSelectNum) {
				default			:
					bFirstFileMenuSaiban = true;
					ctrlTalk(164,true,true);
					break;
			}
		} else if(!bSecondTeiji) {	// 発見される前の白兎の足取りについて
			switch(strSelectNum) {
				// Chara10 is the character alternative to Item5 and needs the same
				// bHakkenJikokuTrue precondition.
				case "Chara10"	:		//2年5班日比谷 猫
					if(bHakkenJikokuTrue){
						bSecondTeiji = true;
						ctrlTalk(290,true,true);
						return;
					}else{
						ctrlTalk(266,true,true);
					}
					break;
				default			:
					ctrlTalk(266,true,true);
					break;
			}
		} else if(!bThirdTeiji) {	// 死亡推定時刻は確かなのか
			if(bHeartJyououMujyun){
				ctrlTalk(335,true,true);
				return;
			}else{
				switch(strSelectNum) {
					default			:
						ctrlTalk(355,true,true);
						break;
				}
			}
		} else if(!bFourTeiji) {	// 白兎に合鍵を貸し人物
			switch(strSelectNum) {
				// Chara9 is the only way to clear the fourth stage.
				case "Chara9"	:	// 雅(仮面)
					bFourTeiji = true;
					ctrlTalk(418,true,true);
					break;
				default			:
					ctrlTalk(395,true,true);
					break;
			}
		} 
		else if(!bFiveTeiji) {	// アリバイ（発見前）は誰と会話したか
			switch(strSelectNum) {
				// Chara5 does not clear the fifth stage. bChara5Use makes chkItemSelected disable
				// the Chara5 icon and makes setPowerFileMenu skip its fifth-stage charge.
				case "Chara5"	:	// 2年1班白衣眼鏡っ娘
						bChara5Use = true;
						ctrlTalk(502,true,true);
					break;
				default			:
					ctrlTalk(483,true,true);
					break;
			}
		} 
		else if(!bSixTeiji) {	// 白兎のアリバイ（グッズ購入後）は誰と会話したか
			switch(strSelectNum) {
				// Chara9 clears the sixth stage and jumps to 606, just past the 602 threshold
				// StartStg uses to set six flags.
				case "Chara9"	:	//2年2班くじ係 猫
					bSixTeiji = true;
					ctrlTalk(606,true,true);
					break;
				default			:
					ctrlTalk(589,true,true);
					break;
			}
		} else if(!bSevenTeiji) {	// 完全な出入口
			switch(strSelectNum) {
				// Chara10 plays talk 818 but leaves bSevenTeiji unset.
				case "Chara10"	:
					ctrlTalk(818,true,true);
					break;
				default			:
					ctrlTalk(804,true,true);
					break;
			}
		}
		#endregion
		// Clears the character selection after every path that did not return early.
		iClickCount = 1;
		strCharaSelectNum = null;
		bCharaSelect = false;
	}

	/// <summary>
	/// トークが最後まで行ったときのOption文
	/// </summary>
	/// <param name="talkNum">Next先番号</.param>
	protected override void setNextTalkOption(int talkNum) {
	// 伏線 or なるとの呟き の背景は前captionの明るさを保つ
		#region GrayScreenのDepthを戻す処理
		if(goGrayScreen != null) {
			// Resets the gray screen depth to 1201 at the end of each talk.
			goGrayScreen.GetComponent<UISprite>().depth = 1201;			// Pos y ?
		}
		#endregion
	}
	
	/// <summary>
	/// トークが最後まで行ったときのOption文
	/// </summary>
	/// <param name="strArrArg">strTalk格納</.param>
	protected override void setEndTalkOption(string[] strArrArg) {
		#region Item獲得筋
		// The order is fixed: item rewards first, then scene-change dispatch, then spawning or
		// removing the talking character.
		setEndTalkGetItem(strArrArg);
		#endregion
	
		#region 特殊な処理(タップ無効化の true/false は getTalk で終了処理を実施する関数に記入)
		setEndTalkSpecialProcessing(strArrArg);
		#endregion
	
		#region 喋れないキャラ判別用。会話後強制的にidentity化 //処理順.QuestionMenu->EndTalk->EndTalkLabel
		setEndTalkAfterChara();
		#endregion
	}
	
	/// <summary>
	/// EndTalkCommonメソッド
	/// </summary>
	/// <param name="talkNum">Talk Num格納</.param>
	protected override void setEndCommonOption(int talkNum) {
		// 選択肢以外のcaptionで終了時 
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// 設問時の選択肢を作る
	/// </summary>
	/// <param name="iTalkNum">Talk Num格納</.param>
	protected override void setQuestionMenuOption(int iTalkNum) {
		// The fill is read once. Each charge subtracts min(0.2, fill), so the gauge stops at zero:
		// a fill of 0.15 loses 0.15, and a fill of 0.5 ends at 0.3.
		float powerBar = GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount;
		// 選択肢の内容
		if(iTalkNum == 72 || iTalkNum == 95 || iTalkNum == 118 || iTalkNum == 138) {
			if(0.2 >= powerBar) {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= powerBar;
			} else {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.2f;
			}

			goQuestionText.GetComponent<UILabel>().text = "-紅心女王對白兔屬於-";
			goQuestionText1.GetComponent<UILabel>().text = "被霸凌的關係";
			goQuestionText2.GetComponent<UILabel>().text = "競爭對手的關係";
			goQuestionText3.GetComponent<UILabel>().text = "被抓住弱點的關係";
			goQuestionText4.GetComponent<UILabel>().text = "苦苦愛慕不被了解的關係";
		} else if(iTalkNum == 232) {
			if(0.15 >= powerBar) {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= powerBar;
			} else {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.15f;
			}

			goQuestionText.GetComponent<UILabel>().text = "―證言是否有矛盾？―";
			goQuestionText1.GetComponent<UILabel>().text = "有";
			goQuestionText2.GetComponent<UILabel>().text = "沒有";
			// Two-choice questions hide answer objects 3 and 4.
			goQuestionAns3.SetActive(false);
			goQuestionAns4.SetActive(false);
		} else if(iTalkNum == 255) {
			// This question costs no gauge when shown; only the answer sets fDownPower.
			goQuestionText.GetComponent<UILabel>().text = "―不可解的部分是―";
			goQuestionText1.GetComponent<UILabel>().text = "白兔的訊息";
			goQuestionText2.GetComponent<UILabel>().text = "發現時刻";
			goQuestionText3.GetComponent<UILabel>().text = "被害者的樣子";
			goQuestionText4.GetComponent<UILabel>().text = "視聽教室的門";
		}else if(iTalkNum == 324) {	//死亡推定時刻は確かなのか
			if(0.2 >= powerBar) {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= powerBar;
			} else {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.2f;
			}

			goQuestionText.GetComponent<UILabel>().text = "―有關紅心女王的證詞―";
			goQuestionText1.GetComponent<UILabel>().text = "有矛盾";
			goQuestionText2.GetComponent<UILabel>().text = "沒有矛盾";
			goQuestionAns3.SetActive(false);
			goQuestionAns4.SetActive(false);
		}else if(iTalkNum == 529 || iTalkNum == 564) {	// 校舎から手袋をして出てきた理由
			goQuestionText.GetComponent<UILabel>().text = "―從校舍出來時帶著手套的原因是？―";
			goQuestionText1.GetComponent<UILabel>().text = "之前戴著手套拿菜刀";
			goQuestionText2.GetComponent<UILabel>().text = "之前在找東西";
			goQuestionText3.GetComponent<UILabel>().text = "之前手上沾有血跡";
			goQuestionAns4.SetActive(false);
		}else if(iTalkNum == 682) { // 2件の選択肢
			goQuestionText.GetComponent<UILabel>().text = "―紅心女王想要隱藏的事情是―";
			goQuestionText1.GetComponent<UILabel>().text = "還不知道";
			goQuestionText2.GetComponent<UILabel>().text = "已經知道了";
			goQuestionAns3.SetActive(false);
			goQuestionAns4.SetActive(false);
		}
	}
	
	/// <summary>
	/// 設問時の選択肢を作る
	/// </summary>
	/// <param name="strArrArg">strTalk格納</.param>
	protected override void setQuestionAns(string[] strArrArg) {
		// 選択肢の変数
		strQuestionName = goQuestionText.GetComponent<UILabel>().text;		// 変更した後のテキストを変数へ
		// Destroy
		Destroy(goQuestionMenu);
		goQuestionMenu = null;
		
		// strArrArg[0] is the pressed button number, "1" to "4"; a title with no matching branch
		// does nothing.
		switch(strArrArg[0].ToString()) {	// QuestionMenuのボタンのNumを参照
			case "1":	// 1ボタン目を押したらの処理
				// 設問後の処理
				// 選択肢の内容によってpower減少変更~~~~~~~~~~~~~~~~~~~~~~~
				if(strQuestionName == "-紅心女王對白兔屬於-") {
					fDownPower = -0.2f;
					ctrlTalk(81,true,true);
				}else if(strQuestionName == "―證言是否有矛盾？―") {
					fDownPower = -0.15f;
					ctrlTalk(252,true,true);
				}else if(strQuestionName == "―不可解的部分是―") {
					// All four answers to this question lead to talk 259; only answer 2 also sets
					// bHakkenJikokuTrue.
					fDownPower = -0.15f;
					ctrlTalk(259,true,true);
				}else if(strQuestionName == "―有關紅心女王的證詞―") {
					fDownPower = -0.2f;
					// Choosing "有矛盾" locks the third stage into talk 335 until answer 2 clears the
					// flag.
					bHeartJyououMujyun = true;
					ctrlTalk(331,true,true);
				}else if(strQuestionName == "―從校舍出來時帶著手套的原因是？―") {
					fDownPower = -0.2f;
					ctrlTalk(537,true,true);
				}
				else if(strQuestionName == "―紅心女王想要隱藏的事情是―") {
					fDownPower = -0.2f;
					ctrlTalk(691,true,true);
				}
				break;
			case "2":	// 2ボタン目を押したらの処理
				// 設問後の処理
				// 選択肢の内容によってpower減少変更
				if(strQuestionName == "-紅心女王對白兔屬於-") {
					fDownPower = -0.2f;
					ctrlTalk(102,true,true);
				}else if(strQuestionName == "―證言是否有矛盾？―") {
					fDownPower = -0.15f;
					ctrlTalk(239,true,true);
				}else if(strQuestionName == "―不可解的部分是―") {
					fDownPower = -0.15f;
					ctrlTalk(259,true,true);
					bHakkenJikokuTrue = true;
				}else if(strQuestionName == "―有關紅心女王的證詞―") {
					fDownPower = -0.2f;
					bHeartJyououMujyun = false;
					ctrlTalk(348,true,true);
				}else if(strQuestionName == "―從校舍出來時帶著手套的原因是？―") {
					fDownPower = -0.2f;
					ctrlTalk(571,true,true);
				}
				else if(strQuestionName == "―紅心女王想要隱藏的事情是―") {
					fDownPower = -0.2f;
					ctrlTalk(796,true,true);
				}
				break;
			case "3":	// 3ボタン目を押したらの処理
				// 設問後の処理
				if(strQuestionName == "-紅心女王對白兔屬於-") {
					fDownPower = -0.2f;
					ctrlTalk(146,true,true);
				}else if(strQuestionName == "―不可解的部分是―") {
					fDownPower = -0.15f;
					ctrlTalk(259,true,true);
				}else if(strQuestionName == "―從校舍出來時帶著手套的原因是？―") {
					fDownPower = -0.2f;
					// This answer also charges the gauge directly, by min(0.2, fill), before talk
					// 549.
					float powerBar = GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount;
					if(0.2 >= powerBar) {
						GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= powerBar;
					} else {
						GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.2f;
					}
					ctrlTalk(549,true,true);
				}
				break;
			case "4":	// 4ボタン目を押したらの処理
				// 設問後の処理
					if(strQuestionName == "-紅心女王對白兔屬於-") {
					fDownPower = -0.2f;
					ctrlTalk(122,true,true);
				}else if(strQuestionName == "―不可解的部分是―") {
					fDownPower = -0.15f;
					ctrlTalk(259,true,true);
				}
				break;
		}
	}
	
	/// <summary>
	/// SetTalkSaveメソッド
	/// </summary>
	/// <param name="strSaveFlg">SAVE Flg格納</.param>
	/// <param name="iTalkNum">Talk Num格納</.param>
	protected override void setTalkSave(string strSaveFlg, int iTalkNum) {
		// Only the flag "1" saves anything; any other value is ignored.
		switch(strSaveFlg) {	// "1"を渡されたときセーブ
			case "1":
				PPManager.instance.setPPTalk(iTalkNum);
				float fPpPowerTmp = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount;
				// The hidden gauge value is rounded to two decimals before saving, so 0.456 is
				// saved as 0.46.
				fPpPowerTmp = (float)System.Math.Round(fPpPowerTmp, 2);
				PPManager.instance.setPPPower(fPpPowerTmp);
				break;
		}
	}
	
	/// <summary>
	/// setNormalMessagebox関数するときにチェックマークリセット
	/// </summary>
	protected override void resetTalkMenuOpt() {
		// チェックマークをリセット
		GameObject.Find("Check1").GetComponent<UISprite>().enabled = false;
		// Clears all four answer check marks before a normal message box is shown.
		GameObject.Find("Check2").GetComponent<UISprite>().enabled = false;
		GameObject.Find("Check3").GetComponent<UISprite>().enabled = false;
		GameObject.Find("Check4").GetComponent<UISprite>().enabled = false;
	}
	#endregion

	#region ギミック関連
	/// <summary>
	/// アイテムステータス
	/// </summary>
	protected override void setItemText(string itemName) {
		// テキストObjの格納
		if(uilZmFileLabelDetail == null) {
			// Lazily enables and caches the shared detail label; destroyZmItem nulls the cache
			// again.
			GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
			uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
		}
		// テキスト
		switch(itemName) {
			case "Item1":
				uilZmFileLabelDetail.text = "我上學時使用的書包，裡面裝著課本跟辭典。";
				break;
			case "Item2":
				uilZmFileLabelDetail.text = "這些是我的文具。有自動鉛筆、橡皮擦、圓規等。";
				break;
			case "Item3":
				uilZmFileLabelDetail.text = "這是犯案時使用的凶器，非常容易入手，上面未發現任何指紋。";
				break;
			case "Item4":
				uilZmFileLabelDetail.text = "這是東校舍視聽教室的現場照片。";
				// Items whose case sets a bItemDetailPic flag get a picture-detail button from
				// setPicDetail.
				bItemDetailPic4 = true;
				break;
			case "Item5":
				uilZmFileLabelDetail.text = "推定死亡時間為16點10分至18點20分。";
				break;
			case "Item6":
				uilZmFileLabelDetail.text = "這是東校舍視聽教室的備用鑰匙，上面的指紋應該是屬於雙胞胎的。";
				break;
			case "Item7":
				uilZmFileLabelDetail.text = "案發當日，我跟柴郡貓有在午休跟下課後簽到。";
				bItemDetailPic7 = true;
				break;
			case "Item8":
				uilZmFileLabelDetail.text = "5只烏鴉代表「辛苦了」，這是惡作劇犯留下的東西。";
				break;
			case "Item9":
				uilZmFileLabelDetail.text = "這是電腦列印的圖書借閱記錄";
				bItemDetailPic9 = true;
				break;
			case "Item10":
				uilZmFileLabelDetail.text = "這是我的學生手冊。";
				bItemDetailPic10 = true;
				break;
			case "Item11":
				uilZmFileLabelDetail.text = "積滿灰塵的地面，新留下的大腳印下，有很多略小的腳印。";
				bItemDetailPic11 = true;
				break;
			case "Item12":
				uilZmFileLabelDetail.text = "這是巨型烏鴉會的卡片。";
				bItemDetailPic12 = true;
				break;
			case "Item13":
				uilZmFileLabelDetail.text = "這應該是雙胞胎畫的學校示意圖，雖然潦草但一定沒有錯。";
				bItemDetailPic13 = true;
				break;
			case "Item14":
				uilZmFileLabelDetail.text = "這是在中庭排水口發現的手套，上面沾有少量血跡…";
				break;
			case "Item15":
				uilZmFileLabelDetail.text = "這是在川堂發現的掃把，應該是誰忘記收起來了吧。";
				break;
			case "Item16":
				uilZmFileLabelDetail.text = "這是在中庭發現的手機，究竟是誰的呢？";
				break;
			case "Item17":
				uilZmFileLabelDetail.text = "教室中張貼著本月並非壽星的同學名單。";
				bItemDetailPic17 = true;
				break;
			case "Item18":
				uilZmFileLabelDetail.text = "這是瘋帽子檢察官提供的。東校舍唯一的出入口資料。";
				bItemDetailPic18 = true;
				break;
			case "Item19":
				uilZmFileLabelDetail.text = "從瘋帽子那裡拿到的白兔的手機。";
				bItemDetailPic19 = true;
				break;
		}
	}

	/// <summary>
	/// 人物ステータス
	/// </summary>
	protected override void setCharaText(string charaName) {
		// テキストObjの格納
		if(uilZmFileLabelDetail == null) {
			GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
			uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
		}
		// From Stg5 on, the character title labels are looked up by name each time.
		if(AppManager.instance.iChallengeStgNum >= (int)Stg_Num.Stg5) {
			goZmFileLabelTitle = GameObject.Find("ZmCharaLabelTitle");
			goZmFileLabelTitle2 = GameObject.Find("ZmCharaLabelTitle2");
		}
		// テキスト
		switch(charaName) {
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
			case "Chara66":
				uilZmFileLabelDetail.text = "這神出鬼沒的孩子，到底是什麼人呢…";
				break;
		}
	}

	/// <summary>
	/// 事件発生時必ず見せたい画像をセットする
	/// </summary>
	protected override void setPicDetail(string itemName) {
		// The button is found once and then reused.
		if(goZmItemPicDetail == null) {
			goZmItemPicDetail = GameObject.Find("ZmPicDetailButton");
		}
		// The button shows only for an item whose text has already set its flag; every other item
		// hides and disables it.
		if((bItemDetailPic4 && (itemName == "Item4"))
			|| (bItemDetailPic7 && (itemName == "Item7"))
		   || (bItemDetailPic9 && (itemName == "Item9"))
			|| (bItemDetailPic10 && (itemName == "Item10"))
		   || (bItemDetailPic11 && (itemName == "Item11"))
			|| (bItemDetailPic12 && (itemName == "Item12"))
		   || (bItemDetailPic13 && (itemName == "Item13"))
			|| (bItemDetailPic17 && (itemName == "Item17"))
		   || (bItemDetailPic18 && (itemName == "Item18"))
			|| (bItemDetailPic19 && (itemName == "Item19"))) {
			goZmItemPicDetail.GetComponent<UISprite>().enabled = true;
			goZmItemPicDetail.GetComponent<BoxCollider>().enabled = true;
		} else {
			goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
			goZmItemPicDetail.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// 犯行現場の写真を閲覧
	/// </summary>
	protected override void showPicDetail() {
		AudioManager.instance._Play("button");
		// The current depth is saved first so resetPicDetail can restore it, then the gray screen
		// is lifted to 6004 behind the picture.
		iGrayScreenDepth = GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth;
		if(goGrayScreen == null) {
			goGrayScreen = GameObject.Find("GrayScreen(Clone)");
		}
		goGrayScreen.GetComponent<UISprite>().depth = 6004;
		// Only items with a PicDetail prefab create a picture; other selections raise the gray
		// screen only.
		switch(strItemSelectNum) {
			case "Item4":
				setMiddleObj("ZmItem4PicDetail", ref goZmItemTmp);
				break;
			case "Item7":
				setMiddleObj("ZmItem7PicDetail", ref goZmItemTmp);
				break;
			case "Item9":
				setMiddleObj("ZmItem9PicDetail", ref goZmItemTmp);
				break;
			case "Item10":
				setMiddleObj("ZmItem10PicDetail", ref goZmItemTmp);
				break;
			case "Item11":
				setMiddleObj("ZmItem11PicDetail", ref goZmItemTmp);
				break;
			case "Item12":
				setMiddleObj("ZmItem12PicDetail", ref goZmItemTmp);
				break;
			case "Item13":
				setMiddleObj("ZmItem13PicDetail", ref goZmItemTmp);
				break;
			case "Item17":
				setMiddleObj("ZmItem17PicDetail", ref goZmItemTmp);
				break;
			case "Item18":
				setMiddleObj("ZmItem18PicDetail", ref goZmItemTmp);
				break;
			case "Item19":
				setMiddleObj("ZmItem19PicDetail", ref goZmItemTmp);
				break;
		}
	}
	protected override void resetPicDetail() {
		AudioManager.instance._Play("cancel");
		// Undoes showPicDetail: removes the picture and puts the gray screen back to its saved
		// depth.
		Destroy(goZmItemTmp);
		goZmItemTmp = null;
		GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth = iGrayScreenDepth;
	}
	#endregion

	#region 個別メソッド
	/// <summary>
	/// Shared pattern: fade in, wait fTime, fade out, wait fTime, then open the next talk. Called
	/// with 2.8, talk 54 starts about 5.6 seconds later.
	/// </summary>
	protected override IEnumerator scFadePackToTalk(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		// Both court overlays are turned on during the black frame, matching what setPlace(int)
		// shows for saves past talk 53.
		goBgSaiban.transform.FindChild("bg_saiban1").GetComponent<UISprite>().enabled = true;
		goBgSaiban.transform.FindChild("bg_saiban2").GetComponent<UISprite>().enabled = true;
		yield return new WaitForSeconds(fTime);
		ctrlTalk(54,true,true);
	}
	protected override IEnumerator scFadePackToTalk2(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(224,true,true);
	}
	/// <summary>
	/// No fade here; it only waits 0.1 seconds before talk 297.
	/// </summary>
	protected override IEnumerator scFadePackToTalk3(float fTime) {
		yield return new WaitForSeconds(fTime);
		ctrlTalk(297,true,true);
	}
	/// <summary>
	/// Same target talk as scFadePackToTalk5, but with 2-second tweens instead of 3.
	/// </summary>
	protected override IEnumerator scFadePackToTalk4(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 2.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 2.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(314,true,true);
	}	
	protected override IEnumerator scFadePackToTalk5(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(314,true,true);
	}
	protected override IEnumerator scFadePackToTalk6(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(453,true,true);
	}
	protected override IEnumerator scFadePackToTalk7(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(624,true,true);
	}
	/// <summary>
	/// Scene move. During the black frame the lingering fade-in clone is destroyed and Bg03 is
	/// loaded. iNowBg is set to 3 so a save here reloads the right background.
	/// </summary>
	protected IEnumerator scToTaikukan1(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		Destroy(GameObject.Find("BlackFadeInNoDes(Clone)"));
		setBottomObj("Bg_still/Bg03", ref goBgSaiban);
		iNowBg = 3;
		// Depth 3 keeps the new background behind the talk UI.
		goBgSaiban.GetComponent<UISprite>().depth = 3;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(707,true,true);
	}
	protected IEnumerator scToTaikukan2(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		Destroy(GameObject.Find("BlackFadeInNoDes(Clone)"));
		setBottomObj("Bg_still/Bg03", ref goBgSaiban);
		iNowBg = 3;
		goBgSaiban.GetComponent<UISprite>().depth = 3;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(859,true,true);
	}
	protected IEnumerator scToSaiban1(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		// The old background is destroyed before the replacement is loaded into the same field.
		Destroy(goBgSaiban);
		goBgSaiban = null;
		setBottomObj("Bg_still/Bg12", ref goBgSaiban);
		// The returning court background hides the bg_saiban1 overlay.
		goBgSaiban.transform.FindChild("bg_saiban1").gameObject.SetActive(false);
		iNowBg = 12;
		goBgSaiban.GetComponent<UISprite>().depth = 3;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(721,true,true);
	}
	protected IEnumerator scToSaiban2(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		Destroy(goBgSaiban);
		goBgSaiban = null;
		setBottomObj("Bg_still/Bg12", ref goBgSaiban);
		goBgSaiban.transform.FindChild("bg_saiban1").gameObject.SetActive(false);
		iNowBg = 12;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(874,true,true);
	}
	protected IEnumerator scToSyoukouguti1(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		Destroy(goBgSaiban);
		goBgSaiban = null;
		// Sepia masks are switched on for the entrance scene; scToKyousitu1 and scToKyousitu2
		// switch them off.
		GC_GameManager.goSepiaMask.SetActive(true);
		GC_GameManager.goSepiaMask2.SetActive(true);
		setBottomObj("Bg_still/Bg06", ref goBgSaiban);
		iNowBg = 6;
		goBgSaiban.GetComponent<UISprite>().depth = 3;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(742,true,true);
	}
	protected IEnumerator scToSyoukouguti2(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		Destroy(goBgSaiban);
		goBgSaiban = null;
		GC_GameManager.goSepiaMask.SetActive(true);
		GC_GameManager.goSepiaMask2.SetActive(true);
		setBottomObj("Bg_still/Bg06", ref goBgSaiban);
		iNowBg = 6;
		goBgSaiban.GetComponent<UISprite>().depth = 3;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(959,true,true);
	}
	/// <summary>
	/// No fade-in here: the fade-in object is destroyed and the fade-out is pushed to depth 69
	/// before talk 936.
	/// </summary>
	protected IEnumerator scJyououKatariEnd(float fTime) {
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		Destroy(goSceneFadeIn);
		goSceneFadeIn = null;
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		goSceneFadeOut.GetComponent<UISprite>().depth = 69;
		yield return new WaitForSeconds(fTime);
		ctrlTalk(936,true,true);
	}
	protected IEnumerator scToKyousitu1(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		// Adds the eyelid widget before the classroom background replaces the current one.
		setMiddleObj("MabutaWidget");
		Destroy(goBgSaiban);
		goBgSaiban = null;
		GC_GameManager.goSepiaMask.SetActive(false);
		GC_GameManager.goSepiaMask2.SetActive(false);
		setBottomObj("Bg_still/Bg01", ref goBgSaiban);
		iNowBg = 1;
		goBgSaiban.GetComponent<UISprite>().depth = 3;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(765,true,true);
	}
	protected IEnumerator scToKyousitu2(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		setBottomObj("MabutaWidget");
		Destroy(goBgSaiban);
		goBgSaiban = null;
		GC_GameManager.goSepiaMask.SetActive(false);
		GC_GameManager.goSepiaMask2.SetActive(false);
		setBottomObj("Bg_still/Bg01", ref goBgSaiban);
		iNowBg = 1;
		goBgSaiban.GetComponent<UISprite>().depth = 3;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(980,true,true);
	}
	/// <summary>
	/// Clears the background and returns to talk 691, the same talk that answer 1 of the last
	/// question leads to.
	/// </summary>
	protected IEnumerator scToFirstStory(float fTime) {
		setFadeIn();		// 黒フェードを入れる
		startFadeIn();		// フェードイン開始
		goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードインの時間
		yield return new WaitForSeconds(fTime);
		Destroy(goBgSaiban);
		goBgSaiban = null;
		setFadeOut();		// 黒フェードを出す
		startFadeOut();		// フェードアウト開始
		goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;		// フェードアウトの時間
		yield return new WaitForSeconds(fTime);
		ctrlTalk(691,true,true);
	}
	
	protected override void loadTalk() {
		// 最後に読んだ会話をロード（未読前トーク用）
		for(int i = 0; i < iMaxSavePoint.Length; i++) {
			// Keys are "Talk" plus the save point number; a value of 0 is treated as no save.
			int iLoadLastNumTmp = PPManager.instance.getPPTalk("Talk" + iMaxSavePoint[i]);
			if(iLoadLastNumTmp != 0) {
				iTalkSaveLastNum = iLoadLastNumTmp;
			}
		}
		// If the resumed talk's flag column is empty, null or "StgEnd", the method returns without
		// replaying it, and StartStg still loads the background.
		if(strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == string.Empty || strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == null || strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == "StgEnd") {
			return;
		}
		// Replays the saved talk, then grays the save button and blocks the menu behind the mask.
		ctrlTalk(iTalkSaveLastNum,true,true);
		setButtonColorGray();
		GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// 間違えたStateの関数をOption
	/// </summary>
	protected override void setWrongModeAnsOpt() {
		// Default penalty. It is replaced by +0.05 when bTriggerPoint is set.
		fDownPower = -0.05f;	// Power 5% ⤵
		// 間違ための設定
		if(uisWrongModeOkButton == null) {
			uisWrongModeOkButton = goWrongModeTap.GetComponent<UISprite>();
		}
		uisWrongModeOkButton.spriteName = "Button_OK_off";
		if(goWrongModeTap != null) {
			goWrongModeTap.GetComponent<UISprite>().enabled = false;
			goWrongModeTap.GetComponent<BoxCollider>().enabled = false;
		}
		uilWrongModeTitle.GetComponent<UILabel>().enabled = false;
		#region お断線
		// bTriggerPoint is set by setWrongModeTrue; the two outcomes continue at talk 132 or talk
		// 207.
		if(bTriggerPoint) {
			fDownPower = 0.05f;	// Power 5% ⤴
			Destroy(goWrongModeBg);
			goWrongModeBg = null;
			ctrlTalk(132,true,true);
		} else {
			Destroy(goWrongModeBg);
			goWrongModeBg = null;
			ctrlTalk(207,true,true);
		}
		#endregion
	}

	/// <summary>
	/// 鉛筆で書いた字は曖昧なので、鉛筆を顔反応に持っていったやつのNumを止める
	/// </summary>
	protected override void chkItemSelected() {	//今のところ外から
		// Once Chara5 has been presented, its icon in the character menu is disabled and darkened
		// to 70,70,70.
		if(bChara5Use && bPersonMenuActive) {
			GameObject.Find("Chara5icon(Clone)").GetComponent<BoxCollider>().enabled = false;
			GameObject.Find("Chara5icon(Clone)").GetComponent<UISprite>().color = new Color32(70,70,70,255);
		}
	}

	private void resetItemUseflg() {
	}

	/// <summary>
	/// Charges the gauge when the File menu opens. The first two checks exclude each other through
	/// bFiveTeiji. The third is checked on its own, except that the bChara5Use return also skips
	/// it.
	/// </summary>
	private void setPowerFileMenu() {
		float powerBar = GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount;
		if(bFourTeiji && bFiveTeiji && !bSixTeiji && !bSevenTeiji) {
			fDownPower = -0.2f;
			if(0.2f >= powerBar) {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= powerBar;
			} else {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.2f;
			}
		}
		if(bFourTeiji && !bFiveTeiji && !bSixTeiji && !bSevenTeiji) {
			fDownPower = -0.2f;
			// After Chara5 has been used in the fifth stage, opening the menu no longer costs
			// power; fDownPower is still set to -0.2.
			if(bChara5Use) {
				return;
			}else{
				if(0.2f >= powerBar) {
					GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= powerBar;
				} else {
					GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.2f;
				}
			}
		}
		// One-shot charge after a wrong presentation in the first stage, cleared right away.
		if(bFirstFileMenuSaiban) {
			fDownPower = -0.2f;
			if(0.2f >= powerBar) {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= powerBar;
			} else {
				GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.2f;
			}
			bFirstFileMenuSaiban = false;
		}
	}

	/// <summary>
	/// GAMEOVER
	/// </summary>
	protected override void setGameOver(string strGameOverNum) {
		// "1" hides the gauge and plays talk 1022; "2" plays talk 1037; any other value only sets
		// the flag.
		bGameOverTextStart = true;
		if(strGameOverNum == "1") {//制限時間
			GC_GameManager.goPowerGaugeHide.SetActive(false);
			ctrlTalk(1022,true,true);
		} else if(strGameOverNum == "2") {//ミス選択
			ctrlTalk(1037,true,true);
		}
	}

	/// <summary>
	/// 間違った場合の処理なのだが… TF混ざってる
	/// </summary>
	protected override void setWrongModeTrue() {
		// Prepares the wrong-mode panel and sets bTriggerPoint, which setWrongModeAnsOpt later
		// checks.
		fDownPower = 0.05f;	// Power 5% ↑？
		setWrongUseObj();
		setWrongModePos();
		uisWrongModeOkButton.spriteName = "Button_Tap";
		uisWrongModeOkButton.GetComponent<UISprite>().enabled = true;
		uisWrongModeOkButton.GetComponent<BoxCollider>().enabled = true;
		uilWrongModeTitle.GetComponent<UILabel>().enabled = true;
		bTriggerPoint = true;
		// Disables the Bg01 collider while the wrong-mode panel is up.
		GameObject.Find("Bg01").GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// 一定時間後に会話を始める
	/// </summary>
	protected IEnumerator scClowTalkStart(float fTime) {
		// Delayed start of talk 397, for callers that need a pause first.
		yield return new WaitForSeconds(fTime);
		ctrlTalk(397, true, true);
	}
	
	/// <summary>
	/// 一定時間後に会話を始める
	/// </summary>
	protected IEnumerator scClowTalkStart2(float fTime) {
		// Delayed start of talk 407.
		yield return new WaitForSeconds(fTime);
		ctrlTalk(407, true, true);
	}

	/// <summary>
	/// resetToFileMenuOption
	/// </summary>
	protected override void resetToFileMenuOpt() {
		// Reverses the search mode hiding done in setFileMenuOpt and grays two buttons.
		if(bSearchMode) {
			GC_GameManager.goThinkButton.GetComponent<UISprite>().enabled = true;
			GC_GameManager.goThinkTitleText.GetComponent<UILabel>().enabled = true;

			// 探索表示を戻す
			GameObject.Find("SearchText").GetComponent<UISprite>().enabled = true;
			setTwoButtonColorGray();
		}
	}

	/// <summary>
	/// setEndTalkOption(獲得Item筋)
	/// </summary>
	protected override void setEndTalkGetItem(string[] strArrArg) {
		// Finishing talk 268 grants Item10 through ctrlGetItem. int.Parse throws if the talk
		// number is not numeric.
		if(int.Parse(strArrArg[0]) == 268) {	// 呼んだ会話なのか白兎の日記
			ctrlGetItem("Item10");
		}
	}
	/// <summary>
	/// setEndTalkOption(endTalk)
	/// </summary>
	protected override void setEndTalkSpecialProcessing(string[] strArrArg) {
		// The talk window is hidden at every talk end, before the per-talk dispatch.
		GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		if(strArrArg[0] == "42") {
			// If the background field is empty, the Bg12 clone is looked up by name before resetBg
			// and the fade.
			if(goBgSaiban == null){
				goBgSaiban = GameObject.Find("Bg12(Clone)");
			}
			resetBg();
			StartCoroutine("scFadePackToTalk", 2.8f);
		} else if(strArrArg[0] == "214" || strArrArg[0] == "246" || strArrArg[0] == "279"){
			// Ending at talk 214, 246 or 279 clears the second stage flag again before the
			// recording scene.
			bSecondTeiji = false;	// 白兎の足取りの説明
			StartCoroutine("scFadePackToTalk2", 2.8f);	//遺体発見の録音パート
		} else if(strArrArg[0] == "285" || strArrArg[0] == "291"){
			StartCoroutine("scFadePackToTalk3", 0.1f);	//白兎すでに死亡
		} else if(strArrArg[0] == "306"){
			StartCoroutine("scFadePackToTalk4", 1.8f);	//聴取録音パート修正完了
		} else if(strArrArg[0] == "342" || strArrArg[0] == "363"){
			StartCoroutine("scFadePackToTalk5", 2.8f);	//あなたの選択はへ戻す
		} else if(strArrArg[0] == "444"){
			StartCoroutine("scFadePackToTalk6", 2.8f);	//聴取録音パート修正
		} else if(strArrArg[0] == "617"){
			StartCoroutine("scFadePackToTalk7", 2.8f);	//行くことを決めたら、へ戻す
		} else if(strArrArg[0] == "700"){
			StartCoroutine("scToTaikukan1", 2.8f);	//体育館倉庫へ移動
		} else if(strArrArg[0] == "714"){
			StartCoroutine("scToSaiban1", 2.8f);	//裁判場へ戻す
		} else if(strArrArg[0] == "735"){
			StartCoroutine("scToSyoukouguti1", 2.8f);	//校舎出入口へ移動
		} else if(strArrArg[0] == "758"){
			StartCoroutine("scToKyousitu1", 2.8f);		//犯罪現場へ移動
		} else if(strArrArg[0] == "852"){
			StartCoroutine("scToTaikukan2", 2.8f);	//体育館倉庫再移動
		} else if(strArrArg[0] == "866"){
			StartCoroutine("scToSaiban2", 2.8f);	//裁判場へ戻す
		} else if(strArrArg[0] == "928"){	//校舎出口発見後ナレーション→犯行現場で再説明
			StartCoroutine("scJyououKatariEnd", 2.8f);	
		} else if(strArrArg[0] == "953"){
			StartCoroutine("scToSyoukouguti2", 2.8f);	//校舎出入口へ移動
		} else if(strArrArg[0] == "975"){
			StartCoroutine("scToKyousitu2", 2.8f);		//犯罪現場へ移動
		} else if(strArrArg[0] == "812"){
			StartCoroutine("scToFirstStory", 2.8f);	//1pに戻る
		} else if(strArrArg[0] == "543"){
			// Talk 543 leads to scGameOver, which opens talk 1022 after 0.1 seconds.
			StartCoroutine("scGameOver", 0.1f);		//ゲームオーバー
		}
	}

	/// <summary>
	/// 喋れないキャラを return します
	/// </summary>
	protected override void setEndTalkAfterChara() {
		// Falls back to the file selection when no responding character is set.
		if(strCharaNumTmp == null && strFileNum != null) {
			strCharaNumTmp = strFileNum;		// 応答するTalk
		}
		GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
		// Spawns or removes the character object so it matches strCharaName after the talk.
		if(goChara == null && strCharaName != null) {
			setBottomObj("Chara/" + strCharaName,ref goChara);
		} else if(goChara != null && strCharaName == null) {
			Destroy(goChara);
			goChara = null;
		}
	}

	/// <summary>
	/// Mask.出入るようにする
	/// </summary>
	protected override IEnumerator scFileMask(float fTime) {
		// Raises the mask to 1203 for fTime, then drops it to 69.
		GC_GameManager.goMask.GetComponent<UISprite>().depth = 1203; 	// Pos y ?
		yield return new WaitForSeconds(fTime);
		GC_GameManager.goMask.GetComponent<UISprite>().depth = 69; 		// Pos y ?
	}
	
	/// <summary>
	/// Itemを格納
	/// </summary>
	protected void setAddFile() {
		// Preloaded list for a new play: 18 items (Item16 absent) and 10 characters. List.Add does
		// not check for duplicates; StartStg calls this only on a new play.
		listItem.Add("Item1");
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
		listItem.Add("Item17");
		listItem.Add("Item18");
		listItem.Add("Item19");

		listChara.Add("Chara1");
		listChara.Add("Chara3");
		listChara.Add("Chara4");
		listChara.Add("Chara5");
		listChara.Add("Chara6");
		listChara.Add("Chara9");
		listChara.Add("Chara10");
		listChara.Add("Chara11");
		listChara.Add("Chara12");
		listChara.Add("Chara13");

		// セーブ------------------------
		PPManager.instance.setPPHaveItem("1",1);
		PPManager.instance.setPPHaveItem("2",2);
		PPManager.instance.setPPHaveItem("3",3);
		PPManager.instance.setPPHaveItem("4",4);
		PPManager.instance.setPPHaveItem("5",5);
		PPManager.instance.setPPHaveItem("6",6);
		PPManager.instance.setPPHaveItem("7",7);
		PPManager.instance.setPPHaveItem("8",8);
		PPManager.instance.setPPHaveItem("9",9);
		PPManager.instance.setPPHaveItem("10",10);
		PPManager.instance.setPPHaveItem("11",11);
		PPManager.instance.setPPHaveItem("12",12);
		PPManager.instance.setPPHaveItem("13",13);
		PPManager.instance.setPPHaveItem("14",14);
		PPManager.instance.setPPHaveItem("15",15);
		PPManager.instance.setPPHaveItem("17",17);
		PPManager.instance.setPPHaveItem("18",18);
		PPManager.instance.setPPHaveItem("19",19);

		PPManager.instance.setPPHaveChara("1",1);
		PPManager.instance.setPPHaveChara("3",3);
		PPManager.instance.setPPHaveChara("4",4);
		PPManager.instance.setPPHaveChara("5",5);
		PPManager.instance.setPPHaveChara("6",6);
		PPManager.instance.setPPHaveChara("9",9);
		PPManager.instance.setPPHaveChara("10",10);
		PPManager.instance.setPPHaveChara("11",11);
		PPManager.instance.setPPHaveChara("12",12);
		PPManager.instance.setPPHaveChara("13",13);
	}
	/// <summary>
	/// 桜月対応。雪海side
	/// </summary>
	protected override string setForSangatuTaiou() {
		// Chara66 is the id setCharaText has text for.
		return "Chara66";
	}

	/// <summary>
	/// Delayed route to the same game-over talk 1022 that setGameOver uses for "1".
	/// </summary>
	protected IEnumerator scGameOver(float fTime){
			yield return new WaitForSeconds(fTime);
			ctrlTalk(1022,true,true);
	}
	
	/// <summary>
	/// タイトルに行く
	/// </summary>
	protected override void setEndStg() {
		setAllNotActive(true);
		// The clear record only moves up. Clearing stage 7 with a recorded 6 saves 7, then the
		// challenge stage becomes 8.
		if(PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
			PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
		}

		AppManager.instance.iChallengeStgNum++;
		PPManager.instance.setPP("ChallengeStgNum", AppManager.instance.iChallengeStgNum);

		// Removing "Start" from PlayerPrefs drops the in-stage start marker before scEndStg runs 6
		// seconds later.
		PlayerPrefs.DeleteKey("Start");

		StartCoroutine("scEndStg", 6.0f);
	}
	#endregion
}
