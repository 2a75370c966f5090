/*
 * Runs one stage of a point-and-click investigation. It restores progress from PPManager, builds
 * the current room with its character and tappable background objects, and turns each tap, talk
 * choice, item or character shown, and finished script row into the next script row through
 * ctrlTalk or ctrlCommon. StartStg either resumes from the last saved talk row or seeds a new
 * game, while setMoveMenuPlace, movePlaceOpt, setPlace and scMoveStg rebuild a room on each move
 * and spend the action gauge. A large set of flags (topics talked, items used, think stages, first
 * visits) is shared by the talk menu, balloon, file menu and event checks, and most of them are
 * mirrored into PPManager so a reload restores them. The end-of-talk and end-of-common callbacks
 * run in a fixed order: grant items, restore the room character, re-enable buttons, then check
 * events and think stages.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using MyLib;

public class Stg6 : StgBase
{
    /// <summary>
    /// Talk rows that act as save points for this stage. setTalkSave stores the row it is given
    /// when that row is in this list and deletes every other entry, so it leaves at most one
    /// stored; a row not in the list leaves none. loadTalk walks the list in order and keeps the
    /// last stored value it finds. The final entry, 840, is also the row setGameOver plays, and
    /// StartStg marks the player dead when 840 is the resumed row. Example: saving at 327 stores
    /// 327 and deletes the other 26 entries.
    /// </summary>
    private int[] iMaxSavePoint = new int[] {1, 47, 75, 115, 147, 156, 163, 213, 225, 230, 327, 335, 435, 471, 478, 488, 503, 509, 620, 659, 707, 714, 765, 773, 799, 822, 840};

    // 背景
    private GameObject goBg01;
    /// <summary>
    /// Cached background roots, looked up by their clone names the first time a room method needs
    /// them and reused afterwards. goBg07 is also used by scEventStart1 and setEndCommonOption to
    /// show or hide the phone child and to open the drain.
    /// </summary>
    private GameObject goBg07;

    // 基本訊息
    private GameObject goTosyosituPc;
    /// <summary>
    /// Unlike goBg01 and goBg07, these two are looked up again on every visit to their room.
    /// setEndCommonOption relies on goSyoukougutiHouki having been set by setPlace in room 6 before
    /// row 255 hides the broom child through it.
    /// </summary>
    private GameObject goSyoukougutiHouki;

    // アイテムを入手したどうか
    private bool bItem7Get;
    private bool bItem8Get;
    private bool bItem9Get;
    /// <summary>
    /// bItem10Get and bItem19Get make the grants of Item10 after row 268 and Item19 at row 471
    /// happen once while this object lives. They are not restored from PPManager; after a reload,
    /// the duplicate check in ctrlGetItem still stops an item from being filed twice.
    /// </summary>
    private bool bItem10Get;
    private bool bItem11Get;
    private bool bItem18Get;
    private bool bItem19Get;

    // アイテムを使ったどうか
    private bool bItem12Use;
    /// <summary>
    /// bItem16Use, bItem17Use and bItem19Use are restored in StartStg and set in
    /// setUseItemCharaAction when the item is shown to the right character. They gate talk titles,
    /// tick marks, the balloon, gauge charges and the stage's final condition in scMoveStg.
    /// </summary>
    private bool bItem16Use;
    private bool bItem17Use;
    private bool bItem19Use;

    // キャラを使ったどうか
    private bool bChara9Use;

    // シナリオ
    private bool bScTalkStart;
    private bool bScMoveKyousitu;

    // アイテムをファイルから読み込み
    private bool bUseItem11FromLastFile;
    private bool bUseItem12FromLastFile;

    // Teijiように
    private GameObject goItemSelectedObj;

    /// <summary>
    /// Holds the overlay still that setEndTalkSpecialProcessing puts up after row 68. After row 84
    /// it is destroyed and reused for a second still, and scKaisouRouka destroys both this still
    /// and goBlackScreenRoom before it switches the background to room 2.
    /// </summary>
    private GameObject goBgKabin;
    private GameObject goBlackScreenRoom;

    /// <summary>
    /// Question label text captured by setQuestionAns. It is compared with the row-407 question
    /// that setQuestionMenuOption writes, so answers 1 and 2 lead to a row only while that question
    /// is showing.
    /// </summary>
    private string strQuestionName;
    private string strFaceNumTemp;
    private string strFaceTemp;
    private string strBodyNumTemp;
    private string strBodyTemp;
    private string strHandNumTemp;
    private string strHandTemp;

    // キャラの話は会った報告用変数
    private bool bTalk1Chara4Talked;
    private bool bTalk2Chara4Talked;
    private bool bTalk3Chara4Talked;
    private bool bTalk4Chara4Talked;

    /// <summary>
    /// Checked flags stop setChkPanel from enabling the same tick sprite twice while the talk menu
    /// stays open. They are separate from the Talked flags, are never saved, and resetTalkChecked
    /// clears them each time setTalkMenuOpt runs, so the ticks are rebuilt from the Talked flags.
    /// </summary>
    private bool bTalk1Chara4Checked;
    private bool bTalk2Chara4Checked;
    private bool bTalk3Chara4Clicked;
    private bool bTalk4Chara4Clicked;

    private bool bTalk1Chara5Talked;
    private bool bTalk2Chara5Talked;
    private bool bTalk1Chara5Checked;
    private bool bTalk2Chara5Checked;

    private bool bTalk1Chara6Talked;
    private bool bTalk2Chara6Talked;
    private bool bTalk3Chara6Talked;
    private bool bTalk1Chara6Checked;
    private bool bTalk2Chara6Checked;
    private bool bTalk3Chara6Checked;
    /// <summary>
    /// True from the moment Chara6's third topic starts in setCharaTalkThree until setInitEndTalk
    /// clears it at the end of that talk. While it is set, setFileMenuOpt uses gray-screen depth
    /// 60, and showing things to Chara4 no longer triggers rows 135 or 145.
    /// </summary>
    private bool bTalkingTalk3Chara6;

    private bool bTalk1Chara9Talked;
    private bool bTalk2Chara9Talked;
    private bool bTalk3Chara9Talked;
    private bool bTalk4Chara9Talked;
    private bool bTalk1Chara9Checked;
    private bool bTalk2Chara9Checked;
    private bool bTalk3Chara9Checked;
    private bool bTalk4Chara9Checked;

    private bool bTalk1Chara10Talked;
    private bool bTalk2Chara10Talked;
    private bool bTalk3Chara10Talked;
    private bool bTalk1Chara10Checked;
    private bool bTalk2Chara10Checked;
    private bool bTalk3Chara10Checked;

    private bool bTalk1Chara12Talked;
    private bool bTalk2Chara12Talked;
    private bool bTalk3Chara12Talked;
    private bool bTalk1Chara12Checked;
    private bool bTalk2Chara12Checked;
    private bool bTalk3Chara12Checked;

    // 調査メニュー表示用
    private int iItemCount;
    private int iCharaCount;

    // じすを見るボタンを表示用
    private bool bItemDetailPic1;
    /// <summary>
    /// Set by setItemText as each item's description is shown and read by setPicDetail, so the
    /// detail-picture button appears only for items whose text has been shown and which have a
    /// picture case here.
    /// </summary>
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

    // アイテムチェック用
    private GameObject goZmItemTmp;
    /// <summary>
    /// Scratch strings for the number part of an item or character name, such as "16" from
    /// "Item16". They are cleared again as soon as the number has been saved.
    /// </summary>
    private string strItemNumReplace;
    private string strCharaNumReplace;

    // アイテム説明用ラベル
    private UILabel uilZmFileLabelDetail;
    /// <summary>
    /// Cached detail-picture button, found on first use by setPicDetail. destroyZmItem hides its
    /// sprite when the zoom view closes.
    /// </summary>
    private GameObject goZmItemPicDetail;
    /// <summary>
    /// Gray-screen depth saved by showPicDetail before it raises the screen to 6004. resetPicDetail
    /// puts it back, so the two calls must come in pairs.
    /// </summary>
    private int iGrayScreenDepth;

    // 思考用
    private GameObject goThinkCheck;
    /// <summary>
    /// Row the stage resumes from, picked by loadTalk from the save points. StartStg compares it
    /// with 840 right after loadTalk to decide whether the player resumes dead.
    /// </summary>
    private int iTalkSaveLastNum;
    /// <summary>
    /// Think-stage flags per room, restored in StartStg. Within a room a higher stage clears the
    /// lower ones (see setThinkUpdate and chkThinkUpdate), and setThinkCheckPanel shows the
    /// ThinkCheck sprite when any flag for the current room is set.
    /// </summary>
    private bool bThinkKyousituOne;
    private bool bThinkRoukaOne;
    private bool bThinkRoukaTwo;
    private bool bThinkRoukaThree;
    private bool bThinkTaikukanOne;
    private bool bThinkTosyosituOne;
    private bool bThinkTosyosituTwo;
    private bool bThinkSityoukakuOne;
    private bool bThinkSyoukougutiOne;
    private bool bThinkSyoukougutiTwo;
    private bool bThinkNakaniwaOne;

    /// <summary>
    /// Restores every talked, item-use, event and think flag from PPManager, then branches on
    /// iFirstStartFlg. Resuming (StgPlay) rebuilds the room, replays the last save row and checks
    /// ad video state. A new game (NewPlay) files the starting items, puts up room 1, seeds the
    /// save with row 1 and room 1, and starts the opening talk after a delay. Place buttons 2 to 6
    /// are enabled on both paths; button 7 is unlocked later by common row 174.
    /// </summary>
    protected override void StartStg() {
        // BGM・効果音プレロード
        AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("horror_huan", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("horror_usagi", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("horror_inai", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("mystery_aku", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("mystery", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("kinpaku_think", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("youki", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("kanasimi", enumSoundType.BGM, false, 0.3f, true);

        // 会話に行った報告用処理初期化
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
        // Only three item-use flags and the Chara9 use flag are restored; the other use flags keep
        // their default false.
        bItem16Use = PPManager.instance.getPPUseItem("UseItem16");
        bItem17Use = PPManager.instance.getPPUseItem("UseItem17");
        bItem19Use = PPManager.instance.getPPUseItem("UseItem19");
        bChara9Use = PPManager.instance.getPPUseChara("UseChara9");

        // イベント開始状態
        bStartEvent1 = PPManager.instance.getPPEventStatus("Event1");

        // 思考プレイ状態
        bThinkKyousituOne = PPManager.instance.getPPThinkCheck("ThinkKyousitu1");
        bThinkRoukaOne = PPManager.instance.getPPThinkCheck("ThinkRouka1");
        bThinkRoukaTwo = PPManager.instance.getPPThinkCheck("ThinkRouka2");
        bThinkRoukaThree = PPManager.instance.getPPThinkCheck("ThinkRouka3");
        bThinkTaikukanOne = PPManager.instance.getPPThinkCheck("ThinkTaikukan1");
        bThinkTosyosituOne = PPManager.instance.getPPThinkCheck("ThinkTosyositu1");
        bThinkTosyosituTwo = PPManager.instance.getPPThinkCheck("ThinkTosyositu2");
        bThinkSityoukakuOne = PPManager.instance.getPPThinkCheck("ThinkSityoukaku1");
        bThinkSyoukougutiOne = PPManager.instance.getPPThinkCheck("ThinkSyoukouguti1");
        bThinkSyoukougutiTwo = PPManager.instance.getPPThinkCheck("ThinkSyoukouguti2");
        bThinkNakaniwaOne = PPManager.instance.getPPThinkCheck("ThinkNakaniwa1");

        // Must run after the think flags are loaded, because it clears lower stages that a saved
        // higher stage supersedes. Without it, setThinkCheckPanel could act on a stale lower
        // stage.
        setThinkUpdate();

        // ファイルから遊んだ場合
        if (iFirstStartFlg == (int) Stg_Flg.StgPlay) {
            // BGM再生
            AudioManager.instance._Play("tansaku");
            strNowBGM = "tansaku";

            // ロード画面 (loadBg builds the classroom from bScTalkStart, so it is set first)
            bScTalkStart = true;
            loadBg();
            // 会話スタート
            loadTalk();

            // Row 840 is the last save point and the game-over row. When it is the resumed row,
            // bDead makes the next scMoveStg call setGameOver instead of showing the room.
            if (iTalkSaveLastNum == 840) {
                bDead = true;
            }

            chkAdUnityVideo();
        }

        // ざひょ状態
        bAddPlacePanel = true;
        // bAddPlacePanel makes setPlaceButton call setDownButton through chkAddPlacePanel. Buttons
        // 2 to 6 are simply switched on here, while button 7 stays locked until common row 174.
        bPlaceButton2 = true;
        bPlaceButton3 = true;
        bPlaceButton4 = true;
        bPlaceButton5 = true;
        bPlaceButton6 = true;
        // Mask depth is 64 when the talk window is hidden and a character is present, and 79
        // otherwise. The same pair of values is chosen again in setPlace, chkItemUsePossible and
        // setEndTalkAfterChara.
        if (!GC_GameManager.C_TalkObj.goParrent.activeSelf && goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
        } else {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
        }

        // 新規で遊んだ場合
        if (iFirstStartFlg == (int) Stg_Flg.NewPlay) {
            // New-game path. setAddFile fills the file with the starting items and characters, and
            // setPPTalk(1) plus setPPBg(1) give the save a row and room at once, so a reload
            // before the first save point still has something to resume.
            setAddFile();
            iNowBg = 1;
            AudioManager.instance._Play("horror_huan");
            strNowBGM = "horror_huan";
            PPManager.instance.setPPTalk(1);
            PPManager.instance.setPPBg(1);
            // 背景
            setBottomObj("Bg_still/Bg01");

            // 移動するメニュー
            setPlace();

            // 状態を記録
            strThinkStatus = "Step1";
            PPManager.instance.setPPThinkStatus(1);

            // The opening talk starts from scTalkStart after a fixed delay, not right away. The
            // action buttons are grayed here so nothing can be pressed while waiting.
            StartCoroutine("scTalkStart");

            // 初めに、行動値を0にする
            setButtonColorGray();
        } else {
            // Any start that is not a new game treats the opening talk as already done, so
            // setPlace uses the later classroom sprite.
            bScTalkStart = true;
        }
    }

    /// <summary>
    /// Waits seven seconds, then marks the opening talk as started and plays row 1. bScTalkStart is
    /// set before the talk so that any later room rebuild picks the bg_kyousitu_04 sprite.
    /// </summary>
    private IEnumerator scTalkStart() {
        yield return new WaitForSeconds(7.0f);
        bScTalkStart = true;
        ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Opens the move menu and charges the visible gauge 0.05 at once. The hidden gauge catches up
    /// in movePlaceOpt, and that hidden value is what gets saved. Example: with both gauges at
    /// 0.80, this shows 0.75; after the move, movePlaceOpt lowers the hidden gauge to 0.75 and
    /// stores it.
    /// </summary>
    protected override void setMoveMenuPlace() {
        AudioManager.instance._Play("button");
        GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.05f;

        setButtonColorGray();
        setBottomObj("ToMoveStg1");
        setGrayScreen();
        startGrayScreen();
        // The gray screen is found by its clone name and set to depth 67, so it must already
        // exist; setGrayScreen on the line above creates it.
        GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth = 67;

        // 必要としたらボタンを追加
        chkAddPlacePanel();
        setPlaceButton();
        setNowPlacePanel();
    }

    /// <summary>
    /// Finishes a move. It brings the hidden gauge down 0.05 to match the visible one, saves it and
    /// passes it to chkPower, clears all item and character objects of the old room, and then calls
    /// setPlace to set up the new one.
    /// </summary>
    protected override void movePlaceOpt() {
        // The hidden gauge drops only when it differs from the visible one, so a move that was not
        // charged in setMoveMenuPlace does not lose power twice.
        if (GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount != GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount) {
            GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount -= 0.05f;
        }

        float fGetPower = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount;
        PPManager.instance.setPPPower(fGetPower);
        chkPower(fGetPower);

        setInitItem();
        MyMethod.setDestroyTag("ItemBg");
        MyMethod.setDestroyTag("Chara");

        if (goCharaComment != null) {
            goCharaComment.GetComponent<UISprite>().enabled = false;
        }
        // goChara is destroyed and nulled before setPlace, so setPlace's last step sets the mask
        // depth only for a character it spawned itself.
        Destroy(goChara);
        goChara = null;
        setPlace();
    }

    /// <summary>
    /// 必要としたらボタンを追加
    /// </summary>
    protected override void chkAddPlacePanel() {
        if (bAddPlacePanel) {
            setDownButton();
        }
    }

    /// <summary>
    /// Shows the current-room panel for rooms 1 to 4 and disables that room's place-button
    /// collider, so the player cannot pick the room they are already in. Rooms 5 to 7 are handled
    /// the same way in setNowPlacePanelOpt; any other room number does nothing.
    /// </summary>
    protected override void setNowPlacePanel() {
        if (iNowBg <= 4) {
            setBottomObj("NowPlacePanel" + iNowBg);
        }
        switch (iNowBg) {
            case 1: // 教室
                goPlace = GameObject.Find("Place" + iNowBg);
                goPlace.GetComponent<BoxCollider>().enabled = false;
                break;
            case 2:
                goPlace = GameObject.Find("Place" + iNowBg);
                goPlace.GetComponent<BoxCollider>().enabled = false;
                break;
            case 3:
                goPlace = GameObject.Find("Place" + iNowBg);
                goPlace.GetComponent<BoxCollider>().enabled = false;
                break;
            case 4:
                goPlace = GameObject.Find("Place" + iNowBg);
                goPlace.GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }

    /// <summary>
    /// Counterpart of setNowPlacePanel for rooms 5 to 7. Each case shows the panel and disables the
    /// current room's place button.
    /// </summary>
    protected override void setNowPlacePanelOpt() {
        switch (iNowBg) {
            case 5:
                setBottomObj("NowPlacePanel" + iNowBg);
                goPlace = GameObject.Find("Place" + iNowBg);
                goPlace.GetComponent<BoxCollider>().enabled = false;
                break;
            case 6:
                setBottomObj("NowPlacePanel" + iNowBg);
                goPlace = GameObject.Find("Place" + iNowBg);
                goPlace.GetComponent<BoxCollider>().enabled = false;
                break;
            case 7:
                setBottomObj("NowPlacePanel" + iNowBg);
                goPlace = GameObject.Find("Place" + iNowBg);
                goPlace.GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }

    /// <summary>
    /// Shows and enables place buttons 2 to 4 according to their flags. Flag 5 only triggers
    /// chkAddPlacePanel, and flags 6 and 7 are not read here.
    /// </summary>
    protected override void setPlaceButton() {
        if (bPlaceButton2) {
            GameObject.Find("Place2").GetComponent<UISprite>().enabled = true;
            GameObject.Find("Place2").GetComponent<BoxCollider>().enabled = true;
        }
        if (bPlaceButton3) {
            GameObject.Find("Place3").GetComponent<UISprite>().enabled = true;
            GameObject.Find("Place3").GetComponent<BoxCollider>().enabled = true;
        }
        if (bPlaceButton4) {
            GameObject.Find("Place4").GetComponent<UISprite>().enabled = true;
            GameObject.Find("Place4").GetComponent<BoxCollider>().enabled = true;
        }
        if (bPlaceButton5) {
            chkAddPlacePanel();
        }
    }

    /// <summary>
    /// Opens the file menu. It first charges 0.1 gauge in certain character situations and records
    /// the charge in fDownPower, then leaves search mode, builds the file panel, marks the first
    /// item box and greys the Item16 icon where needed. It then puts a gray screen behind the menu
    /// at a depth that depends on who is on screen.
    /// </summary>
    protected override void setFileMenuOpt() {
        // Showing evidence to Chara4 in room 1 costs 0.1 each time the menu opens. fDownPower
        // records the charge so it can be referred back to.
        if (goChara != null && goChara.name == "Chara4(Clone)" && iNowBg == 1) {
            GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.1f;
            fDownPower = -0.1f;
        }
        // The first branch charges before Item16 has been shown to Chara9. The second branch
        // charges again after it has been shown, but only in Teiji mode.
        // Room 4 has no character after a common talk, so goChara is checked first.
        if (iNowBg == 4 && goChara != null && goChara.name == "Chara9(Clone)" && listItem.Contains("Item16") && bTalk1Chara9Talked && bTalk2Chara9Talked
            && bTalk3Chara9Talked && !bItem16Use) {
            GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.1f;
            fDownPower = -0.1f;
        } else if (iNowBg == 4 && goChara != null && goChara.name == "Chara9(Clone)" && listItem.Contains("Item16") && bTalk1Chara9Talked && bTalk2Chara9Talked
            && bTalk3Chara9Talked && bItem16Use && bTeijiMode) {
            GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.1f;
            fDownPower = -0.1f;
        }
        // In Teiji mode, opening the file in front of Chara6 after its third topic and before
        // Item17 is used costs 0.1.
        if (goChara != null && iNowBg == 5 && goChara.name == "Chara6(Clone)" && bTalk3Chara6Talked
            && !bItem17Use && bTeijiMode) {
            GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount -= 0.1f;
            fDownPower = -0.1f;
        }

        // The mask gets its collider and depth 79 so that taps behind the file menu are blocked
        // while it is open.
        GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;

        AudioManager.instance._Play("button");

        // 調査モード解除
        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(false);
            // goThinkCheck is found lazily because the ThinkCheck object may not exist until
            // search mode has been shown once.
            if (goThinkCheck == null) {
                goThinkCheck = GameObject.Find("ThinkCheck");
            } 
            goThinkCheck.GetComponent<UISprite>().enabled = false;
        }

        setBottomObj("File");
        bFirstFileMenu = true;

        // ファイル1番目。
        setFirstItemBox();
        // Runs after setFirstItemBox so the item icons already exist when it looks up
        // Item16icon(Clone).
        chkItemSelected();

        setButtonColorGray();
        bFileMenuActive = true;
        // With a character on screen outside search mode, the gray screen goes to depth 60 in the
        // listed cases or in Teiji mode, and to 69 otherwise. Example: opening the file in front
        // of Chara4 in room 1 gives 60; opening it in front of Chara10 outside Teiji mode gives
        // 69.
        if (!bSearchMode && goChara != null) {
            setGrayScreen();
            startGrayScreen();
            if (goGrayScreen != null && iNowBg == 1 && goChara.name == "Chara4(Clone)") {
                goGrayScreen.GetComponent<UISprite>().depth = 60;
            } else if (iNowBg == 5 && goChara.name == "Chara6(Clone)" && bTalkingTalk3Chara6 && goGrayScreen != null) {
                goGrayScreen.GetComponent<UISprite>().depth = 60;
            } else if (iNowBg == 4 && goChara.name == "Chara9(Clone)" && listItem.Contains("Item16") && bTalk1Chara9Talked && bTalk2Chara9Talked
                && bTalk3Chara9Talked && !bItem16Use && goGrayScreen != null) {
                goGrayScreen.GetComponent<UISprite>().depth = 60;
            } else {
                if (bTeijiMode) {
                    goGrayScreen.GetComponent<UISprite>().depth = 60;
                } else {
                    goGrayScreen.GetComponent<UISprite>().depth = 69;
                }
            }
        } else if (bSearchMode && listItem.Contains("Item15")) {
            return;
        } else {
            setGrayScreen();
            startGrayScreen();
        }
    }

    /// <summary>
    /// 概要：アイテムを入手する必要したら、アイテムメニューにアイテムを追加する行為
    /// </summary>
    /// <param name="strItemName">アイテム名</param>
    protected override void ctrlGetItem(string strItemName) {
        AudioManager.instance._Play("get");

        // テキストGet
        setItemText(strItemName);

        // The limit is checked before the add, so with iMaxItem items already filed a new item is
        // neither shown nor stored.
        if (listItem.Count < iMaxItem) {
            // 実物表示
            GC_ItemManager.setZmItem(strItemName);
            bZmItemSelect = true;

            // 背景暗黒        
            setGrayScreen();
            startGrayScreen();

            // バツボタン
            GC_GameManager.goBatuButton.SetActive(true);

            // An item already in the list returns here, after the zoom view is shown but before it
            // is saved again or its scene object is destroyed.
            bItemListContains = listItem.Contains(strItemName);
            if (!bItemListContains) {
                // アイテムリスト
                listItem.Add(strItemName);
            } else {
                return;
            }

            // The item number is the name without its "Item" prefix; for example, "Item16" is
            // saved with key "16" and value 16. A name whose remainder is not an integer would
            // make int.Parse throw.
            strItemNumReplace = strItemName.Replace("Item", string.Empty);
            PPManager.instance.setPPHaveItem(strItemNumReplace, int.Parse(strItemNumReplace));
            strItemNumReplace = null;

            destroyViewItem(strItemName);
        }
    }

    /// <summary>
    /// 調査メニューに中、アイテムを入手する行為。
    /// </summary>
    /// <param name="strArrArg"></param>
    protected override void ctrlGetItemTalk(string[] strArrArg) {
        switch (strArrArg[0].ToString()) {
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

    /// <summary>
    /// Files a character by name. The duplicate check runs after Chara2 has been turned into
    /// Chara13. A character already filed returns without being saved again; a new one is saved by
    /// the number after "Chara", for example "Chara13" with key "13" and value 13.
    /// </summary>
    protected override void ctrlGetChara(string strArrArg) {
        if (strArrArg == "Chara2") {
            strArrArg = "Chara13";
        }
        // The duplicate check runs on the filed name.
        bCharaListContains = listChara.Contains(strArrArg);
        if (!bCharaListContains) {
            listChara.Add(strArrArg);
        } else {
            return;
        }

        strCharaNumReplace = strArrArg.Replace("Chara", string.Empty);
        if (listChara.Count == 0) {
            iCharaCount = 1;
        } else {
            iCharaCount = listChara.Count + 1;
        }

        PPManager.instance.setPPHaveChara(strCharaNumReplace, int.Parse(strCharaNumReplace));
        iCharaCount++;
        strCharaNumReplace = null;
    }

    /// <summary>
    /// 概要：アイテムを入手際、入手アイテムを削除する行為
    /// </summary>
    /// <param name="strItemName"></param>
    protected override void destroyViewItem(string strItemName) {
        switch (strItemName) {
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
        // Frees assets that are no longer referenced now that the scene object is gone; Unity does
        // this asynchronously.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Closes the zoomed item or character view. It restores the file buttons and mask when the
    /// file menu is open, removes the zoom objects and close button, re-enables the selected icon,
    /// and resets the selection state before refreshing the think mark.
    /// </summary>
    protected override void destroyZmItem() {
        AudioManager.instance._Play("cancel");

        if (bFileMenuActive) {
            resetFileButtonColor();
            GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
        }
        MyMethod.setDestroyTag("ItemZm");
        GC_GameManager.goZmItemBg.SetActive(false);
        GC_GameManager.goBatuButton.SetActive(false);
        if (goZmItemPicDetail != null) {
            goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
        }

        // The gray screen is removed only when no file panel exists or the search frame is
        // showing; an open file menu outside search mode keeps its gray backdrop.
        if (GameObject.Find("File(Clone)") == null || GC_GameManager.goSearchFrame.activeSelf) {
            MyMethod.setDestroyTag("GrayScreen");
        }
        // The selected icon is found by strItemSelectNum plus "icon(Clone)" and its collider
        // re-enabled, so this must run before strItemSelectNum is cleared below.
        if (goItemBoxSelect != null) {
            goItemBoxSelect.GetComponent<UISprite>().enabled = false;
            GameObject goNumClone = GameObject.Find(strItemSelectNum + "icon(Clone)");
            goNumClone.GetComponent<BoxCollider>().enabled = true;
        }
        if (goCharaBoxSelect != null) {
            goCharaBoxSelect.GetComponent<UISprite>().enabled = false;
            GameObject goNumClone = GameObject.Find(strCharaSelectNum + "icon(Clone)");
            goNumClone.GetComponent<BoxCollider>().enabled = true;
        }

        // Resets the click counter, the selection and the zoom flag, then drops the cached label
        // and hides it, so the next setItemText or setCharaText looks the label up and enables it
        // again.
        iClickCount = 1;
        strItemSelectNum = null;
        bZmItemSelect = false;
        Resources.UnloadUnusedAssets();
        uilZmFileLabelDetail = null;
        GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = false;
        setThinkCheckPanel(iNowBg);
    }

    /// <summary>
    /// 移動するメニュー
    /// </summary>
    protected override void setPlace() {
        switch (iNowBg) {
            case (int) iBackGroundNum.BackGround1: // 教室
                if (goBg01 == null) {
                    goBg01 = GameObject.Find("Bg01(Clone)");
                }

                // The map stays tappable until Item13 is filed; setEndCommonOption hides it when
                // row 161 grants the item.
                if (!listItem.Contains("Item13")) {
                    goBg01.transform.FindChild("kyousitu_map").gameObject.SetActive(true);
                }

                // The classroom sprite depends on whether the opening talk has started:
                // bg_kyousitu_03 before, bg_kyousitu_04 after.
                if (!bScTalkStart) {
                    GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_03";
                } else {
                    GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_04";
                }

                // Once Item17 is held, the bulletin board object is destroyed so it cannot be
                // tapped again.
                if (listItem.Contains("Item17")) {
                    Destroy(GameObject.Find("kyousitu_keijiban"));
                }
                break;
            case (int) iBackGroundNum.BackGround2: // 廊下
                // A room's character is spawned only after its first-visit flag is set, and that
                // flag is set when scMoveStg starts the first-visit talk. The same pattern applies
                // to rooms 3, 4 and 5.
                if (bFirstShowPlace2) {
                    setBottomObj("Chara/Chara12", ref goChara);
                    setTalkFukidasi("Chara12");
                }
                break;
            case (int) iBackGroundNum.BackGround3: // 体育館
                if (bFirstShowPlace3) {
                    setBottomObj("Chara/Chara10", ref goChara);
                    setTalkFukidasi("Chara10");
                }
                break;
            case (int) iBackGroundNum.BackGround4: // 図書室
                if (bFirstShowPlace4) {
                    setBottomObj("Chara/Chara9", ref goChara);
                    setTalkFukidasi("Chara9");
                }
                // The PC child of the room-4 background is switched off on every visit, whatever
                // the talk state.
                goTosyosituPc = GameObject.Find("Bg04(Clone)");
                goTosyosituPc.transform.FindChild("bg_tosyositu_PC").gameObject.SetActive(false);
                break;
            case (int) iBackGroundNum.BackGround5: // 視聴覚室
                // With both Item18 and Item19 filed, room 5 is left without Chara6. The early
                // return also skips the mask-depth step at the end of this method.
                if (listItem.Contains("Item18") && listItem.Contains("Item19")) {
                    return;
                }
                // Chara6 is present only until Item17 has been shown to it; after that,
                // setEndTalkAfterChara also removes it in room 5.
                if (!bItem17Use && bFirstShowPlace5) {
                    setBottomObj("Chara/Chara6", ref goChara);
                    setTalkFukidasi("Chara6");
                }
                break;
            case (int) iBackGroundNum.BackGround6: // 昇降口
                goSyoukougutiHouki = GameObject.Find("Bg06(Clone)");
                // The broom child is shown until Item15 is filed; setEndCommonOption hides it when
                // row 255 grants the item.
                if (!listItem.Contains("Item15")) {
                    goSyoukougutiHouki.transform.FindChild("bg_syoukouguti_houki").gameObject.SetActive(true);
                }
                break;
            case (int) iBackGroundNum.BackGround7: // 中庭
                if (goBg07 == null) {
                    goBg07 = GameObject.Find("Bg07(Clone)");
                }
                // With Item14 held, the drain is drawn open and its collider is turned off, so it
                // cannot be tapped again.
                if (listItem.Contains("Item14")) {
                    goBg07.transform.FindChild("nakaniwa_open_mizo").gameObject.GetComponent<UISprite>().enabled = true;
                    goBg07.transform.FindChild("nakaniwa_haisuikou").gameObject.GetComponent<BoxCollider>().enabled = false;
                }

                // The phone appears only after event 1 has started and until Item16 is filed.
                if (!listItem.Contains("Item16") && bStartEvent1) {
                    goBg07.transform.FindChild("bg_sumaho").gameObject.SetActive(true);
                }

                // Chara5 stays in room 7 until both of its topics have been talked, and it is
                // spawned only after the first visit to the room.
                if (!bTalk1Chara5Talked || !bTalk2Chara5Talked) {
                    if (bFirstShowPlace7) {
                        setBottomObj("Chara/Chara5", ref goChara);
                        setTalkFukidasi("Chara5");
                    }
                }
                break;
        }

        // A spawned character puts the mask at depth 64, matching the value StartStg uses when a
        // character is on screen.
        if (goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
        }
    }

    /// <summary>
    /// 概要：背景のアクション
    /// </summary>
    /// <param name="strArrArg">背景の名前</param>
    protected override void setBgColliderAction(string[] strArrArg) {
        AudioManager.instance._Play("button");
        // アイテム使う
        if (bItemSelect) {
            switch (strArrArg[0]) {
                case "nakaniwa_haisuikou":
                    if (goBg07 == null) {
                        goBg07 = GameObject.Find("Bg07(Clone)");
                    }
                    // Using Item15 on the drain closes the file menu and search mode, shows the
                    // opened drain and plays common row 183. It then clears the selection and
                    // disables the drain's collider, so the drain cannot be used twice.
                    if (bFileMenuActive && strItemSelectNum == "Item15") {
                        resetToFileMenu();
                        GC_GameManager.goSerchMode.SetActive(false);
                        GC_GameManager.goSearchFrame.SetActive(false);
                        goBg07.transform.FindChild("nakaniwa_open_mizo").gameObject.GetComponent<UISprite>().enabled = true;
                        setButtonColorGray();
                        ctrlCommon(183);
                        strItemSelectNum = null;
                        goBg07.transform.FindChild("nakaniwa_haisuikou").gameObject.GetComponent<BoxCollider>().enabled = false;
                    }
                break;
            }
        } else {
            // Normal tap branch: search mode is closed and the buttons greyed before the common
            // row starts, so the player cannot act during it.
            GC_GameManager.goSerchMode.SetActive(false);
            setButtonColorGray();
            switch (strArrArg[0]) {
                case "kyousitu_kokuban": // 黒板をタップ
                    ctrlCommon(150);
                    break;
                case "kyousitu_kyoutaku": // 教卓をタップ
                    ctrlCommon(76);
                    break;
                case "kyousitu_keijiban": // 掲示板をタップ
                    // The bulletin board gives row 233 once Chara6's second topic has been talked,
                    // and row 165 before that.
                    if (bTalk2Chara6Talked) {
                        ctrlCommon(233);
                    } else {
                        ctrlCommon(165);
                    }
                    break;
                case "kyousitu_tukue": // 机をタップ
                    ctrlCommon(146);
                    break;
                case "kyousitu_map": // 地図をタップ
                    ctrlCommon(156);
                    break;
                case "rouka_Oku": // 廊下_奥をタップ
                    ctrlCommon(177);
                    break;
                case "rouka_Mado": // 廊下_窓をタップ
                    // Once place 7 is unlocked and event 1 has started, the window gives row 175.
                    // The return skips row 171, which plays otherwise.
                    if (bPlaceButton7 && bStartEvent1) {
                        ctrlCommon(175);
                        return;
                    }
                    ctrlCommon(171);
                    break;
                case "taikukan_Iriguchi": // 体育館_入り口をタップ
                    ctrlCommon(31);
                    break;
                case "tosyositu_hondana": // 図書室_本棚をタップ
                    ctrlCommon(192);
                    break;
                case "tosyositu_PC": // 図書室_PCをタップ
                    ctrlCommon(194);
                    break;
                case "tosyositu_mado":// 図書室_窓をタップ
                    ctrlCommon(110);
                    break;
                case "tosyositu_kaunta":// 図書室_カウンタをタップ
                    ctrlCommon(57);
                    break;
                case "tosyositu_tana":// 図書室_棚をタップ
                    ctrlCommon(198);
                    break;
                case "tosyositu_tukue":// 図書室_机をタップ
                    ctrlCommon(55);
                    break;
                case "sityoukaku_mado":// 視聴覚室_窓をタップ
                    ctrlCommon(99);
                    break;
                case "sityoukaku_tobira":// 視聴覚室_扉をタップ
                    ctrlCommon(205);
                    break;
                case "sityoukaku_tukue":// 視聴覚室_机をタップ
                    ctrlCommon(210);
                    break;
                case "sityoukaku_plate":// 視聴覚室_プレートをタップ
                    ctrlCommon(214);
                    break;
                case "sityoukaku_yuka":// 視聴覚室_床をタップ
                    ctrlCommon(98);
                    break;
                case "syoukouguti_keijiban":// 昇降口_掲示板をタップ
                    ctrlCommon(127);
                    break;
                case "syoukouguti_getabako":// 昇降口_下箱をタップ
                    ctrlCommon(123);
                    break;
                case "nakaniwa_bench":// 中庭_ベンチをタップ
                    ctrlCommon(181);
                    break;
                case "bg_sumaho":// 中庭_スマホをタップ
                    ctrlCommon(185);
                    break;
                case "nakaniwa_haisuikou":// 中庭_排水口をタップ
                    ctrlCommon(182);
                    break;
                case "nakaniwa_kousya":// 中庭_校舎をタップ
                    ctrlCommon(314);
                    break;
                case "nakaniwa_ueki":// 中庭_植木をタップ
                    ctrlCommon(318);
                    break;

                // 掲示板
                case "bg_keiziban":
                    // Opening the bulletin-board close-up shows and enables the sheet child. The
                    // card child is shown only while Item12 is not held.
                    goBg.transform.FindChild("pera").gameObject.GetComponent<UISprite>().enabled = true;
                    goBg.transform.FindChild("pera").gameObject.GetComponent<BoxCollider>().enabled = true;
                    if (!listItem.Contains("Item12")) {
                        goBg.transform.FindChild("keiziban_card").gameObject.SetActive(true);
                    }
                    break;
                case "bg_syoukouguti_houki":
                    ctrlCommon(243);
                    break;
                case "keiziban_card":
                    // Tapping the card closes the black screen and plays row 131 only when Item12
                    // is not held. The next check then hides the card if it is still active,
                    // whether or not the row started.
                    if (!listItem.Contains("Item12")) {
                        Destroy(goBlackScreen);
                        goBlackScreen = null;
                        ctrlCommon(131);
                    }

                    if (goBg != null && goBg.transform.FindChild("keiziban_card").gameObject.activeSelf) {
                        goBg.transform.FindChild("keiziban_card").gameObject.SetActive(false);
                        Destroy(goBlackScreen);
                        goBlackScreen = null;
                    }
                    break;
                case "pera":
                    // Tapping the sheet hides it and disables its collider, so it has to be
                    // reopened through bg_keiziban.
                    goBg.transform.FindChild("pera").gameObject.GetComponent<UISprite>().enabled = false;
                    goBg.transform.FindChild("pera").gameObject.GetComponent<BoxCollider>().enabled = false;
                    break;
            }
        }
    }

    /// <summary>
    /// 移動するメニュー
    /// </summary>
    protected override void setPlace(int iNowBg) {
        // The format "00" pads the number to two digits; for example, room 7 loads "Bg_still/Bg07"
        // and room 12 would load "Bg_still/Bg12".
        string strLoadPath = "Bg_still/Bg" + iNowBg.ToString("00");
        setBottomObj(strLoadPath);

        if (goCharaComment == null) {
            goCharaComment = GameObject.Find("Comment");
        }

        // The switch reads the parameter, which hides the iNowBg field inside this method, so the
        // room set up is the one passed in.
        switch (iNowBg) {
            case (int) iBackGroundNum.BackGround1: // 教室
                if (!bScTalkStart) {
                    GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_03";
                } else {
                    GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_04";
                }
                if (goBg01 == null) {
                    goBg01 = GameObject.Find("Bg01(Clone)");
                }

                if (!listItem.Contains("Item13")) {
                    goBg01.transform.FindChild("kyousitu_map").gameObject.SetActive(true);
                }
                break;
            case (int) iBackGroundNum.BackGround2: // 廊下
                if (bFirstShowPlace2) {
                    setBottomObj("Chara/Chara12", ref goChara);
                    setTalkFukidasi("Chara12");
                }
                break;
            case (int) iBackGroundNum.BackGround3: // 体育館
                if (bFirstShowPlace3) {
                    setBottomObj("Chara/Chara10", ref goChara);
                    setTalkFukidasi("Chara10");
                }
                break;
            case (int) iBackGroundNum.BackGround4: // 図書室
                if (bFirstShowPlace4) {
                    setBottomObj("Chara/Chara9", ref goChara);
                    setTalkFukidasi("Chara9");
                }
                goTosyosituPc = GameObject.Find("Bg04(Clone)");
                goTosyosituPc.transform.FindChild("bg_tosyositu_PC").gameObject.SetActive(false);
                break;
            case (int) iBackGroundNum.BackGround5: // 視聴覚室
                if (listItem.Contains("Item18") && listItem.Contains("Item19")) {
                    return;
                }

                if (!bItem17Use && bFirstShowPlace5) {
                    setBottomObj("Chara/Chara6", ref goChara);
                    setTalkFukidasi("Chara6");
                }
                break;
            case (int) iBackGroundNum.BackGround7: // 中庭
                if (goBg07 == null) {
                    goBg07 = GameObject.Find("Bg07(Clone)");
                }
                // Here Chara5 is spawned whenever one of its two topics is still untalked, whether
                // or not room 7 has been visited.
                if (!bTalk1Chara5Talked || !bTalk2Chara5Talked) {
                    setBottomObj("Chara/Chara5", ref goChara);
                    setTalkFukidasi("Chara5");
                }
                if (listItem.Contains("Item14")) {
                    goBg07.transform.FindChild("nakaniwa_open_mizo").gameObject.GetComponent<UISprite>().enabled = true;
                    goBg07.transform.FindChild("nakaniwa_haisuikou").gameObject.GetComponent<BoxCollider>().enabled = false;
                }

                if (!listItem.Contains("Item16") && bStartEvent1) {
                    goBg07.transform.FindChild("bg_sumaho").gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// シーンの入る効果
    /// </summary>
    /// <param name="fTime">入る効果の時間</param>
    /// <returns></returns>
    protected override IEnumerator scFadeIn(float fTime) {
        yield return new WaitForSeconds(fTime);

        Destroy(goSceneFadeIn);
        goSceneFadeIn = null;
        Resources.UnloadUnusedAssets();
        StartCoroutine("scFadeOut", 2.0f);
    }

    /// <summary>
    /// シーンの出る効果
    /// </summary>
    /// <param name="fTime">出る効果の時間</param>
    /// <returns></returns>
    protected override IEnumerator scFadeOut(float fTime) {
        yield return new WaitForSeconds(fTime);

        Destroy(goSceneFadeOut);
        goSceneFadeOut = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Starts the talk topic the player picked from the talk menu. It hides the character's
    /// balloon, marks the topic as talked for the character in strCharaNumTmp and sets
    /// strLoadTalkFlg. Then, only when no item is selected and the file menu is closed, it loads
    /// the script data and plays the topic's row for the on-screen character.
    /// </summary>
    protected override void setCharaAction(string[] talkNum) {
        GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
        if (goCharaComment != null) {
            goCharaComment.GetComponent<UISprite>().enabled = false;
            goCharaComment.GetComponent<TweenAlpha>().enabled = false;
        }

        // The talked flags are set here before the check below, so a topic counts as talked even
        // when the check stops the talk from playing.
        switch (talkNum[0].ToString()) {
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

        GC_GameManager.goTalkMenu.SetActive(false);
        // Topics play only with no item selected and the file menu closed; otherwise only the
        // flags above change.
        if (strItemSelectNum == null && !bFileMenuActive) {
            setCsvData();
            setButtonColorGray();
            // strCharaName is the prefab name without "(Clone)". setEndTalkAfterChara uses it to
            // respawn the same character after the talk.
            strCharaName = goChara.name.Replace("(Clone)", string.Empty);
            switch (talkNum[0]) {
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
            // Reactivates all four title buttons. setTalkTitle hides unused ones with
            // SetActive(false), and the cached references let them be switched back on.
            resetTalkButton();
        }
    }
    /// <summary>
    /// Called as each talk row advances. Rows 53 and 58 switch the sepia masks on and off, and row
    /// 471 grants Item19 once. The gray screen, if any, is then set to depth 1201.
    /// </summary>
    protected override void setNextTalkOption(int talkNum) {
        if (talkNum == 53) {
            GC_GameManager.goSepiaMask.SetActive(true);
            GC_GameManager.goSepiaMask2.SetActive(true);
        } else if (talkNum == 58) {
            GC_GameManager.goSepiaMask.SetActive(false);
            GC_GameManager.goSepiaMask2.SetActive(false);
        } else if (talkNum == 471 && !bItem19Get) {
            ctrlGetItem("Item19");
            bItem19Get = true;
        }

        // Depth 1201 is applied after every row advance, so any depth set earlier, such as 60 or
        // 69 in setFileMenuOpt, lasts only until the next row.
        if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }
    }

    /// <summary>
    /// The order matters. Items are granted first, and the character is restored while strCharaName
    /// and strCharaNumTmp still hold the finished talk's values. setInitTalk and setInitEndTalk
    /// clear that state afterwards, and the event and think checks then see the updated flags.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg) {
        setEndTalkGetItem(strArrArg);
        setEndTalkSpecialProcessing(strArrArg);
        setEndTalkAfterChara();
        setEndTalkButtonCtrl(strArrArg);
        setInitTalk();
        setInitEndTalk();
        chkEventStart1();
        chkEventStart2();
        chkThinkUpdate(iNowBg);
    }

    /// <summary>
    /// Applies the same gray-screen depth, 1201, on each common-row advance as setNextTalkOption
    /// does for talk rows.
    /// </summary>
    protected override void setNextCommonOption(int talkNum) {
        if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }
    }

    /// <summary>
    /// Runs when a common-row sequence ends. It grants items for specific rows and hides their
    /// scene objects, unlocks place 7 after row 174, restores search mode, refreshes think stages
    /// and event 1, resets the buttons and removes the on-screen character. The room's character is
    /// then absent until setEndTalkAfterChara or a move brings one back.
    /// </summary>
    protected override void setEndCommonOption(int talkNum) {
        if (talkNum == 161) {
            ctrlGetItem("Item13");
            // GameObject.Find only returns active objects, so the map child must still be active
            // at this point; setPlace shows it while Item13 is not held.
            GameObject.Find("kyousitu_map").SetActive(false);
        } else if (talkNum == 184 && !listItem.Contains("Item14")) {
            ctrlGetItem("Item14");
        } else if (talkNum == 188 && !listItem.Contains("Item16")) {
            ctrlGetItem("Item16");
            // goBg07 must already be set, which happens when room 7 is set up or event 1 runs.
            goBg07.transform.FindChild("bg_sumaho").gameObject.SetActive(false);
        } else if (talkNum == 239 && !listItem.Contains("Item17")) {
            ctrlGetItem("Item17");
            GameObject.Find("kyousitu_keijiban").SetActive(false);
        } else if (talkNum == 255 && !listItem.Contains("Item15")) {
            ctrlGetItem("Item15");
            goSyoukougutiHouki.transform.FindChild("bg_syoukouguti_houki").gameObject.SetActive(false);
        } else if (talkNum == 174) {
            bPlaceButton7 = true;
            PPManager.instance.setPPPlaceButton(7);
        } else if (talkNum == 239)  {
            Destroy(GameObject.Find("kyousitu_keijiban"));
        }

        if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }

        // 調査モード復帰
        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(true);
        }

        // The think stages are updated before the panel is drawn, so the ThinkCheck sprite
        // reflects any stage this common row has just unlocked.
        chkThinkUpdate(iNowBg);
        setThinkCheckPanel(iNowBg);

        chkEventStart1();

        // setButtonColorDefult and then setTwoButtonColorGray leave the buttons in their default
        // colours except the two that setTwoButtonColorGray greys.
        setButtonColorDefult();
        setTwoButtonColorGray();
        // Removing the character here is why room 4 can have no goChara after a common talk, a
        // case setFileMenuOpt checks for.
        if (goChara != null) {
            Destroy(goChara);
            goChara = null;
        }
        bBornChara = false;

        // 調査モード復帰
        if (bSearchMode) {
            GC_GameManager.goSearchFrame.SetActive(true);
        }
    }

    /// <summary>
    /// After a think sequence, it refreshes the ThinkCheck mark for the current room and clears
    /// bBornChara.
    /// </summary>
    protected override void setEndThinkOption() {
        setThinkCheckPanel(iNowBg);
        bBornChara = false;
    }

    protected override void setSearchModeOpt() {
        setThinkCheckPanel(iNowBg);
    }

    /// <summary>
    /// Customises the question menu for row 407 only: it sets the question and two answers and
    /// hides answers 3 and 4. Other rows keep the base menu's text.
    /// </summary>
    protected override void setQuestionMenuOption(int iTalkNum) {
        if (iTalkNum == 407) {
            goQuestionText.GetComponent<UILabel>().text = "-並非我生日的證據是…-";
            goQuestionText1.GetComponent<UILabel>().text = "它示出";
            goQuestionText2.GetComponent<UILabel>().text = "不顯示";
            goQuestionAns3.SetActive(false);
            goQuestionAns4.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the question menu and branches on the chosen answer. Answers 1 and 2 continue to
    /// rows 411 and 415 only when the captured question is the row-407 one, answer 3 always goes to
    /// row 30, and answer 4 does nothing.
    /// </summary>
    protected override void setQuestionAns(string[] strArrArg) {
        strQuestionName = goQuestionText.GetComponent<UILabel>().text;
        Destroy(goQuestionMenu);
        goQuestionMenu = null;
        switch (strArrArg[0].ToString()) {
            case "1":
                if (strQuestionName == "-並非我生日的證據是…-") {
                    ctrlTalk(411, true, true);
                }
                break;
            case "2":
                if (strQuestionName == "-並非我生日的證據是…-") {
                    ctrlTalk(415, true, true);
                }
                break;
            case "3":
                ctrlTalk(30, true, true);
                break;
            case "4":
                break;
        }
    }

    /// <summary>
    /// 概要：記録したポイントは最後の値だけ
    /// </summary>
    /// <param name="strSaveFlg">記録ポイント</param>
    /// <param name="iTalkNum">分岐ポイント用データ</param>
    protected override void setTalkSave(string strSaveFlg, int iTalkNum) {
        switch (strSaveFlg) {
            case "1":
                // Each save point other than iTalkNum is deleted, so loadTalk finds at most one
                // stored row after this save.
                for (int i = 0; i < iMaxSavePoint.Length; ++i) {
                    if (iMaxSavePoint[i] == iTalkNum) {
                        PPManager.instance.setPPTalk(iTalkNum);
                    } else {
                        PPManager.instance.setPPTalkDelete(iMaxSavePoint[i]);
                    }
                }

                PPManager.instance.setPPBg(iNowBg);
                // strThinkStatus is stored as its number; "Step1" becomes 1. A status without
                // digits after "Step" would make int.Parse throw.
                if (strThinkStatus != null) {
                    string strThink = strThinkStatus.Replace("Step", string.Empty);
                    PPManager.instance.setPPThinkStatus(int.Parse(strThink));
                }

                float fTmpPower = GC_GameManager.goPowerGaugeHide.GetComponent<UISprite>().fillAmount;
                // Math.Round to two decimals keeps float drift out of the save; for example,
                // 0.7999999 is stored as 0.8.
                fTmpPower = (float) Math.Round(fTmpPower, 2);
                PPManager.instance.setPPPower(fTmpPower);
                break;
        }
    }

    /// <summary>
    /// Prepares the talk menu for a character number. It resets that character's Checked flags,
    /// hides every tick when the character differs from the previous one, remembers the number for
    /// setCharaTalkOne and the others, and then draws ticks and titles.
    /// </summary>
    protected override void setTalkMenuOpt(string charaNum) {
        // default値(行動値のボタンを暗くする)
        setButtonColorGray();

        // 前の値とと違う場合、新規で作成
        resetTalkChecked(charaNum);
        if (strCharaNumTmp != charaNum) {
            resetTalkMenuOpt();
        }
        // strCharaNumTmp tells setCharaTalkOne to setCharaTalkFour whose talked flag to set;
        // setInitEndTalk clears it when the talk ends.
        strCharaNumTmp = charaNum;

        setChkPanel(charaNum);
        setTalkTitle(charaNum);
    }

    /// <summary>
    /// Hides the four tick sprites that have been cached; ones not yet looked up are skipped.
    /// </summary>
    protected override void resetTalkMenuOpt() {
        if (uisTalkCheck1 != null) {
            uisTalkCheck1.enabled = false;
        }
        if (uisTalkCheck2 != null) {
            uisTalkCheck2.enabled = false;
        }
        if (uisTalkCheck3 != null) {
            uisTalkCheck3.enabled = false;
        }
        if (uisTalkCheck4 != null) {
            uisTalkCheck4.enabled = false;
        }
    }

    /// <summary>
    /// Positions the talk balloon and shows or hides it for the given character. A null name
    /// returns at once, and a name with "(Clone)" is trimmed first. Each character's balloon
    /// disappears once all of its listed topics have been talked, with extra rules for Chara6 and
    /// Chara9.
    /// </summary>
    protected override void setTalkFukidasi(string charaNum) {
        if (charaNum == null) {
            return;
        }

        if (goCharaComment == null) {
            goCharaComment = GameObject.Find("Comment");
        }

        if (charaNum.Contains("(Clone)")) {
            charaNum = charaNum.Replace("(Clone)", string.Empty);
        }
        // The balloon is reset to x = 94 on every call; only the Chara9 branches move it to x =
        // 216, so the position never carries over from a previous character.
        goCharaComment.transform.localPosition = new Vector3(94.0f, 256.0f, 0.0f);
        switch (charaNum) {
            case "Chara4":
                if (bTalk1Chara4Talked && bTalk2Chara4Talked) {
                    goCharaComment.GetComponent<UISprite>().enabled = false;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                } else {
                    goCharaComment.GetComponent<UISprite>().enabled = true;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = true;
                }
                break;
            case "Chara5":
                if (bTalk1Chara5Talked && bTalk2Chara5Talked) {
                    goCharaComment.GetComponent<UISprite>().enabled = false;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                } else {
                    goCharaComment.GetComponent<UISprite>().enabled = true;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = true;
                }
                break;
            case "Chara6":
                // Chara6 keeps its balloon until Item17 has been used on it, and only after that
                // does it depend on its three topics.
                if (!bItem17Use) {
                    goCharaComment.GetComponent<UISprite>().enabled = true;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = true;
                } else {
                    if (bTalk1Chara6Talked && bTalk2Chara6Talked && bTalk3Chara6Talked) {
                        goCharaComment.GetComponent<UISprite>().enabled = false;
                        goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                    } else {
                        goCharaComment.GetComponent<UISprite>().enabled = true;
                        goCharaComment.GetComponent<TweenAlpha>().enabled = true;
                    }
                }
                break;
            case "Chara9":
                // Chara9's balloon is hidden when all four topics are done, and also after three
                // topics while Item16 is unused or Item19 is not held. Example: topics 1 to 3
                // done, Item16 used, Item19 not filed gives a hidden balloon at x = 216; once
                // Item19 is filed it shows again until topic 4 is talked.
                if (bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk3Chara9Talked && bTalk4Chara9Talked) {
                    goCharaComment.GetComponent<UISprite>().enabled = false;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                } else if (bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk3Chara9Talked && !bTalk4Chara9Talked && !bItem16Use) {
                    goCharaComment.GetComponent<UISprite>().enabled = false;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                } else if (bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk3Chara9Talked && !bTalk4Chara9Talked && bItem16Use && !listItem.Contains("Item19")) {
                    goCharaComment.transform.localPosition = new Vector3(216.0f, 256.0f, 0.0f);
                    goCharaComment.GetComponent<UISprite>().enabled = false;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                } else {
                    goCharaComment.transform.localPosition = new Vector3(216.0f, 256.0f, 0.0f);
                    goCharaComment.GetComponent<UISprite>().enabled = true;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = true;
                }
                break;
            case "Chara10":
                if (bTalk1Chara10Talked && bTalk2Chara10Talked) {
                    goCharaComment.GetComponent<UISprite>().enabled = false;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                } else {
                    goCharaComment.GetComponent<UISprite>().enabled = true;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = true;
                }
                break;
            case "Chara12":
                if (bTalk1Chara12Talked && bTalk2Chara12Talked && bTalk3Chara12Talked) {
                    goCharaComment.GetComponent<UISprite>().enabled = false;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = false;
                } else {
                    goCharaComment.GetComponent<UISprite>().enabled = true;
                    goCharaComment.GetComponent<TweenAlpha>().enabled = true;
                }
                break;
        }
    }

    /// <summary>
    /// Clears the Checked flags of the given character number so setChkPanel can enable its ticks
    /// again. Numbers without a case leave everything unchanged.
    /// </summary>
    protected override void resetTalkChecked(string charaNum) {
        switch (charaNum) {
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

    /// <summary>
    /// Writes the description of the given item into the zoom label and, for items that have a
    /// detail picture, sets the flag setPicDetail reads. Names without a case leave the previous
    /// text in the label.
    /// </summary>
    protected override void setItemText(string itemName) {
        // The label is enabled and cached on first use after destroyZmItem cleared the cache, so
        // reopening the zoom view shows it again.
        if (uilZmFileLabelDetail == null) {
            GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
            uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
        } 
        switch (itemName) {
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
                bItemDetailPic4 = true;
                break;
            case "Item5":
                uilZmFileLabelDetail.text = "推定死亡時間為16點10分至18點20分。";
                break;
            case "Item6":
                uilZmFileLabelDetail.text = "這是東棟視聽教室的備用鑰匙，上面發現有指紋，但不知道指紋屬於誰。";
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
    /// Writes the description of the given character into the zoom label, using the same
    /// cached-label rule as setItemText.
    /// </summary>
    protected override void setCharaText(string charaName) {
        if (uilZmFileLabelDetail == null) {
            GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
            uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
        }  

        // The two title labels are looked up only from stage 5 on, going by AppManager's challenge
        // number.
        if (AppManager.instance.iChallengeStgNum >= (int)Stg_Num.Stg5) {
            goZmFileLabelTitle = GameObject.Find("ZmCharaLabelTitle");
            goZmFileLabelTitle2 = GameObject.Find("ZmCharaLabelTitle2");
        }
        switch (charaName) {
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
    /// Shows and enables the detail-picture button when the zoomed item has its detail flag set,
    /// and hides and disables it otherwise. Example: Item13 after setItemText("Item13") shows the
    /// button, while Item14 never does.
    /// </summary>
    protected override void setPicDetail(string itemName) {
        if (goZmItemPicDetail == null) {
            goZmItemPicDetail = GameObject.Find("ZmPicDetailButton");
        }
        if (bItemDetailPic4 && itemName == "Item4"
            || bItemDetailPic7 && itemName == "Item7"
                || bItemDetailPic9 && itemName == "Item9"
                    || bItemDetailPic10 && itemName == "Item10"
                        || bItemDetailPic11 && itemName == "Item11"
                            || bItemDetailPic12 && itemName == "Item12"
                                || bItemDetailPic13 && itemName == "Item13"
                                    || bItemDetailPic17 && itemName == "Item17"
                                        || bItemDetailPic18 && itemName == "Item18" || bItemDetailPic19 && itemName == "Item19") {
            goZmItemPicDetail.GetComponent<UISprite>().enabled = true;
            goZmItemPicDetail.GetComponent<BoxCollider>().enabled = true;
        } else {
            goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
            goZmItemPicDetail.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Shows the full-size picture of the selected item. It records the gray screen's current
    /// depth, lifts the screen to 6004 and creates the detail object. Items without a case get the
    /// raised screen but no picture.
    /// </summary>
    protected override void showPicDetail() {
        AudioManager.instance._Play("button");
        // The depth is read through a fresh lookup before goGrayScreen is checked, so a gray
        // screen must exist whenever this button is pressed.
        iGrayScreenDepth = GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth;
        if (goGrayScreen == null) {
            goGrayScreen = GameObject.Find("GrayScreen(Clone)");
        }
        goGrayScreen.GetComponent<UISprite>().depth = 6004;
        switch (strItemSelectNum) {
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

    /// <summary>
    /// Removes the detail picture and restores the gray-screen depth that showPicDetail saved.
    /// </summary>
    protected override void resetPicDetail() {
        AudioManager.instance._Play("cancel");
        Destroy(goZmItemTmp);
        goZmItemTmp = null;
        GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth = iGrayScreenDepth;
    }

    /// <summary>
    /// Plays the think row for the current room. It leaves search mode, blocks input, loads the
    /// script data if needed and shows the talk window, then picks the row from room, place and
    /// talk flags and held items. It records the stage in a field and in PPManager.
    /// </summary>
    protected override void setThinkComment() {
        AudioManager.instance._Play("button");
        bThinkCommentActive = true;
        GC_GameManager.goSerchMode.SetActive(false);
        GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
        setButtonColorGray();
        // The script data is loaded lazily, since a think can be started before any talk has
        // loaded it.
        if (taStgCsvFile == null) {
            setCsvData();
        }

        GC_GameManager.C_TalkObj.goParrent.SetActive(true);
        GC_GameManager.C_TalkObj.goTap.SetActive(true);

        // Only strThinkStatus "Step1" has think rows; any other status shows the talk window with
        // no row started.
        switch (strThinkStatus) {
            case "Step1":
                if (iNowBg == 1) {
                    ctrlThink(150);
                    bThinkKyousituOne = true;
                    PPManager.instance.setPPThinkCheck("Kyousitu", 1);
                } else if (iNowBg == 2) {
                    if (bPlaceButton7) {
                        if (!bTalk1Chara5Talked || !bTalk2Chara5Talked) {
                            ctrlThink(164);
                            bThinkRoukaTwo = true;
                            PPManager.instance.setPPThinkCheck("Rouka", 2);
                            return;
                        }
                    }
                    if (bPlaceButton7 && bTalk1Chara5Talked && bTalk2Chara5Talked) {
                        ctrlThink(171);
                        bThinkRoukaThree = true;
                        PPManager.instance.setPPThinkCheck("Rouka", 3);
                        return;
                    }
                    ctrlThink(157);
                    bThinkRoukaOne = true;
                    PPManager.instance.setPPThinkCheck("Rouka", 1);
                } else if (iNowBg == 3) {
                    ctrlThink(258);
                    bThinkTaikukanOne = true;
                    PPManager.instance.setPPThinkCheck("Taikukan", 1);
                } else if (iNowBg == 7) {
                    ctrlThink(176);
                    bThinkNakaniwaOne = true;
                    PPManager.instance.setPPThinkCheck("Nakaniwa", 1);
                } else if (iNowBg == 5) {
                    ctrlThink(186);
                    bThinkSityoukakuOne = true;
                    PPManager.instance.setPPThinkCheck("Sityoukaku", 1);
                } else if (iNowBg == 6) {
                    // With Item18 and Item19 both filed, room 6 moves to stage 2, row 198, and
                    // clears the stage-1 flag.
                    if (listItem.Contains("Item18") && listItem.Contains("Item19")) {
                        ctrlThink(198);
                        bThinkSyoukougutiOne = false;
                        bThinkSyoukougutiTwo = true;
                        PPManager.instance.setPPThinkCheck("Syoukouguti", 2);
                        return;
                    }
                    ctrlThink(56);
                    bThinkSyoukougutiOne = true;
                    PPManager.instance.setPPThinkCheck("Syoukouguti", 1);
                } else if (iNowBg == 4) {
                    if (bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk2Chara9Talked) {
                        ctrlThink(243);
                        bThinkTosyosituOne = false;
                        bThinkTosyosituTwo = true;
                        PPManager.instance.setPPThinkCheck("Tosyositu", 2);
                        return;
                    }
                    ctrlThink(239);
                    bThinkTosyosituOne = true;
                    PPManager.instance.setPPThinkCheck("Tosyositu", 1);
                }
                break;
        }
    }

    /// <summary>
    /// Draws the tick beside each talk topic already talked for the given character. It caches the
    /// four tick sprites on first use and sets each Checked flag so the same tick is not enabled
    /// twice.
    /// </summary>
    protected void setChkPanel(string charaNum) {
        if (uisTalkCheck1 == null) {
            uisTalkCheck1 = GameObject.Find("Check1").GetComponent<UISprite>();
        }
        if (uisTalkCheck2 == null) {
            uisTalkCheck2 = GameObject.Find("Check2").GetComponent<UISprite>();
        }
        if (uisTalkCheck3 == null) {
            uisTalkCheck3 = GameObject.Find("Check3").GetComponent<UISprite>();
        }
        if (uisTalkCheck4 == null) {
            uisTalkCheck4 = GameObject.Find("Check4").GetComponent<UISprite>();
        }
        switch (charaNum) {
            case "4":
                if (bTalk1Chara4Talked && !bTalk1Chara4Checked) {
                    uisTalkCheck1.enabled = true;
                    bTalk1Chara4Checked = true;
                }
                if (bTalk2Chara4Talked && !bTalk2Chara4Checked) {
                    uisTalkCheck2.enabled = true;
                    bTalk2Chara4Checked = true;
                }
                break;
            case "5":
                if (bTalk1Chara5Talked && !bTalk1Chara5Checked) {
                    uisTalkCheck1.enabled = true;
                    bTalk1Chara5Checked = true;
                }
                if (bTalk2Chara5Talked && !bTalk2Chara5Checked) {
                    uisTalkCheck2.enabled = true;
                    bTalk2Chara5Checked = true;
                }
                break;
            case "6":
                if (bTalk1Chara6Talked && !bTalk1Chara6Checked) {
                    uisTalkCheck1.enabled = true;
                    bTalk1Chara6Checked = true;
                }
                if (bTalk2Chara6Talked && !bTalk2Chara6Checked) {
                    uisTalkCheck2.enabled = true;
                    bTalk2Chara6Checked = true;
                }
                // Chara6's third tick waits until Item17 is used. The return leaves the method at
                // once; for Chara6 that is the last check anyway.
                if (bTalk3Chara6Talked && !bTalk3Chara6Checked) {
                    if (!bItem17Use) {
                        return;
                    }
                    uisTalkCheck3.enabled = true;
                    bTalk3Chara6Checked = true;
                }
                break;
            case "9":
                if (bTalk1Chara9Talked && !bTalk1Chara9Checked) {
                    uisTalkCheck1.enabled = true;
                    bTalk1Chara9Checked = true;
                }
                if (bTalk2Chara9Talked && !bTalk2Chara9Checked) {
                    uisTalkCheck2.enabled = true;
                    bTalk2Chara9Checked = true;
                }
                if (bTalk3Chara9Talked && !bTalk3Chara9Checked) {
                    uisTalkCheck3.enabled = true;
                    bTalk3Chara9Checked = true;
                }
                // Chara9's fourth tick waits until Item19 has been used, which is also where
                // setUseItemCharaAction marks topic 4 as talked.
                if (bTalk4Chara9Talked && !bTalk4Chara9Checked) {
                    if (!bItem19Use) {
                        return;
                    }
                    uisTalkCheck4.enabled = true;
                    bTalk4Chara9Checked = true;
                }
                break;
            case "10":
                if (bTalk1Chara10Talked && !bTalk1Chara10Checked) {
                    uisTalkCheck1.enabled = true;
                    bTalk1Chara10Checked = true;
                }
                if (bTalk2Chara10Talked && !bTalk2Chara10Checked) {
                    uisTalkCheck2.enabled = true;
                    bTalk2Chara10Checked = true;
                }
                if (bTalk3Chara10Talked && !bTalk3Chara10Checked) {
                    uisTalkCheck3.enabled = true;
                    bTalk3Chara10Checked = true;
                }
                break;
            case "12":
                if (bTalk1Chara12Talked && !bTalk1Chara12Checked) {
                    uisTalkCheck1.GetComponent<UISprite>().enabled = true;
                    bTalk1Chara12Checked = true;
                }
                if (bTalk2Chara12Talked && !bTalk2Chara12Checked) {
                    uisTalkCheck2.enabled = true;
                    bTalk2Chara12Checked = true;
                }
                if (bTalk3Chara12Talked && !bTalk3Chara12Checked) {
                    uisTalkCheck3.enabled = true;
                    bTalk3Chara12Checked = true;
                }
                break;
        }
    }

    /// <summary>
    /// Caches the four title buttons and writes each character's topic titles. Buttons a character
    /// does not use are hidden with SetActive(false), and resetTalkButton turns them back on after
    /// a topic starts.
    /// </summary>
    protected void setTalkTitle(string charaNum) {
        if (goTalkButton1 == null) {
            goTalkButton1 = GameObject.Find("TalkTitle1");
        }
        if (goTalkButton2 == null) {
            goTalkButton2 = GameObject.Find("TalkTitle2");
        }
        if (goTalkButton3 == null) {
            goTalkButton3 = GameObject.Find("TalkTitle3");
        }
        if (goTalkButton4 == null) {
            goTalkButton4 = GameObject.Find("TalkTitle4");
        }

        switch (charaNum) {
            case "4":
                goTalkButton1.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關調查";
                goTalkButton2.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關辯護";
                if (goTalkButton3.activeSelf) {
                    goTalkButton3.SetActive(false);
                }
                if (goTalkButton4.activeSelf) {
                    goTalkButton4.SetActive(false);
                }
                break;
            case "5":
                goTalkButton1.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "之前在中庭說話的人物";
                goTalkButton2.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關霸凌";
                if (goTalkButton3.activeSelf) {
                    goTalkButton3.SetActive(false);
                }
                if (goTalkButton4.activeSelf) {
                    goTalkButton4.SetActive(false);
                }
                break;
            case "6":
                goTalkButton1.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關審判";
                goTalkButton2.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關事件";

                // Chara6's third topic appears only after its first two have been talked.
                if (bTalk1Chara6Talked && bTalk2Chara6Talked) {
                    goTalkButton3.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "也不是總存著壞心眼";
                } else {
                    goTalkButton3.SetActive(false);
                }

                if (goTalkButton4.activeSelf) {
                    goTalkButton4.SetActive(false);
                }
                break;
            case "9":
                goTalkButton1.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關備用鑰匙";
                goTalkButton2.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關霸凌";
                goTalkButton3.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "案發當時";
                // Chara9's fourth topic appears only after Item16 has been used and while Item19
                // is filed.
                if (bItem16Use && listItem.Contains("Item19")) {
                    goTalkButton4.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "雙胞胎看到了什麼";
                } else {
                    goTalkButton4.SetActive(false);
                }
                break;
            case "10":
                goTalkButton1.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關霸凌";
                goTalkButton2.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關案發當時";
                if (goTalkButton3.activeSelf) {
                    goTalkButton3.SetActive(false);
                }
                if (goTalkButton4.activeSelf) {
                    goTalkButton4.SetActive(false);
                }
                break;
            case "12":
                goTalkButton1.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關白兔";
                goTalkButton2.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關紅心女王";
                goTalkButton3.transform.FindChild("TalkTitleText").GetComponent<UILabel>().text = "有關霸凌";
                if (goTalkButton4.activeSelf) {
                    goTalkButton4.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Marks the first topic of the character in strCharaNumTmp as talked and names its flag in
    /// strLoadTalkFlg; setCharaTalkTwo does the same for the second topic.
    /// </summary>
    protected void setCharaTalkOne() {
        switch (strCharaNumTmp) {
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
        switch (strCharaNumTmp) {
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

    /// <summary>
    /// Besides the talked flag, Chara6's third topic sets bTalkingTalk3Chara6 for the length of the
    /// talk; setInitEndTalk clears it.
    /// </summary>
    protected void setCharaTalkThree() {
        switch (strCharaNumTmp) {
            case "5":
                strLoadTalkFlg = "Talk3Chara5";
                break;
            case "6":
                bTalk3Chara6Talked = true;
                strLoadTalkFlg = "Talk3Chara6";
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

    /// <summary>
    /// Sets only strLoadTalkFlg; no talked flag changes here. Chara9's fourth topic is marked as
    /// talked when Item19 is shown to it in setUseItemCharaAction.
    /// </summary>
    protected void setCharaTalkFour() {
        switch (strCharaNumTmp) {
            case "5":
                strLoadTalkFlg = "Talk4Chara5";
                break;
            case "6":
                strLoadTalkFlg = "Talk4Chara5";
                break;
            case "9":
                break;
            case "10":
                strLoadTalkFlg = "Talk4Chara10";
                break;
            case "12":
                strLoadTalkFlg = "Talk4Chara12";
                break;
        }
    }

    /// <summary>
    /// Picks the first-topic row for the on-screen character by its prefab name; characters without
    /// a case start no talk. setTalkNumTwo and setTalkNumThree work the same way with their own
    /// rows.
    /// </summary>
    protected void setTalkNumOne() {
        string getGoCharaName = goChara.name.Replace("(Clone)", string.Empty);
        switch (getGoCharaName) {
            case "Chara4":
                ctrlTalk(61, true, true);
                break;
            case "Chara5":
                ctrlTalk(169, true, true);
                break;
            case "Chara6":
                ctrlTalk(342, true, true);
                break;
            case "Chara9":
                ctrlTalk(515, true, true);
                break;
            case "Chara10":
                ctrlTalk(722, true, true);
                break;
            case "Chara12":
                ctrlTalk(233, true, true);
                break;
        }
    }

    protected void setTalkNumTwo() {
        string getGoCharaName = goChara.name.Replace("(Clone)", string.Empty);
        switch (getGoCharaName) {
            case "Chara4":
                ctrlTalk(71, true, true);
                break;
            case "Chara5":
                ctrlTalk(182, true, true);
                break;
            case "Chara6":
                ctrlTalk(366, true, true);
                break;
            case "Chara9":
                ctrlTalk(536, true, true);
                break;
            case "Chara10":
                ctrlTalk(750, true, true);
                break;
            case "Chara12":
                ctrlTalk(257, true, true);
                break;
        }
    }

    protected void setTalkNumThree() {
        string getGoCharaName = goChara.name.Replace("(Clone)", string.Empty);
        switch (getGoCharaName) {
            case "Chara6":
                ctrlTalk(400, true, true);
                break;
            case "Chara9":
                ctrlTalk(582, true, true);
                break;
            case "Chara10":
                ctrlTalk(172, true, true);
                break;
            case "Chara12":
                ctrlTalk(280, true, true);
                break;
        }
    }

    /// <summary>
    /// Fourth-topic rows. For Chara9 the row depends on Item19: 667 once Item19 has been used, and
    /// 644 before that.
    /// </summary>
    protected void setTalkNumFour() {
        string getGoCharaName = goChara.name.Replace("(Clone)", string.Empty);
        switch (getGoCharaName) {
            case "Chara1":
                ctrlTalk(1, false, true);
                break;
            case "Chara3":
                ctrlTalk(23, false, true);
                break;
            case "Chara6":
                ctrlTalk(2, false, true);
                break;
            case "Chara9":
                if (bItem19Use) {
                    ctrlTalk(667, true, true);
                    return;
                }
                ctrlTalk(644, true, true);
                break;
            case "Chara10":
                ctrlTalk(33, false, true);
                break;
            case "Chara11":
                ctrlTalk(27, false, true);
                break;
            case "Chara14":
                ctrlTalk(27, false, true);
                break;
        }
    }

    /// <summary>
    /// Clears lower think stages that the current state has superseded. In room 2, stage 1 is
    /// cleared after place 7 opens while Chara5 topics remain, and stage 2 once they are done. In
    /// rooms 4 and 6, stage 1 is cleared when the stage-2 conditions hold.
    /// </summary>
    protected void chkThinkUpdate(int iNowBgNum) {
        if (goThinkCheck == null) {
            goThinkCheck = GameObject.Find("ThinkCheck");
        }
        switch (iNowBgNum) {
            case 2:
                if (bPlaceButton7) {
                    if (!bTalk1Chara5Talked || !bTalk2Chara5Talked) {
                        bThinkRoukaOne = false;
                    } else {
                        bThinkRoukaTwo = false;
                    }
                }
                break;
            case 4:
                if (bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk2Chara9Talked) {
                    bThinkTosyosituOne = false;
                }
                break;
            case 6:
                if (listItem.Contains("Item18") && listItem.Contains("Item19")) {
                    bThinkSyoukougutiOne = false;
                }
                break;
        }
    }

    /// <summary>
    /// In search mode, hides the ThinkCheck sprite whatever the room; outside search mode it does
    /// nothing.
    /// </summary>
    protected void setThinkCheckPanel() {
        if (!bSearchMode) {
            return;
        }
        if (goThinkCheck == null) {
            goThinkCheck = GameObject.Find("ThinkCheck");
        }
        goThinkCheck.GetComponent<UISprite>().enabled = false;
    }

    /// <summary>
    /// In search mode, shows the ThinkCheck sprite when the given room has any think stage set and
    /// hides it otherwise; outside search mode it returns at once. Room numbers without a case
    /// leave the sprite unchanged.
    /// </summary>
    protected void setThinkCheckPanel(int iNowBgNum) {
        if (!bSearchMode) {
            return;
        }
        if (goThinkCheck == null) {
            goThinkCheck = GameObject.Find("ThinkCheck");
        }
        switch (iNowBgNum) {
            case 1:
                if (bThinkKyousituOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
            case 2:
                // Higher stages are tested first, but any set stage shows the same sprite, so the
                // order matters only for which check returns.
                if (bThinkRoukaThree) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                if (bThinkRoukaTwo) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                if (bThinkRoukaOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
            case 3:
                if (bThinkTaikukanOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
            case 4:
                if (bThinkTosyosituTwo) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                if (bThinkTosyosituOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
            case 5:
                if (bThinkSityoukakuOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
            case 6:
                if (bThinkSyoukougutiTwo) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                if (bThinkSyoukougutiOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
            case 7:
                if (bThinkNakaniwaOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                    return;
                }
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
        }
    }

    /// <summary>
    /// First-visit and final talks share this pattern: grey the buttons, wait two seconds, then
    /// play the room's row. Room 1's row is 773.
    /// </summary>
    protected override IEnumerator scPlace1Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(773, true, true);
    }

    protected override IEnumerator scPlace2Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(225, true, true);
    }

    protected override IEnumerator scPlace2TalkSecond(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(191, true, true);
    }

    protected override IEnumerator scPlace3Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(707, true, true);
    }

    protected override IEnumerator scPlace4Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(503, true, true);
    }

    /// <summary>
    /// Unlike the other rooms, this coroutine also sets room 5's first-visit flag, because
    /// setPlace5Event starts it without setting the flag itself.
    /// </summary>
    protected override IEnumerator scPlace5Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(327, true, true);
        bFirstShowPlace5 = true;
        PPManager.instance.setPPFirstPlace(5);
    }

    protected override IEnumerator scPlace6Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(494, true, true);
    }

    protected override IEnumerator scPlace7Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(156, true, true);
    }

    /// <summary>
    /// Runs after a move is chosen. If both Chara4 topics are done and room 1's first visit has not
    /// happened, it plays row 78 instead of moving. Otherwise it fades out, shows the ad panel,
    /// loads the room and fades back in. It then either enters game over, starts the room's
    /// first-visit talk, or plays the stage's final talk when every condition holds.
    /// </summary>
    protected override IEnumerator scMoveStg(float fTime) {
        // This branch clears the move menu and place panel and stops before any fade, so no room
        // change happens. bFirstShowPlace1 keeps it from firing again.
        if (bTalk1Chara4Talked && bTalk2Chara4Talked && !bFirstShowPlace1) {
            setButtonColorGray();
            MyMethod.setDestroyTag("ToMoveMenu");
            MyMethod.setDestroyTag("NowPlacePanel");
            ctrlTalk(78, true, true);
            bFirstShowPlace1 = true;
            PPManager.instance.setPPFirstPlace(1);
            yield break;
        }
        // The room is swapped only after waiting fTime with the fade-in running, so the change
        // happens behind the fade.
        setFadeIn();
        startFadeIn();

        yield return new WaitForSeconds(fTime);

        GC_GameManager.goAdPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        GC_GameManager.goAdPanel.GetComponent<BoxCollider>().enabled = true;
        GC_GameManager.goAdPanel.SetActive(true);

        setObjBg(iNowBg);
        MyMethod.setDestroyTag("NowPlacePanel");

        setFadeOut();
        startFadeOut();
        // A player resumed at row 840 goes to game over here unless the game-over text has already
        // started or an ad video is active.
        if (bDead && !bGameOverTextStart && !bAdUnityVideo) {
            setGameOver("2");
            yield break;
        }

        setButtonColorDefult();
        GC_GameManager.goAdPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        GC_GameManager.goAdPanel.GetComponent<BoxCollider>().enabled = true;
        GC_GameManager.goAdPanel.SetActive(true);

        // At most one first-visit talk starts per move, checked in the order 7, 2, 5, 6, 4, 3.
        // Each case sets and saves its flag so it plays once.
        if (!bFirstShowPlace7 && iNowBg == 7) {
            StartCoroutine("scPlace7Talk", 2.0f);
            bFirstShowPlace7 = true;
            PPManager.instance.setPPFirstPlace(7);
            yield break;
        } else if (!bFirstShowPlace2 && bTalk1Chara5Talked && bTalk2Chara5Talked && iNowBg == 2) {
            StartCoroutine("scPlace2Talk", 2.0f);
            bFirstShowPlace2 = true;
            PPManager.instance.setPPFirstPlace(2);
            yield break;
       } else if (!bFirstShowPlace5 && iNowBg == 5) {
           StartCoroutine("scPlace5Talk", 2.0f);
           bFirstShowPlace5 = true;
           PPManager.instance.setPPFirstPlace(5);
           yield break;
       } else if (!bFirstShowPlace6 && iNowBg == 6) {
           StartCoroutine("scPlace6Talk", 2.0f);
           bFirstShowPlace6 = true;
           PPManager.instance.setPPFirstPlace(6);
           yield break;
       } else if (!bFirstShowPlace4 && iNowBg == 4) {
           StartCoroutine("scPlace4Talk", 2.0f);
           bFirstShowPlace4 = true;
           PPManager.instance.setPPFirstPlace(4);
           yield break;
       } else if (!bFirstShowPlace3 && iNowBg == 3) {
           StartCoroutine("scPlace3Talk", 2.0f);
           bFirstShowPlace3 = true;
           PPManager.instance.setPPFirstPlace(3);
           yield break;
       }

       // The final talk, row 773, starts in room 1 only when every listed topic has been talked,
       // Item19 has been used, Items 13, 14, 15 and 18 are filed, and the two listed think stages
       // are set.
       if (bTalk1Chara5Talked && bTalk2Chara5Talked && bTalk1Chara10Talked && bTalk2Chara10Talked
           && bTalk1Chara6Talked && bTalk2Chara6Talked && bTalk3Chara6Talked
               && bTalk1Chara9Talked && bTalk2Chara9Talked && bTalk3Chara9Talked
                   && bTalk1Chara12Talked && bTalk2Chara12Talked && bTalk3Chara12Talked
                       && bItem19Use && iNowBg == 1 && listItem.Contains("Item13") && listItem.Contains("Item14")
                           && listItem.Contains("Item15") && listItem.Contains("Item18") && bThinkSityoukakuOne && bThinkTosyosituTwo) {
           StartCoroutine("scPlace1Talk", 2.0f);
           bFirstShowPlace1 = true;
           PPManager.instance.setPPFirstPlace(1);
       }
    }

    /// <summary>
    /// Finds the saved resume row and replays it. If the row's flag column is empty, null or
    /// "StgEnd", it returns without starting a talk.
    /// </summary>
    protected override void loadTalk() {
        // Every save point is read, and a later one in the array overwrites an earlier one, so the
        // row kept is the last stored entry in array order. With nothing stored, iTalkSaveLastNum
        // keeps its current value.
        for (int i = 0; i < iMaxSavePoint.Length; ++i) {
            int iLoadTalk = PPManager.instance.getPPTalk("Talk" + iMaxSavePoint[i]);
            if (iLoadTalk != (int) Stg_Flg.NewPlay) {
                iTalkSaveLastNum = iLoadTalk;
            }
        }
        // strStgLoadText is indexed by the row number itself, so the saved row must lie inside the
        // loaded script table.
        if (strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == string.Empty || strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == null || strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == "StgEnd") {
            return;
        }
        ctrlTalk(iTalkSaveLastNum, true, true);
        setButtonColorGray();
        GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Marks the game-over text as started, so scMoveStg does not trigger it again. Only the number
    /// "2" plays a row, 840, which is also the last save point.
    /// </summary>
    protected override void setGameOver(string strGameOverNum) {
        bGameOverTextStart = true;
        if (strGameOverNum == "2") {
            setButtonColorGray();
            ctrlTalk(840, true, true);
        }
    }

    /// <summary>
    /// Deletes every stored save-point row. The PlayerPrefs key is "Talk" plus the row number, the
    /// same name loadTalk passes to getPPTalk.
    /// </summary>
    protected override void resetTalkSave() {
        for (int i = 0; i < iMaxSavePoint.Length; ++i) {
            int iLoadTalk = PPManager.instance.getPPTalk("Talk" + iMaxSavePoint[i]);
            if (iLoadTalk != (int) Stg_Flg.NewPlay) {
                PlayerPrefs.DeleteKey("Talk" + iMaxSavePoint[i].ToString());
            }
        }
    }

    /// <summary>
    /// Reactivates all four talk title buttons through their cached references. The references must
    /// already have been set by setTalkTitle, or this throws.
    /// </summary>
    protected override void resetTalkButton() {
        goTalkButton1.SetActive(true);
        goTalkButton2.SetActive(true);
        goTalkButton3.SetActive(true);
        goTalkButton4.SetActive(true);
    }

    /// <summary>
    /// Starts event 1 once, in room 7, after both Chara5 topics are done. The flag is set and saved
    /// right away, so the three-second delay in the coroutine cannot let it start twice.
    /// </summary>
    protected override void chkEventStart1() {
        if (bTalk1Chara5Talked && bTalk2Chara5Talked && !bStartEvent1 && iNowBg == 7) {
            StartCoroutine("scEventStart1", 3.0f);
            bStartEvent1 = true;
            PPManager.instance.setPPEventStatus(1);
        }
    }

    /// <summary>
    /// Raises the mask to depth 74 when a character is present, greys the buttons, waits fTime,
    /// then shows the phone in room 7 and plays row 213.
    /// </summary>
    protected override IEnumerator scEventStart1(float fTime) {
        if (goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 74;
        }

        if (goBg07 == null) {
            goBg07 = GameObject.Find("Bg07(Clone)");
        }
        setButtonColorDefult();
        setButtonColorGray();
        yield return new WaitForSeconds(fTime);
        goBg07.transform.FindChild("bg_sumaho").gameObject.SetActive(true);
        ctrlTalk(213, true, true);
    }

    /// <summary>
    /// Same setup as scEventStart1 without the phone: after fTime it plays row 811.
    /// </summary>
    protected override IEnumerator scEventStart2(float fTime) {
        if (goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 74;
        }
        setButtonColorDefult();
        setButtonColorGray();
        yield return new WaitForSeconds(fTime);
        ctrlTalk(811, true, true);
    }
    /// <summary>
    /// Grants items tied to finished talk rows: Item10 once after row 268 and Item18 after row 471.
    /// It then applies gray-screen depth 1201.
    /// </summary>
    protected override void setEndTalkGetItem(string[] strArrArg) {
        switch (int.Parse(strArrArg[0])) {
            case 268:
                if (!bItem10Get) {
                    ctrlGetItem("Item10");
                    bItem10Get = true;
                }
                break;
            case 471:
                ctrlGetItem("Item18");
                break;
        }

        if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }
    }

    /// <summary>
    /// Runs the staged flashback for three finished rows. After row 68 an overlay fades in and row
    /// 75 follows. After row 84 the overlay is replaced by a room still over a black screen and
    /// scKaisouRouka takes over. After row 106 scKaisouReturn brings back room 1.
    /// </summary>
    protected override void setEndTalkSpecialProcessing(string[] strArrArg) {
        if (int.Parse(strArrArg[0]) == 68) {
            setMiddleObj("Bg_still/bg_kabin", ref goBgKabin);
            StartCoroutine("scKaisou", 2.9f);
        } else if (int.Parse(strArrArg[0]) == 84) {
            Destroy(goBgKabin);
            goBgKabin = null;
            setMiddleObj("Bg_still/bg_room", ref goBgKabin);
            setBottomObj("Common/BlackScreen", ref goBlackScreenRoom);
            // Setting the tween's start alpha to 1 makes the new still start fully opaque.
            goBgKabin.GetComponent<TweenAlpha>().from = 1.0f;
            StartCoroutine("scKaisouRouka", 3.9f);
        } else if (int.Parse(strArrArg[0]) == 106) {
            StartCoroutine("scKaisouReturn", 3.9f);
        }
    }

    /// <summary>
    /// Restores the room's character after a talk. A missing character number falls back to
    /// strFileNum, and a missing character name falls back to the room's default. The character is
    /// then removed, spawned or swapped depending on the case, and its balloon is refreshed.
    /// </summary>
    protected override void setEndTalkAfterChara() {
        if (strCharaNumTmp == null && strFileNum != null) {
            strCharaNumTmp = strFileNum;
        }
        if (strCharaName == null || strCharaName == string.Empty) {
            if (iNowBg == 7) {
                strCharaName = "Chara5";
            } else if (iNowBg == 2) {
                strCharaName = "Chara12";
            } else if (iNowBg == 5 && !bItem17Use) {
                strCharaName = "Chara6";
            } else if (iNowBg == 4) {
                strCharaName = "Chara9";
            } else if (iNowBg == 3) {
                strCharaName = "Chara10";
            }
        }

        GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
        // Only the first matching case applies. Chara4 leaves room 7, Chara6 leaves room 5 once
        // Item17 is used, a missing character is spawned from strCharaName, a character with no
        // name is removed, and Chara7 or Chara8 is replaced by Chara9.
        if (goChara != null && goChara.name == "Chara4(Clone)" && iNowBg == 7) {
            Destroy(goChara);
            goChara = null;
        } else if (bItem17Use && iNowBg == 5) {
            Destroy(goChara);
            goChara = null;
       } else if (goChara == null && strCharaName != null) {
           setBottomObj("Chara/" + strCharaName, ref goChara);
       } else if (goChara != null && strCharaName == null) {
           Destroy(goChara);
           goChara = null;
       } else if (goChara != null && (goChara.name == "Chara7(Clone)" || goChara.name == "Chara8(Clone)")) {
           Destroy(goChara);
           goChara = null;
           setBottomObj("Chara/Chara9", ref goChara);
        }

       if (strCharaName != null) {
           setTalkFukidasi(strCharaName);
       }
    }

    /// <summary>
    /// After rows 68, 84 and 106 the buttons are reset and then greyed, because a flashback
    /// coroutine is still running; after any other row they return to their defaults.
    /// </summary>
    protected override void setEndTalkButtonCtrl(string[] strArrArg) {
        if (int.Parse(strArrArg[0]) == 68 || int.Parse(strArrArg[0]) == 84 || int.Parse(strArrArg[0]) == 106) {
            setButtonColorDefult();
            setButtonColorGray();
        } else {
            setButtonColorDefult();
        }
    }

    /// <summary>
    /// Clears the per-talk state once a talk has fully ended. It also turns off search mode, so the
    /// next think or panel refresh sees the normal mode.
    /// </summary>
    protected override void setInitEndTalk() {
        strCharaNameTmp = string.Empty;
        strCharaNumTmp = null;
        bSearchMode = false;
        strCharaName = null;
        bTalkingTalk3Chara6 = false;
    }

    /// <summary>
    /// Puts the overlay at depth 71, starts its alpha tween, and plays row 75 after fTime.
    /// </summary>
    protected IEnumerator scKaisou(float fTime) {
        goBgKabin.GetComponent<UISprite>().depth = 71;
        goBgKabin.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(fTime);
        ctrlTalk(75, true, true);
    }

    /// <summary>
    /// Removes any leftover fade-in object before making a new one with a four-second tween. After
    /// fTime it turns the sepia masks on, removes both overlays, loads room 2 and fades back in
    /// over four seconds, then plays row 93 three seconds later.
    /// </summary>
    protected IEnumerator scKaisouRouka(float fTime) {
        Destroy(goSceneFadeIn);
        goSceneFadeIn = null;
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 4.0f;
        startFadeIn();

        yield return new WaitForSeconds(fTime);
        GC_GameManager.goSepiaMask.SetActive(true);
        GC_GameManager.goSepiaMask2.SetActive(true);

        Destroy(goBgKabin);
        Destroy(goBlackScreenRoom);
        goBgKabin = null;
        goBlackScreenRoom = null;
        setObjBg(2);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 4.0f;
        startFadeOut();
        yield return new WaitForSeconds(3.0f);
        ctrlTalk(93, true, true);
    }

    /// <summary>
    /// Fades out over four seconds, then after fTime turns the sepia off, loads room 1 with the
    /// later classroom sprite and fades back in. Row 115 plays three seconds later.
    /// </summary>
    protected IEnumerator scKaisouReturn(float fTime) {
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 4.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        GC_GameManager.goSepiaMask.SetActive(false);
        GC_GameManager.goSepiaMask2.SetActive(false);
        setObjBg(1);
        GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_04";
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 4.0f;
        startFadeOut();
        yield return new WaitForSeconds(3.0f);
        ctrlTalk(115, true, true);
    }

    /// <summary>
    /// This and the next two coroutines each wait fTime and then play one row: 623, 602 and 632.
    /// </summary>
    protected IEnumerator scTeijiSityoukaku(float fTime) {
        yield return new WaitForSeconds(fTime);
        ctrlTalk(623, true, true);
    }

    protected IEnumerator scTeijiCard(float fTime) {
        yield return new WaitForSeconds(fTime);
        ctrlTalk(602, true, true);
    }

    protected IEnumerator scStg5LastTalk(float fTime) {
        yield return new WaitForSeconds(fTime);
        ctrlTalk(632, true, true);
    }

    /// <summary>
    /// Starts room 5's first-visit talk when the player is in room 5 and has not seen it;
    /// scPlace5Talk then sets the flag.
    /// </summary>
    protected override void setPlace5Event() {
        if (!bFirstShowPlace5 && iNowBg == 5) {
            StartCoroutine("scPlace5Talk", 2.0f);
        }
    }

    private void destoryKeizibanBg() {
    }

    /// <summary>
    /// Handles showing a filed item to a character number. It hides the selection message, closes
    /// the file menu and search mode, and then picks a row. Item17 to Chara6, Item16 to Chara9 and
    /// Item19 to Chara9 (after Item16) progress the story and save the use. Other combinations play
    /// the character's generic reaction.
    /// </summary>
    protected override void setUseItemCharaAction(string strSelectCharaNum, string strCharaNum) {
        bUsingItem = true;

        // もしここに来たら、テキストを表示しない
        GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
        GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;

        // bUsingItem is set first so resetToFileMenuOpt, called through resetToFileMenu, does not
        // refund the gauge charge.
        resetToFileMenu();
        setButtonColorGray();
        // 調査モードではアイテムを使ったら、調査モードを解除
        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(false);
        }

        switch (strSelectCharaNum) {
            // Item17 shown to Chara6 plays row 435 and saves the use. Shown to Chara4 outside
            // Chara6's third topic it plays 135, and shown to Chara9 it plays 651 after Item16 is
            // used or 826 before.
            case "Item17":
                if (strCharaNum == "6" && listItem.Contains("Item17")) {
                    ctrlTalk(435, true, true);
                    bItem17Use = true;
                    PPManager.instance.setPPUseItem(17);
                    return;
                }
                if (strCharaNum == "4" && !bTalkingTalk3Chara6) {
                    ctrlTalk(135, true, true);
                    return;
                }
                if (strCharaNum == "9" && bItem16Use) {
                    ctrlTalk(651, true, true);
                } else if (strCharaNum == "9") {
                    ctrlTalk(826, true, true);
                }
                break;
            // Item16 shown to Chara9 plays row 620 and saves the use, which unlocks Chara9's later
            // topic rules and greys the Item16 icon in chkItemSelected.
            case "Item16":
                if (strCharaNum == "9" && listItem.Contains("Item16")) {
                    ctrlTalk(620, true, true);
                    bItem16Use = true;
                    PPManager.instance.setPPUseItem(16);
                    return;
                }
                if (strCharaNum == "4" && !bTalkingTalk3Chara6) {
                    ctrlTalk(135, true, true);
                    return;
                }
                if (strCharaNum == "6") {
                    ctrlTalk(426, true, true);
                    return;
                }
                if (strCharaNum == "9" && bItem16Use) {
                    ctrlTalk(826, true, true);
                }
                break;
            // Item19 counts only after Item16 has been used and while Item16 is still filed. It
            // then plays row 667 and marks Chara9's fourth topic as talked, the only place that
            // flag is set in this class.
            case "Item19":
                if (strCharaNum == "9" && listItem.Contains("Item16") && bItem16Use) {
                    ctrlTalk(667, true, true);
                    bItem19Use = true;
                    PPManager.instance.setPPUseItem(19);
                    bTalk4Chara9Talked = true;
                    strLoadTalkFlg = "Talk4Chara9";
                    return;
                }
                if (strCharaNum == "4" && !bTalkingTalk3Chara6) {
                    ctrlTalk(135, true, true);
                    return;
                }
                if (strCharaNum == "6") {
                    ctrlTalk(426, true, true);
                    return;
                }
                if (strCharaNum == "9") {
                    ctrlTalk(826, true, true);
                }
                break;
            // Generic reactions: Chara4 gives 135 unless Chara6's third topic is running, Chara6
            // gives 426, and Chara9 gives 826 before Item16 is used and 651 after.
            default:
                if (strCharaNum == "4" && !bTalkingTalk3Chara6) {
                    ctrlTalk(135, true, true);
                    return;
                }
                if (strCharaNum == "6") {
                    ctrlTalk(426, true, true);
                    return;
                }
                if (strCharaNum == "9" && !bItem16Use) {
                    ctrlTalk(826, true, true);
                } else if (strCharaNum == "9" && bItem16Use) {
                    ctrlTalk(651, true, true);
                }
                break;
        }
    }

    /// <summary>
    /// Handles showing a filed character to a character on screen, with the same setup as
    /// setUseItemCharaAction. Only Chara5 shown to Chara4 has its own row, 145; every other case
    /// plays the generic reactions.
    /// </summary>
    protected override void setUseCharaItemAction(string strSelectNum, string strCharaNum) {
        bUsingChara = true;

        // もしここに来たら、テキストを表示しない
        GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
        GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;

        resetToFileMenu();
        setButtonColorGray();
        // 調査モードではアイテムを使ったら、調査モードを解除
        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(false);
        }

        switch (strSelectNum) {
            case "Chara5":
                if (strCharaNum == "4" && !bTalkingTalk3Chara6) {
                    ctrlTalk(145, true, true);
                }
                if (strCharaNum == "6") {
                    ctrlTalk(426, true, true);
                    return;
                }
                if (strCharaNum == "9" && !bItem16Use) {
                    ctrlTalk(826, true, true);
                } else if (strCharaNum == "9" && bItem16Use) {
                    ctrlTalk(651, true, true);
                }
                break;
            default:
                if (strCharaNum == "4" && !bTalkingTalk3Chara6) {
                    ctrlTalk(135, true, true);
                    return;
                }
                if (strCharaNum == "6") {
                    ctrlTalk(426, true, true);
                    return;
                }
                if (strCharaNum == "9" && !bItem16Use) {
                    ctrlTalk(826, true, true);
                } else if (strCharaNum == "9" && bItem16Use) {
                    ctrlTalk(651, true, true);
                }
                break;
        }
    }

    /// <summary>
    /// Runs when the file menu closes. It refunds the 0.1 Chara9 charge when nothing was used,
    /// restores search mode, hides the selection message, drops the cached Item16 icon, clears the
    /// using flags and refreshes the think mark.
    /// </summary>
    protected override void resetToFileMenuOpt() {
        // The refund condition matches the first charge in setFileMenuOpt plus no item or
        // character used. Example: 0.70 drops to 0.60 on opening and returns to 0.70 on closing,
        // with fDownPower reset to 0.
        if (iNowBg == 4 && goChara != null && goChara.name == "Chara9(Clone)" && listItem.Contains("Item16") && bTalk1Chara9Talked && bTalk2Chara9Talked
            && bTalk3Chara9Talked && !bItem16Use && !bUsingItem && !bUsingChara) {
            GC_GameManager.goPowerGauge.GetComponent<UISprite>().fillAmount += 0.1f;
            fDownPower = 0f;
        }
        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(true);
            GC_GameManager.goSearchFrame.SetActive(true);
            GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
            setTwoButtonColorGray();
        }
        if (GameObject.Find("FileSelectMessage").activeSelf) {
            GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
            GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;
        }
        // The cached icon is destroyed and the reference cleared, so chkItemSelected looks it up
        // again on the next opening.
        if (goItemSelectedObj != null) {
            Destroy(goItemSelectedObj);
            goItemSelectedObj = null;
        }

        // The using flags are cleared only after the refund check above has read them.
        bUsingItem = false;
        bUsingChara = false;

        setThinkCheckPanel(iNowBg);
    }

    /// <summary>
    /// Greys out the Item16 icon and disables its collider in front of Chara9 in room 4 after
    /// Item16 has been used and before Item19 has, so Item16 cannot be shown again then. The colour
    /// is RGB 70, 70, 70 at full alpha. If the icon is not found, nothing happens.
    /// </summary>
    protected override void chkItemSelected() {
        if (goItemSelectedObj == null) {
            goItemSelectedObj = GameObject.Find("Item16icon(Clone)");
        }
        if (goItemSelectedObj == null) {
            return;
        }
        if (goChara != null && goChara.name == "Chara9(Clone)" && iNowBg == 4 && bItem16Use && !bItem19Use) {
            goItemSelectedObj.GetComponent<BoxCollider>().enabled = false;
            goItemSelectedObj.GetComponent<UISprite>().color = new Color32(70, 70, 70, 255);
        }
    }

    /// <summary>
    /// In search mode with Item15 filed, the mask's collider is turned off, matching the case where
    /// setFileMenuOpt makes no gray screen. Otherwise the mask depth is 64 with a character present
    /// and 79 without.
    /// </summary>
    protected override void chkItemUsePossible() {
        if (bSearchMode && listItem.Contains("Item15")) {
            GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
        } else if (goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
        } else {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
        }
    }

    /// <summary>
    /// 概要：思考更新
    /// </summary>
    private void setThinkUpdate() {
        if (bThinkRoukaThree) {
            bThinkRoukaTwo = false;
            bThinkRoukaOne = false;
        } else if (bThinkRoukaTwo) {
            bThinkRoukaOne = false;
        }
        if (bThinkTosyosituTwo) {
            bThinkTosyosituOne = false;
        }
        if (bThinkSyoukougutiTwo) {
            bThinkSyoukougutiOne = false;
        }
    }

    /// <summary>
    /// Seeds a new game's file with Item1 to Item12 and eight characters, and saves each by number,
    /// so a reload restores them without going through ctrlGetItem or ctrlGetChara.
    /// </summary>
    protected void setAddFile() {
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
        listChara.Add("Chara1");
        listChara.Add("Chara3");
        listChara.Add("Chara5");
        listChara.Add("Chara6");
        listChara.Add("Chara10");
        listChara.Add("Chara11");
        listChara.Add("Chara12");
        listChara.Add("Chara13");

        // 最初から持っていたアイテムの値もPPに格納。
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

        // 最初から持っていたキャラの値もPPに格納。
        PPManager.instance.setPPHaveChara("1", 1);
        PPManager.instance.setPPHaveChara("3", 3);
        PPManager.instance.setPPHaveChara("5", 5);
        PPManager.instance.setPPHaveChara("6", 6);
        PPManager.instance.setPPHaveChara("10", 10);
        PPManager.instance.setPPHaveChara("11", 11);
        PPManager.instance.setPPHaveChara("12", 12);
        PPManager.instance.setPPHaveChara("13", 13);
    }

    /// <summary>
    /// Ends the stage. It deactivates everything, raises the saved clear number only when this
    /// stage is higher, then moves the challenge number on by one and saves it. It deletes the
    /// Start key and begins scEndStg after three seconds. Example: clear 5 with challenge 6 saves
    /// clear 6 and challenge 7.
    /// </summary>
    protected override void setEndStg() {
        setAllNotActive(true);

        // クリアした場合
        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }

        // 挑戦したステージ数
        AppManager.instance.iChallengeStgNum++;
        PPManager.instance.setPP("ChallengeStgNum", AppManager.instance.iChallengeStgNum);

        // Deleting the Start key removes that saved value before the next stage is loaded.
        PlayerPrefs.DeleteKey("Start");

        StartCoroutine("scEndStg", 3.0f);
    }

    /// <summary>
    /// 3月用のiNumTemp値を取得
    /// </summary>
    /// <returns></returns>
    protected override string setForSangatuTaiou() {
        return "Chara66";
    }

}
