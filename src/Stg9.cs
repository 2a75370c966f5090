/*
 * Runs one stage of a talk-driven game by filling in the StgBase hooks for moving between places,
 * the item and chara file screen, talks, common talks, think talks and save points. Numbered rows
 * in strStgLoadText drive the flow. When a talk or common talk ends, its number picks a coroutine.
 * Most of these fade in, swap the background or still while covered, fade out and start the next
 * talk. iNowBg holds the current place and is read by the move menu, think check panel and saves.
 * Save points are the talk numbers in iMaxSavePoint, stored through PPManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Most integers passed below to ctrlTalk, ctrlCommon or ctrlThink are row numbers in the stage's
/// talk data, so changing one changes which line of script plays.
/// </summary>
public class Stg9 : StgBase {
    private GameObject goBg01;
    private GameObject goBg04;
    private GameObject goBg07;
    private GameObject goBgTown;
    /// <summary>
    /// Still spawned by scKaisouTaikukan; scMoveStg destroys it before loading the next place
    /// background so it does not remain on screen.
    /// </summary>
    private GameObject goBgTaikukan;
    /// <summary>
    /// Holds whichever still scSityoukakumaeTalk or scToSityoukakusitu spawned; the later
    /// transitions destroy it before loading another background.
    /// </summary>
    private GameObject goBgSityoukaku;
    private GameObject goBlackScreenKyousitu;
    /// <summary>
    /// goStillChild and goBlackScreenChild are created at talk 10 by setNextTalkOption; the cover
    /// is removed at talk 26 and the still at talk 84.
    /// </summary>
    private GameObject goStillChild;
    private GameObject goBlackScreenChild;
    /// <summary>
    /// Looked up by name the first time it is needed and then reused by setFileMenuOpt and both
    /// setThinkCheckPanel overloads.
    /// </summary>
    private GameObject goThinkCheck;
    private string strQuestionName;
    private bool bItem7Get;
    private bool bItem8Get;
    private bool bItem9Get;
    private bool bItem10Get;
    private bool bItem11Get;
    private bool bItem18Get;
    private bool bItem19Get;
    /// <summary>
    /// Bg04(Clone) as found by setPlace, used to hide its bg_tosyositu_PC child.
    /// </summary>
    private GameObject goTosyosituPc;
    /// <summary>
    /// Root of ToMoveStg2(Clone), cached by setNextMoveMenuOpt; goTemp2 holds its MoveButton child.
    /// </summary>
    private GameObject goTemp;
    private GameObject goTemp2;
    private string strFaceNumTemp;
    private string strFaceTemp;
    private string strBodyNumTemp;
    private string strBodyTemp;
    private string strHandNumTemp;
    private string strHandTemp;
    private int iItemCount;
    private int iCharaCount;
    private bool bItemDetailPic1;
    /// <summary>
    /// Each flag is set by setItemText when that item's text is shown; setPicDetail needs both the
    /// flag and the matching item name before it enables the picture detail button.
    /// </summary>
    private bool bItemDetailPic4;
    private bool bItemDetailPic7;
    private bool bItemDetailPic9;
    private bool bItemDetailPic10;
    private bool bItemDetailPic11;
    private bool bItemDetailPic13;
    private bool bItemDetailPic19;
    /// <summary>
    /// Detail picture spawned by showPicDetail and destroyed by resetPicDetail.
    /// </summary>
    private GameObject goZmItemTmp;
    /// <summary>
    /// Scratch strings for the numeric part of an item or chara name while it is saved; each is set
    /// back to null right after use.
    /// </summary>
    private string strItemNumReplace;
    private string strCharaNumReplace;
    /// <summary>
    /// Cached detail label; destroyZmItem nulls it so the next setItemText or setCharaText enables
    /// and fetches it again.
    /// </summary>
    private UILabel uilZmFileLabelDetail;
    private GameObject goZmItemPicDetail;
    private GameObject goItemSelectedObj;
    /// <summary>
    /// Gray screen depth saved by showPicDetail before it raises the depth to 6004, and restored by
    /// resetPicDetail.
    /// </summary>
    private int iGrayScreenDepth;
    /// <summary>
    /// Talk number that loadTalk resumes from; it is only assigned inside loadTalk.
    /// </summary>
    private int iTalkSaveLastNum;
    /// <summary>
    /// Set by setThinkComment when a place's Step1 think talk has been started;
    /// setThinkCheckPanel(int) shows the check mark for that place only when its flag is true.
    /// </summary>
    private bool bThinkKyousituOne;
    private bool bThinkRoukaOne;
    private bool bThinkRoukaThree;
    private bool bThinkTaikukanOne;
    private bool bThinkSityoukakuOne;
    private bool bThinkSyoukougutiOne;
    private bool bThinkNakaniwaOne;
    /// <summary>
    /// Talk numbers that act as save points. setTalkSave keeps at most one of them stored, while
    /// loadTalk and resetTalkSave scan the whole array.
    /// </summary>
    private int[] iMaxSavePoint = new int[] { 1, 41, 65, 83, 98, 139 };

    //ステージ9初期化オプション
    protected override void StartStg() {
        // The BGM channel is cleared before the five tracks this stage uses are set up, so only
        // kanasimi starts and strNowBGM records it.
        AudioManager.instance._Destroy(enumSoundType.BGM, true);
        AudioManager.instance._SetData("kanasimi", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("horror_inai", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("horror_huan", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("saiban", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("horror_usagi", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._Play("kanasimi");
        strNowBGM = "kanasimi";
        // Continuing a saved game rebuilds the background, resumes from the last save point and
        // checks the ad video.
        if (iFirstStartFlg == (int)Stg_Flg.StgPlay) {
            loadBg();

            loadTalk();
            chkAdUnityVideo();
        }
        // Move buttons 2 to 7 are all enabled for this stage; setPlaceButton reads flags 2 to 5.
        bAddPlacePanel = true;
        bPlaceButton2 = true;
        bPlaceButton3 = true;
        bPlaceButton4 = true;
        bPlaceButton5 = true;
        bPlaceButton6 = true;
        bPlaceButton7 = true;
        // Mask depth 64 applies when a chara is shown and the talk window is closed, otherwise 79;
        // the same two depths are used by the same rule elsewhere in this class.
        if (!GC_GameManager.C_TalkObj.goParrent.activeSelf && goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
        } else {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
        }
        // A new play grants every file at once, saves talk 1, place 10 and think step 1, then
        // starts talk 1 through the 7 second delay in scTalkStart.
        if (iFirstStartFlg == (int)Stg_Flg.NewPlay) {
            setAddFile();
            // Place 10 is the one setPlace(int) does not load a Bg_still background for.
            iNowBg = 10;
            PPManager.instance.setPPTalk(1);
            PPManager.instance.setPPBg(10);
            setPlace();
            strThinkStatus = "Step1";
            PPManager.instance.setPPThinkStatus(1);
            StartCoroutine("scTalkStart");
            setButtonColorGray();
        }
    }

    IEnumerator scTalkStart() {
        // Waits a fixed 7 seconds before talk 1; StartStg grays the buttons for this wait.
        yield return new WaitForSeconds(7.0f);
        ctrlTalk(1, true, true);
    }

    //移動メニューオプション
    protected override void setMoveMenuPlace() {
        // Order matters: setPlaceButton re-enables the colliders of places 2 to 4, and
        // setNowPlacePanel runs after it so the current place's collider ends up off. Example:
        // with iNowBg 3, Place3 is first enabled and then disabled again.
        setButtonColorGray();
        setBottomObj("ToMoveStg1");
        setGrayScreen();
        startGrayScreen();
        // The gray screen created just above is given a fixed depth of 67.
        GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth = 67;
        chkAddPlacePanel();
        setPlaceButton();
        setNowPlacePanel();
    }

    //移動ボタンのオプション
    protected override void movePlaceOpt() {
        //Itemの初期化
        setInitItem();
        //背景Itemの削除
        MyLib.MyMethod.setDestroyTag("ItemBg");
        //キャラの削除
        MyLib.MyMethod.setDestroyTag("Chara");
        //キャラ用会話Labelの削除
        if (goCharaComment != null) {
            // Only the comment sprite is hidden; the object stays referenced in goCharaComment.
            goCharaComment.GetComponent<UISprite>().enabled = false;
        }
        Destroy(goChara);
        goChara = null;
        setPlace();
    }

    //何かパネル出した時の、クリック禁止
    protected override void chkAddPlacePanel() {    //移動メニュー禁止(パネル表示中だから)
        // setDownButton runs only while bAddPlacePanel is true, and StartStg sets it true for this
        // stage.
        if (bAddPlacePanel) {
            setDownButton();
        }
    }

    //現在位置パネル
    protected override void setNowPlacePanel() {
        // Places 1 to 4 are handled here and 5 to 7 in setNowPlacePanelOpt. For the current place
        // a NowPlacePanel is spawned and the matching Place button's collider is turned off so the
        // player cannot move to where they already are.
        if (iNowBg <= 4) {
            setBottomObj("NowPlacePanel" + iNowBg);
        }
        switch (iNowBg) {
            case 1:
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
            default:
                break;
        }
    }

    //ステージ別の現在位置パネル
    protected override void setNowPlacePanelOpt() {
        // Same as setNowPlacePanel for places 5 to 7; any other value does nothing.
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
            default:
                break;
        }
    }

    //移動メニュー現在位置パネれ後の解除
    protected override void setPlaceButton() {
        // Each set flag shows and unlocks its move button, found by the Place name; flag 5 only
        // re-runs chkAddPlacePanel.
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


    //ファイル開いた時のオプション
    protected override void setFileMenuOpt() {
        // Input is masked at depth 79 while the file screen is open, but the mask still lets the
        // file screen be used.
        GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;        //入力禁止(ただしファイル画面は開ける)
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
        // In search mode the search UI and the think check are hidden; resetToFileMenuOpt and
        // setThinkCheckPanel bring them back later.
        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(false);
            if (goThinkCheck == null) {
                goThinkCheck = GameObject.Find("ThinkCheck");
            }
            goThinkCheck.GetComponent<UISprite>().enabled = false;

        }
        setBottomObj("File");
        bFirstFileMenu = true;
        // The item box, selection state and button colours are set before bFileMenuActive turns on
        // and the gray screen appears.
        setFirstItemBox();
        chkItemSelected();
        setButtonColorGray();
        bFileMenuActive = true;
        setGrayScreen();
        startGrayScreen();
    }


    //アイテムを取得
    protected override void ctrlGetItem(string strItemName) {
        // Plays the pickup sound and writes the detail text before any capacity check, so the text
        // changes even when the list is full.
        AudioManager.instance._Play("get");
        setItemText(strItemName);                         //アイテムの情報を取得
        // Nothing is shown or stored once listItem holds iMaxItem entries.
        if (listItem.Count < iMaxItem) {                          //選択されていないとき
            //アイテム名から画像がもらえる
            GC_ItemManager.setZmItem(strItemName);
            bZmItemSelect = true;
            setGrayScreen();
            startGrayScreen();
            GC_GameManager.goBatuButton.SetActive(true);
            // A name already in listItem, for example after setAddFile, returns after the zoom
            // view opens but before saving or removing the background object, so it is only shown
            // again.
            bItemListContains = listItem.Contains(strItemName);     //リストに入っているかの判定
            if (!bItemListContains) {
                listItem.Add(strItemName);
            } else {
                return;
            }
            // Example: Item18 becomes 18 and is saved as setPPHaveItem("18", 18); a name with no
            // number after Item would make int.Parse throw.
            strItemNumReplace = strItemName.Replace("Item", System.String.Empty);
            PPManager.instance.setPPHaveItem(strItemNumReplace, int.Parse(strItemNumReplace));
            strItemNumReplace = null;
            //元の背景から消す
            destroyViewItem(strItemName);
        }
    }


    //アイテムもらえるトーク
    protected override void ctrlGetItemTalk(string[] strArrArg) {
        // Only Item1 has behaviour: input is masked, search mode hidden, a gray screen shown and
        // common talk 13 started.
        switch (strArrArg[0].ToString()) {
            case "Item1":
                GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;        //会話中はfileメニューを開けないようにしておく
                GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
                GC_GameManager.goSerchMode.SetActive(false);
                setGrayScreen();
                startGrayScreen();
                //グレー取得完了済みのやつ
                ctrlCommon(13);
                break;
            case "Item2":
                break;
            case "Item3":
                break;
        }
    }

    //会話中にもらうキャラ
    protected override void ctrlGetChara(string strArrArg) {
        // Uses the same add-once rule as items: a duplicate returns before saving. Example: Chara9
        // is saved as setPPHaveChara("9", 9).
        bCharaListContains = listChara.Contains(strArrArg);     //リストに入っているかの判定

        if (!bCharaListContains) {
            listChara.Add(strArrArg);
        } else {
            return;
        }
        strCharaNumReplace = strArrArg.Replace("Chara", System.String.Empty);
        PPManager.instance.setPPHaveChara(strCharaNumReplace, int.Parse(strCharaNumReplace));
        strCharaNumReplace = null;
    }

    //元の背景から消す
    protected override void destroyViewItem(string strItemName) {
        //アイテム名から元の背景から削除する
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
            default:
                break;
        }
        // Frees assets left unreferenced by the destroyed object.
        Resources.UnloadUnusedAssets();
    }

    protected override void destroyZmItem() {
        // Closes the zoom view of an item or chara, restores the icon it came from and clears the
        // selection.
        AudioManager.instance._Play("cancel");
        // When the zoom was opened from the file screen, button colours are reset and input stays
        // masked at depth 79.
        if (bFileMenuActive) {
            resetFileButtonColor();
            GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;        //会話中はfileメニューを開けないようにしておく
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
        }

        MyLib.MyMethod.setDestroyTag("ItemZm");
        GC_GameManager.goZmItemBg.SetActive(false);             //背景消去
        GC_GameManager.goBatuButton.SetActive(false);           //×ボタン消去

        if (goZmItemPicDetail != null) {
            goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
        }


        // The gray screen is removed only when there is no File(Clone) or the search frame is
        // active; otherwise it stays for the file screen.
        GameObject goTmp = GameObject.Find("File(Clone)");
        if (goTmp == null || GC_GameManager.goSearchFrame.activeSelf)//all消去したら戻るボタンは表示しなくていいわけだし
        {
            MyLib.MyMethod.setDestroyTag("GrayScreen");                      //グレーフィルター消す
        }

        // The icon is found by name before strItemSelectNum is cleared below. Example: Item4 gives
        // Item4icon(Clone), whose collider is turned back on.
        if (goItemBoxSelect != null) {
            //消した時は色情報を与え大きさを戻して白エッジを消し、
            //アイテムが押せなくては見れないの番犬、当たり判定を有効にする
            goItemBoxSelect.GetComponent<UISprite>().enabled = false;
            GameObject goTmpObjItemBox = GameObject.Find(strItemSelectNum + "icon(Clone)");         //カーソルあてたら当たり判定有効化
            goTmpObjItemBox.GetComponent<BoxCollider>().enabled = true;
        }
        if (goCharaBoxSelect != null) {
            //消した時は色情報を与え大きさを戻して白エッジを消し、
            //アイテムが押せなくては見れないの番犬、当たり判定を有効にする
            goCharaBoxSelect.GetComponent<UISprite>().enabled = false;
            // Same as the item case, using strCharaSelectNum for the name.
            GameObject goTmpObjCharaBox = GameObject.Find(strCharaSelectNum + "icon(Clone)");         //カーソルあてたら当たり判定有効化
            goTmpObjCharaBox.GetComponent<BoxCollider>().enabled = true;
        }
        // Resets the selection state so the next tap starts a new selection from click count 1.
        iClickCount = 1;
        strItemSelectNum = null;
        bZmItemSelect = false;

        Resources.UnloadUnusedAssets();
        // Clearing the cache makes the next detail-text call enable and fetch again the label that
        // is disabled on the next line.
        uilZmFileLabelDetail = null;
        GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = false;
        //目的が入っている場合は目的チェックのパネル出すメソット
        setThinkCheckPanel(iNowBg);
    }


    /// <summary>
    /// Per-place sprite changes after a move: place 1 swaps the kyousitu_moji sprite, and place 4
    /// hides the bg_tosyositu_PC child of Bg04(Clone).
    /// </summary>
    protected override void setPlace() {
        switch (iNowBg) {
            case 1:
                GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_05";
                break;
            case 4:
                goTosyosituPc = GameObject.Find("Bg04(Clone)");
                goTosyosituPc.transform.FindChild("bg_tosyositu_PC").gameObject.SetActive(false);
                break;
            default:
                break;
        }
        // With a chara on screen the mask drops to depth 64.
        if (goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
        }
    }

    //背景ブラグエラー時処理オプション
    protected override void setBgColliderAction(string[] strArrArg) {
        // Maps the tapped background collider's name to a common talk number. Several names share
        // one, for example sityoukaku_mado, sityoukaku_tukue, sityoukaku_plate and sityoukaku_yuka
        // all start 335. Names not listed only hide search mode and gray the buttons.
        GC_GameManager.goSerchMode.SetActive(false);
        //toolbar系はグレー
        setButtonColorGray();
        switch (strArrArg[0]) {
            //教室
            case "kyousitu_kokuban":
                ctrlCommon(273);
                break;
            case "kyousitu_kyoutaku":
                ctrlCommon(277);
                break;
            case "kyousitu_keijiban":
                ctrlCommon(281);
                break;
            case "kyousitu_tukue":
                ctrlCommon(269);
                break;
            case "kyousitu_map":
                ctrlCommon(156);
                break;

            //廊下
            case "rouka_Oku":
                ctrlCommon(265);
                break;
            case "rouka_Mado":
                ctrlCommon(260);
                break;

            case "taikukan_Iriguchi":
                ctrlCommon(31);
                break;
            //図書室
            case "tosyositu_hondana":
                ctrlCommon(285);
                break;
            case "tosyositu_PC":
                ctrlCommon(293);
                break;
            case "tosyositu_mado":
                ctrlCommon(289);
                break;
            case "tosyositu_kaunta":
                ctrlCommon(301);
                break;
            case "tosyositu_tana":
                ctrlCommon(305);
                break;
            case "tosyositu_tukue":
                ctrlCommon(55);
                break;
            case "sityoukaku_mado":
                ctrlCommon(335);
                break;
            // Common talk 332 is the one setEndCommonOption turns into the scToSityoukakusitu
            // transition.
            case "sityoukaku_tobira":
                ctrlCommon(332);
                break;
            case "sityoukaku_tukue":
                ctrlCommon(335);
                break;
            case "sityoukaku_plate":
                ctrlCommon(335);
                break;
            case "sityoukaku_yuka":
                ctrlCommon(335);
                break;
            case "syoukouguti_keijiban":
                ctrlCommon(128);
                break;
            case "syoukouguti_getabako":
                ctrlCommon(310);
                break;
            // This child is made active by scEventStart1 before it can be tapped.
            case "bg_sumaho":
                ctrlCommon(185);
                break;
            case "bg_taikukan":
                ctrlCommon(329);
                break;
            case "nakaniwa_haisuikou":
                ctrlCommon(326);
                break;
            case "nakaniwa_kousya":
                ctrlCommon(314);
                break;
            case "nakaniwa_ueki":
                ctrlCommon(318);
                break;
            case "nakaniwa_bench":
                ctrlCommon(322);
                break;
            // bg_keiziban and keiziban_card are matched but start nothing.
            case "bg_keiziban":
                break;
            case "bg_syoukouguti_houki":
                ctrlCommon(243);
                break;
            case "keiziban_card":
                break;
            case "pera":
                // Hides and disables the pera child of goBg instead of starting a talk.
                GameObject goPera = goBg.transform.FindChild("pera").gameObject;
                goPera.GetComponent<UISprite>().enabled = false;
                goPera.GetComponent<BoxCollider>().enabled = false;
                break;


            default:
                break;
        }
    }


    //ファイルから背景戻すとき 名前で判定
    protected override void setPlace(int iNowBg) {
        // The parameter hides the iNowBg field, so this method uses only the argument. Example: 4
        // is formatted as Bg_still/Bg04, while 10 loads nothing.
        if (iNowBg != 10) { //青背景じゃなかったら
            string strBgDir = "Bg_still/Bg" + iNowBg.ToString("00");
            setBottomObj(strBgDir);
        }
        // goCharaComment is looked up by name if it has not been set yet.
        if (goCharaComment == null) {
            goCharaComment = GameObject.Find("Comment");
        }
        // Per-place sprite changes after the background is loaded: place 1 swaps a sprite name,
        // and places 4 and 5 hide one sprite each.
        switch (iNowBg) {
            case 1:
                GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName = "bg_kyousitu_05";
                break;
            case 4:
                GameObject.Find("bg_tosyositu_PC").GetComponent<UISprite>().enabled = false;
                break;
            case 5:
                GameObject.Find("sityoukaku_saku").GetComponent<UISprite>().enabled = false;
                break;
            default:
                break;
        }
    }

    protected override IEnumerator scFadeIn(float fTime) {
        // Removes the fade-in object after fTime and then chains scFadeOut with a fixed 2 seconds,
        // so one start clears both fade objects.
        yield return new WaitForSeconds(fTime);
        Destroy(goSceneFadeIn);
        goSceneFadeIn = null;
        Resources.UnloadUnusedAssets();
        StartCoroutine("scFadeOut", 2f);
    }
    //フェードアウト (色変的なの)
    protected override IEnumerator scFadeOut(float fTime) {
        yield return new WaitForSeconds(fTime);
        Destroy(goSceneFadeOut);
        goSceneFadeOut = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Scene effects keyed on the talk number. Talk 10 adds a still and a black cover at depth 68
    /// that stay until talk 26, where the chara is removed, the still's alpha tween starts and the
    /// cover is destroyed. Talk 84 replaces the still with the restarted sepia masks, and talk 89
    /// hides them.
    /// </summary>
    protected override void setNextTalkOption(int talkNum) {
        //バイオハザード終わり(佐倉先生編)
        if (talkNum == 10) {
            setMiddleObj("Bg_still/still_child", ref goStillChild);
            setBottomObj("Common/BlackScreen", ref goBlackScreenChild);
            goBlackScreenChild.GetComponent<UISprite>().depth = 68;
            //26まで暗幕
        } else if (talkNum == 26) {
            Destroy(goChara);
            goChara = null;
            goStillChild.GetComponent<TweenAlpha>().enabled = true;
            Destroy(goBlackScreenChild);
            goBlackScreenChild = null;

        } else if (talkNum == 84) {     //セピアフィルター表示
            Destroy(goStillChild);
            goStillChild = null;
            GC_GameManager.goSepiaMask.SetActive(true);
            GC_GameManager.goSepiaMask2.SetActive(true);
            GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
            GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
        } else if (talkNum == 89) //セピアフィルター非表示
            {
            GC_GameManager.goSepiaMask.SetActive(false);
            GC_GameManager.goSepiaMask2.SetActive(false);
        } else if (talkNum == 121) {
            // Talks 121, 138 and 146 spawn fade objects that later coroutines destroy through
            // goSceneFadeInOut or goSceneFadeInDes.
            setBottomObj("Common/RedFadeOut", ref goSceneFadeInOut);
        } else if (talkNum == 138) {
            setBottomObj("Common/BlackFadeInNoDes", ref goSceneFadeInDes);
        } else if (talkNum == 146) {
            setBottomObj("Common/BlackFadeInNoDes", ref goSceneFadeInDes);
        } else if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }
    }

    //特殊処理セット
    protected override void setEndTalkOption(string[] strArrArg) {
        // These steps run in this order at the end of every talk: item rewards, the transition
        // coroutine, chara bookkeeping, button colours and resets. The event checks come last, so
        // they see the reset state.
        setEndTalkGetItem(strArrArg);                      //アイテムを取得する会話終了したらキャラ表示
        setEndTalkSpecialProcessing(strArrArg);     //特殊処理
        setEndTalkAfterChara();
        setEndTalkButtonCtrl(strArrArg);            //会話終了時のボタン挙動
        setInitTalk();                              //変数初期化
        setInitEndTalk();                           //終了処理
        chkEventStart1();                           //要件満たしてたらイベント開始
        chkEventStart2();                           //要件満たしてたらイベント開始
    }

    //コモン系が終了した時の処理　cancelボタンを押して終了したかも
    //スーマホ見終わったら処理と一緒
    protected override void setEndCommonOption(int talkNum) {
        // Common talk 332 goes straight into the scToSityoukakusitu transition and returns, so
        // search mode, the think check and button colours are not restored here.
        if (talkNum == 332) {
            StartCoroutine("scToSityoukakusitu", 2.9f);
            return;
        }
        if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }
        // Otherwise the search UI, think check, event check and button colours are restored, and
        // any chara shown for the common talk is destroyed.
        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(true);
        }
        setThinkCheckPanel(iNowBg);
        chkEventStart1();                           //要件満たしてたらイベント開始
        setButtonColorDefult();
        setTwoButtonColorGray();

        if (goChara != null) {
            Destroy(goChara);
            goChara = null;
        }
        bBornChara = false;
        if (bSearchMode) {
            GC_GameManager.goSearchFrame.SetActive(true);
        }
    }

    //supporterからコモンにとんできたときの処理 今の所なし
    protected override void setNextCommonOption(int talkNum) {
        // Only the gray screen depth is reset, to the same 1201 used after talks end.
        if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }
    }

    //目的を思いついた時、オプション
    protected override void setEndThinkOption() {
        // Refreshes the think check mark for the current place and clears bBornChara.
        setThinkCheckPanel(iNowBg);
        bBornChara = false;
    }

    //セーブを保存するとき
    protected override void setTalkSave(string strSaveFlg, int iTalkNum) {
        // Only flag "1" saves. Each save-point key other than iTalkNum is deleted. Example: at
        // talk 65, Talk65 is written and 1, 41, 83, 98 and 139 are deleted. A talk number not in
        // the array deletes all six and writes none. The place and think step are saved as well,
        // with Step1 stored as 1.
        switch (strSaveFlg) {
            case "1":
                for (int icount = 0; icount < iMaxSavePoint.Length; icount++) {
                    if (iMaxSavePoint[icount] == iTalkNum) {
                        PPManager.instance.setPPTalk(iTalkNum);
                    } else {
                        PPManager.instance.setPPTalkDelete(iMaxSavePoint[icount]);
                    }
                }
                PPManager.instance.setPPBg(iNowBg);
                if (strThinkStatus != null) {
                    string strThinkStatusTemp = strThinkStatus.Replace("Step", System.String.Empty);
                    PPManager.instance.setPPThinkStatus(int.Parse(strThinkStatusTemp));
                }
                break;
            default:
                break;
        }
    }


    //会話中にタップしたら必要な会話が実行される、ボタンを押したらその会話なし　システム
    protected override void setTalkMenuOpt(string charaNum) {
        // resetTalkChecked runs before the chara comparison; the four check sprites are hidden
        // only when a different chara from the last one is tapped.
        setButtonColorGray();
        resetTalkChecked(charaNum);
        if (strCharaNumTmp != charaNum) {//タップした時と違うキャラの時はちゃんとチェックをリセット
            resetTalkMenuOpt();
        }
        strCharaNumTmp = charaNum;
    }


    //タップしたキャラが違う場合のチェックをリセット
    protected override void resetTalkMenuOpt() {
        // Hides each of the four talk check sprites that exists.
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

    //アイテムリストから細かい説明文を取得
    protected override void setItemText(string itemName) {
        // The detail label is enabled and cached on first use and stays cached until destroyZmItem
        // clears it.
        if (uilZmFileLabelDetail == null) {
            GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
            uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
        }
        // An unknown name leaves the previous text. Items 4, 7, 9, 10, 11, 13 and 19 also set
        // their picture flag for setPicDetail.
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
                break;
            case "Item18":
                uilZmFileLabelDetail.text = "這是瘋帽子檢察官提供的。東校舍唯一的出入口資料。";
                break;
            case "Item19":
                uilZmFileLabelDetail.text = "從瘋帽子那裡拿到的白兔的手機。";
                bItemDetailPic19 = true;
                break;
        }
    }

    //キャラリストから細かい説明文を取得
    protected override void setCharaText(string charaName) {
        // Same label caching as setItemText.
        if (uilZmFileLabelDetail == null) {
            GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>().enabled = true;
            uilZmFileLabelDetail = GC_GameManager.goZmFileLabelDetail.GetComponent<UILabel>();
        }
        // From challenge stage Stg5 onward the chara title labels are looked up again by name.
        if (AppManager.instance.iChallengeStgNum >= (int)Stg_Num.Stg5) {
            goZmFileLabelTitle = GameObject.Find("ZmCharaLabelTitle");
            goZmFileLabelTitle2 = GameObject.Find("ZmCharaLabelTitle2");

        }
        // Chara2 and Chara13 share one text, as do Chara3 and Chara66; Chara66 is also what
        // setForSangatuTaiou returns.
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

    protected override void setPicDetail(string itemName) {
        // The detail button is found by name once and reused.
        if (goZmItemPicDetail == null) {
            goZmItemPicDetail = GameObject.Find("ZmPicDetailButton");
        }
        // The button is shown only for an item that has detail art and whose text setItemText has
        // already shown. Example: after Item9's text is set, setPicDetail("Item9") enables it,
        // while Item8 always disables it.
        if (bItemDetailPic4 && itemName == "Item4"
        || bItemDetailPic7 && itemName == "Item7"
        || bItemDetailPic9 && itemName == "Item9"
        || bItemDetailPic10 && itemName == "Item10"
        || bItemDetailPic11 && itemName == "Item11"
        || bItemDetailPic13 && itemName == "Item13" 
        || bItemDetailPic19 && itemName == "Item19"){
            goZmItemPicDetail.GetComponent<UISprite>().enabled = true;
            goZmItemPicDetail.GetComponent<BoxCollider>().enabled = true;
        }else {
            goZmItemPicDetail.GetComponent<UISprite>().enabled = false;
            goZmItemPicDetail.GetComponent<BoxCollider>().enabled = false;
        }
    }

    protected override void showPicDetail() {
        AudioManager.instance._Play("button");
        // The current gray screen depth is saved before it is raised to 6004; resetPicDetail puts
        // it back.
        iGrayScreenDepth = GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth;
        if (goGrayScreen == null) {
            goGrayScreen = GameObject.Find("GrayScreen(Clone)");
        }
        goGrayScreen.GetComponent<UISprite>().depth = 6004;
        // The detail prefab is chosen by the selected item in strItemSelectNum; the names match
        // those that setPicDetail enables the button for.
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
            case "Item13":
                setMiddleObj("ZmItem13PicDetail", ref goZmItemTmp);
                break;
            case "Item19":
                setMiddleObj("ZmItem19PicDetail", ref goZmItemTmp);
                break;

            default:
                break;
        }
    }

    protected override void resetPicDetail() {
        AudioManager.instance._Play("cancel");
        Destroy(goZmItemTmp);
        goZmItemTmp = null;
        // Restores the gray screen to the depth saved by showPicDetail after the detail picture is
        // destroyed.
        GameObject.Find("GrayScreen(Clone)").GetComponent<UISprite>().depth = iGrayScreenDepth;
    }

    protected override void setThinkComment() {
        // Opens the talk window and, for think step Step1, starts the current place's think talk
        // and stores its think check. Place 4 stores a check but sets no flag, and
        // setThinkCheckPanel always hides the mark there. Other steps open the window without a
        // talk.
        bThinkCommentActive = true;
        GC_GameManager.goSerchMode.SetActive(false);
        GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
        setButtonColorGray();
        // The CSV talk data is loaded on demand before a think talk is started.
        if (taStgCsvFile == null) {
            setCsvData();
        }
        GC_GameManager.C_TalkObj.goParrent.SetActive(true);
        GC_GameManager.C_TalkObj.goTap.SetActive(true);
        switch (strThinkStatus) {
            case "Step1":
                if (iNowBg == 1) {
                    ctrlThink(277);
                    bThinkKyousituOne = true;
                    PPManager.instance.setPPThinkCheck("Kyousitu",1);
                } else if (iNowBg == 2) {
                    ctrlThink(271);
                    bThinkRoukaOne = true;
                    PPManager.instance.setPPThinkCheck("Rouka",1);
                } else if (iNowBg == 3) {
                    ctrlThink(265);
                    bThinkTaikukanOne = true;
                    PPManager.instance.setPPThinkCheck("Taikukan", 1);
                
                } else if (iNowBg == 7) {
                    ctrlThink(295);
                    bThinkNakaniwaOne = true;
                    PPManager.instance.setPPThinkCheck("Nakaniwa", 1);
                } else if (iNowBg == 5) {
                    ctrlThink(301);
                    bThinkSityoukakuOne = true;
                    PPManager.instance.setPPThinkCheck("Sityoukaku", 1);
                }else if (iNowBg == 6) {
                    ctrlThink(289);
                    bThinkSyoukougutiOne = true;
                    PPManager.instance.setPPThinkCheck("Syoukouguti", 1);
                }else if (iNowBg == 4) {
                    ctrlThink(282);
                    PPManager.instance.setPPThinkCheck("Tosyositu", 1);
                }
                break;
            default:
                break;
        }
    }

    protected void setThinkCheckPanel() {
        // Outside search mode the think check sprite is left as it is.
        if (!bSearchMode) {
            return;
        }
        if (goThinkCheck == null) {
            goThinkCheck = GameObject.Find("ThinkCheck");
        }
        goThinkCheck.GetComponent<UISprite>().enabled = false;
    }

    protected void setThinkCheckPanel(int iNowBgNum) {
        // Shows the check mark for a place whose think talk has run, hides it otherwise; place 4
        // always hides it, and places outside 1 to 7 leave it unchanged.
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
                } else {
                    goThinkCheck.GetComponent<UISprite>().enabled = false;
                }
                break;
            case 2:
                if (bThinkRoukaOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                } else {
                    goThinkCheck.GetComponent<UISprite>().enabled = false;
                }
                break;
            case 3:
                if (bThinkTaikukanOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                } else {
                    goThinkCheck.GetComponent<UISprite>().enabled = false;
                }
                break;
            case 4:
                goThinkCheck.GetComponent<UISprite>().enabled = false;
                break;
            case 5:
                if (bThinkSityoukakuOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                } else {
                    goThinkCheck.GetComponent<UISprite>().enabled = false;
                }
                break;
            case 6:
                if (bThinkSyoukougutiOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                } else {
                    goThinkCheck.GetComponent<UISprite>().enabled = false;
                }
                break;
            case 7:
                if (bThinkNakaniwaOne) {
                    goThinkCheck.GetComponent<UISprite>().enabled = true;
                } else {
                    goThinkCheck.GetComponent<UISprite>().enabled = false;
                }
                break;
            default:
                break;
        }
    }

    //Place1の会話開始
    protected override IEnumerator scPlace1Talk(float fTime) {
        // fTime is not used here; each place talk grays the buttons and then waits a fixed 2
        // seconds before starting.
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(773, true, true);
    }

    //Place2の会話が始まるのだよ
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
    protected override IEnumerator scPlace5Talk(float fTime) {
        setButtonColorGray();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(327, true, true);
        // Marked and saved once the talk starts, so setPlace5Event does not start it again.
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
    protected override IEnumerator scMoveStg(float fTime) {
        // Fades in, swaps the background while the screen is covered, removes the place panels and
        // fades out; the taikukan still is removed first so it does not remain over the new place.
        setFadeIn();
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        if (goBgTaikukan != null) {
            Destroy(goBgTaikukan);
            goBgTaikukan = null; 
        }
        setObjBg(iNowBg);

        MyLib.MyMethod.setDestroyTag("NowPlacePanel");

        setFadeOut();
        startFadeOut();
        // A pending death starts game over instead of restoring buttons; setGameOver sets
        // bGameOverTextStart, so this path is taken once.
        if (bDead && !bGameOverTextStart) {
            setGameOver("1");
            yield break;
        }
        setButtonColorDefult();
    }

    //セーブを読み込んだ時に、前回の続きからトークを始める
    protected override void loadTalk() {
        // The last non-zero entry in array order wins, so a later save point overrides an earlier
        // one. With nothing saved, iTalkSaveLastNum keeps its current value, which is 0 if nothing
        // set it before.
        for (int icount = 0; icount < iMaxSavePoint.Length; icount++) {
            int iLoadTalk = PPManager.instance.getPPTalk("Talk" + iMaxSavePoint[icount]);
            if (iLoadTalk != 0) {
                iTalkSaveLastNum = iLoadTalk;
            }
        }

        // The saved row's flag decides whether to resume: empty, null or StgEnd means there is
        // nothing to continue, so no talk starts.
        if (strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == string.Empty ||
            strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == null||
            strStgLoadText[iTalkSaveLastNum, (int)eCommType.Enum_flg] == "StgEnd"
            ) {//どれでもなかったら、続きでないと判断。
            return;
        }

        ctrlTalk(iTalkSaveLastNum, true, true);
        setButtonColorGray();
        // When resuming, the ad panel's tween is reset and the panel is shown with its collider
        // on, and input is masked.
        GC_GameManager.goAdPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        GC_GameManager.goAdPanel.GetComponent<BoxCollider>().enabled = true;
        GC_GameManager.goAdPanel.SetActive(true);
        GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = true;
    }

    protected override void setGameOver(string strGameOverNum) {
        //game overの処理をこの中に入れて
        //もし殺人が起こりそう幅でない場合はフェードアウトさせる。としても良い。
        bGameOverTextStart = true;
        if (strGameOverNum == "1") {//2度とこない判定
            setButtonColorGray();
            ctrlTalk(840, true, true);
        }
    }

    protected override void resetTalkSave() {
        //セーブしたポイントをすべて削除
        for (int icount = 0; icount < iMaxSavePoint.Length; icount++) {
            int iLoadTalk = PPManager.instance.getPPTalk("Talk" + iMaxSavePoint[icount]);
            if (iLoadTalk != 0) {
                PlayerPrefs.DeleteKey("Talk" + iMaxSavePoint[icount]);
            }
        }
    }

    protected override void resetTalkButton() {
        // Makes all four talk menu buttons active again.
        goTalkButton1.SetActive(true);
        goTalkButton2.SetActive(true);
        goTalkButton3.SetActive(true);
        goTalkButton4.SetActive(true);
    }

    protected override IEnumerator scEventStart1(float fTime) {
        // Raises the mask to depth 74 while a chara is shown, finds Bg07(Clone) if needed, and
        // after fTime activates bg_sumaho and starts talk 213.
        if (goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 74;
        }
        if(goBg07 == null){
            goBg07 = GameObject.Find("Bg07(Clone)");
        }
        setButtonColorDefult();
        setButtonColorGray();
        yield return new WaitForSeconds(fTime);
        // bg_sumaho becomes tappable only now; its collider leads to common talk 185.
        goBg07.transform.FindChild("bg_sumaho").gameObject.SetActive(true);
        ctrlTalk(213, true, true);
    }
    protected override IEnumerator scEventStart2(float fTime) {
        //Event2はBg07のはずだから。
        if (goChara != null) {
            // Same mask and button handling as scEventStart1, then talk 811 after fTime.
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 74;
        }
        setButtonColorDefult();
        setButtonColorGray();
        yield return new WaitForSeconds(fTime);
        ctrlTalk(811, true, true);
    }
    //アイテムをもらう設定
    protected override void setEndTalkGetItem(string[] strArrArg) {
        //アイテムで呼ばれた会話自体であること
        if (int.Parse(strArrArg[0]) == 268 && !bItem10Get) {
            ctrlGetItem("Item10");

            bItem10Get = true;
        }else if(int.Parse(strArrArg[0]) == 471){
            ctrlGetItem("Item18");
        }

        // The gray screen depth is reset to 1201 whether or not an item was given.
        if (goGrayScreen != null) {
            goGrayScreen.GetComponent<UISprite>().depth = 1201;
        }
    }

    //特殊処理をセットするよ
    protected override void setEndTalkSpecialProcessing(string[] strArrArg) {
        //教室から窓のやつはギミックなしだった。
        if (strArrArg[0] == "71") {
            StartCoroutine("scWaitTalk", 2.0f);
        } else if (strArrArg[0] == "92") {
            // iNowBg is updated before the coroutine starts, so menus and saves during the
            // transition already see the new place.
            iNowBg = 4;
            StartCoroutine("scTosyosituTalk", 1.0f);
        } else if (strArrArg[0] == "106") {
            iNowBg = 2;
            StartCoroutine("scRoukaTalk", 2.9f);
        } else if (strArrArg[0] == "110") {
            iNowBg = 5;
            StartCoroutine("scSityoukakumaeTalk", 2.9f);
        } else if (strArrArg[0] == "117") {
            StartCoroutine("scToSityoukakusitu", 2.9f);
        }else if (strArrArg[0] == "140") {
            StartCoroutine("scTosyosituTalk2", 2.9f);
        } else if (strArrArg[0] == "146") {
            StartCoroutine("scToKyousituTalk", 2.9f);
        } else if (strArrArg[0] == "176") {
            StartCoroutine("scAliceSwoon", 2.9f);
        } else if (strArrArg[0] == "178") {
            StartCoroutine("scToSaiban", 2.9f);
        } else if (strArrArg[0] == "179") {
            StartCoroutine("scTakeOffVeil", 2.9f);
        } else if (strArrArg[0] == "182") {
            StartCoroutine("scOpTaistText", 2.9f);
        } else if (strArrArg[0] == "137") {
            StartCoroutine("scLookForNeko", 2.9f);
        }
    }

    //会話終了後のchara表示をセットする
    protected override void setEndTalkAfterChara() {
        // If no chara was tapped, the file number stands in as the chara number before the mask
        // returns to depth 64.
        if (strCharaNumTmp == null && strFileNum != null) {
            strCharaNumTmp = strFileNum;
        }
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
    }

    //会話終了後のボタン挙動をセットする
    protected override void setEndTalkButtonCtrl(string[] strArrArg) {
        // The listed endings lead into a transition, so buttons are reset and then grayed. This
        // list matches setEndTalkSpecialProcessing except for 182, whose coroutine scOpTaistText
        // grays the buttons itself.
        if (strArrArg[0] == "71"
            || strArrArg[0] == "92"
            || strArrArg[0] == "106"
            || strArrArg[0] == "110"
            || strArrArg[0] == "117"
            || strArrArg[0] == "140"
            || strArrArg[0] == "146"
            || strArrArg[0] == "176"
            || strArrArg[0] == "178"
            || strArrArg[0] == "179"
            || strArrArg[0] == "137") {
            setButtonColorDefult();
            setButtonColorGray();
        } else {
            setButtonColorDefult();
        }
    }
    protected override void setInitEndTalk() {
        // Runs after setEndTalkAfterChara in setEndTalkOption, so the strCharaNumTmp set there is
        // cleared again in the same call, and search mode ends after every talk.
        strCharaNameTmp = System.String.Empty;
        strCharaNumTmp = null;
        bSearchMode = false;
        strCharaName = null;
    }


    protected IEnumerator scWaitTalk(float fTime) {
        // Plain delay of fTime before talk 83.
        yield return new WaitForSeconds(fTime);
        ctrlTalk(83, true, true);
    }

    protected IEnumerator scTosyosituTalk(float fTime) {
        // The chara is removed at once, and fTime is not used: the wait is a fixed 2 seconds
        // before talk 98.
        Destroy(goChara);
        goChara = null;
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(98, true, true);
    }
    protected IEnumerator scRoukaTalk(float fTime) {
        // Shared transition pattern: gray buttons, fade in over 3 seconds, swap the background
        // after fTime, fade out over 3 seconds, wait 2 seconds and start the next talk. Here place
        // 2 is loaded and talk 107 follows.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        //star1の背景だけ使う
        setObjBg(2);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(107, true, true);

    }
    protected IEnumerator scTosyosituTalk2(float fTime) {
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        // Destroys goSceneFadeInDes, the fade that setNextTalkOption stores for talks 138 and 146,
        // together with the sityoukaku still, before loading place 4 and talk 141.
        Destroy(goSceneFadeInDes);
        goSceneFadeInDes = null;
        Destroy(goBgSityoukaku);
        goBgSityoukaku = null;

        iNowBg = 4;
        setObjBg(4);

        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(141, true, true);
    }
    protected IEnumerator scToKyousituTalk(float fTime) {
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        // Same cleanup as scTosyosituTalk2, then place 1 is loaded; after the fade out the sepia
        // masks are restarted before talk 152.
        Destroy(goSceneFadeInDes);
        goSceneFadeInDes = null;
        Destroy(goBgSityoukaku);
        goBgSityoukaku = null;

        iNowBg = 1;
        setObjBg(1);


        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);

        GC_GameManager.goSepiaMask.SetActive(true);
        GC_GameManager.goSepiaMask2.SetActive(true);
        GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
        GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;

        ctrlTalk(152, true, true);
    }

    protected IEnumerator scAliceSwoon(float fTime) {
        // A red fade in and out plays; halfway through, Bg01(Clone) and goBg are destroyed, and
        // talk 177 starts 2.4 seconds after the start.
        setBottomObj("Common/RedFadeInOut", ref goSceneFadeInOut);
        yield return new WaitForSeconds(1.2f);
        Destroy(GameObject.Find("Bg01(Clone)"));
        Destroy(goBg);
        goBg = null;

        yield return new WaitForSeconds(1.2f);
        ctrlTalk(177, true, true);
    }

    protected IEnumerator scToSaiban(float fTime) {
        // Hides the sepia masks, clears the cover fade and sityoukaku still, loads place 12 with
        // bg_saiban1 hidden, then starts talk 179.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        GC_GameManager.goSepiaMask.SetActive(false);
        GC_GameManager.goSepiaMask2.SetActive(false);
        Destroy(goSceneFadeInDes);
        goSceneFadeInDes = null;
        Destroy(goBgSityoukaku);
        goBgSityoukaku = null;
        iNowBg = 12;
        setObjBg(12);
        GameObject.Find("bg_saiban1").GetComponent<UISprite>().enabled = false;

        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(179, true, true);
    }

    protected IEnumerator scTakeOffVeil(float fTime) {
        // While covered, the current chara is replaced by Chara/Chara33, then talk 180 follows the
        // fade out.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        Destroy(goChara);
        goChara = null;
        setBottomObj("Chara/Chara33", ref goChara);
        Destroy(goSceneFadeInDes);
        goSceneFadeInDes = null;
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(180, true, true);
    }

    protected IEnumerator scLookForNeko(float fTime) {
        // Loads place 2 and removes the cover fade and the sityoukaku still before talk 138; talk
        // 138 makes setNextTalkOption store a new cover fade in goSceneFadeInDes.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        iNowBg = 2;
        setObjBg(2);
        Destroy(goSceneFadeInDes);
        goSceneFadeInDes = null;
        Destroy(goBgSityoukaku);
        goBgSityoukaku = null;
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(138, true, true);
    }

    protected IEnumerator scLastTalk(float fTime) {
        // Moves the talk label back from the centred full-screen layout that scOpTaistText set (y
        // 20, depth 10001) to left aligned at y -153 and depth 102. It then spawns the town still,
        // removes the black screen, fades out and starts talk 202.
        setButtonColorGray();
        GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().text = System.String.Empty;
        GC_GameManager.C_TalkObj.goTalkCharaText.GetComponent<UILabel>().text = System.String.Empty;
        GC_GameManager.C_TalkObj.goFullLabel.transform.localPosition = new Vector3(-264f, -153f, 0f);
        GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().depth = 102;
        GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        GC_GameManager.C_TalkObj.goTap.GetComponent<UISprite>().depth = 100;
        setBottomObj("Bg_still/bg_town", ref goBgTown);
        Destroy(goBlackScreen);
        goBlackScreen = null;
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(202, true, true);
    }

    protected IEnumerator scSityoukakumaeTalk(float fTime) {
        // Removes every NormalBg object and shows the bg_sityoukakusitu3 still in goBgSityoukaku;
        // ending talk 117 later replaces it through scToSityoukakusitu.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        MyLib.MyMethod.setDestroyTag("NormalBg");
        setBottomObj("Bg_still/bg_sityoukakusitu3", ref goBgSityoukaku);

        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(116, true, true);
    }

    protected IEnumerator scKaisouNakaniwa(float fTime) {
        // Replaces the fade-in object with a BlackFadeInNoDes cover and does not fade out, then
        // starts talk 200 after 2 seconds.
        setButtonColorGray();
        Destroy(goSceneFadeIn);
        goSceneFadeIn = null;
        setBottomObj("Common/BlackFadeInNoDes", ref goSceneFadeIn);
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(200, true, true);
    }
    protected IEnumerator scKaisouNakaniwaReturn(float fTime) {
        // Removes the chara and the sepia masks while covered, then fades out and starts talk 204.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        Destroy(goChara);
        goChara = null;
        Resources.UnloadUnusedAssets();
        GC_GameManager.goSepiaMask.SetActive(false);
        GC_GameManager.goSepiaMask2.SetActive(false);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(204, true, true);

    }
    protected IEnumerator scKaisouKyousituReturn(float fTime) {
        // Same as the other return transitions but with 2 second fades and no chara removal,
        // ending in talk 128.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 2.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        Resources.UnloadUnusedAssets();
        GC_GameManager.goSepiaMask.SetActive(false);
        GC_GameManager.goSepiaMask2.SetActive(false);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 2.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(128, true, true);
    }

    protected IEnumerator scKaisouTosyosituReturn(float fTime) {
        // Fades in, hides the sepia masks after fTime and fades out without starting a talk or
        // graying buttons.
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        GC_GameManager.goSepiaMask.SetActive(false);
        GC_GameManager.goSepiaMask2.SetActive(false);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
    }
    protected IEnumerator scKaisouReturn(float fTime) {
        // The chara is destroyed before the wait rather than while the screen is fully covered; no
        // talk follows the fade out.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        if (goChara != null) {
            Destroy(goChara);
            goChara = null;


        }
        yield return new WaitForSeconds(fTime);
        GC_GameManager.goSepiaMask.SetActive(false);
        GC_GameManager.goSepiaMask2.SetActive(false);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
    }

    protected IEnumerator scKaisouTaikukan(float fTime) {
        // Shows the taikukan still while covered and restarts the sepia masks after the fade out,
        // before talk 212; scMoveStg removes this still on the next move.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        setBottomObj("Bg_still/bg_taikukan", ref goBgTaikukan);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        GC_GameManager.goSepiaMask.SetActive(true);
        GC_GameManager.goSepiaMask2.SetActive(true);
        GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().ResetToBeginning();
        GC_GameManager.goSepiaMask.GetComponent<TweenAlpha>().enabled = true;
        ctrlTalk(212, true, true);
    }

    protected IEnumerator scKaisouTaikukanReturn(float fTime) {
        // Hides the sepia masks while covered and starts talk 231 after the fade out.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        GC_GameManager.goSepiaMask.SetActive(false);
        GC_GameManager.goSepiaMask2.SetActive(false);
        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(231, true, true);
    }
    protected IEnumerator scOpTaistText(float fTime) {
        // Switches to the separate full-screen text mode: the chara is removed, a black screen is
        // placed at depth 10000, the full label is centred at depth 10001, and talk 188 is run
        // through ctrlTalkOpTeist instead of ctrlTalk.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        Destroy(goChara);
        goChara = null;
        GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().text = System.String.Empty;
        setBottomObj("Common/BlackScreen", ref goBlackScreen);
        goBlackScreen.GetComponent<UISprite>().depth = 10000;
        GC_GameManager.C_TalkObj.goParrent.SetActive(true);
        GC_GameManager.C_TalkObj.goFullLabel.transform.localPosition = new Vector3(-264, 20f, 0);
        GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().depth = 10001;
        GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
        GC_GameManager.C_TalkObj.goTap.GetComponent<UISprite>().depth = 10001;
        // The tap target is inactive during the 2 second wait, so it cannot be tapped until
        // ctrlTalkOpTeist has bound it.
        GC_GameManager.C_TalkObj.goTap.SetActive(false);

        yield return new WaitForSeconds(2.0f);
        ctrlTalkOpTeist(188);
        GC_GameManager.C_TalkObj.goTap.SetActive(true);
    }

    protected IEnumerator scToSityoukakusitu(float fTime) {
        // Hides the search UI and replaces the sityoukaku still with bg_sityoukaku while covered,
        // then starts talk 118; this runs after talk 117 or common talk 332.
        setButtonColorGray();
        setFadeIn();
        goSceneFadeIn.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeIn();
        yield return new WaitForSeconds(fTime);
        GC_GameManager.goSerchMode.SetActive(false);
        GC_GameManager.goSearchFrame.SetActive(false);
        Destroy(goBgSityoukaku);
        goBgSityoukaku = null;
        setBottomObj("Bg_still/bg_sityoukaku", ref goBgSityoukaku);

        setFadeOut();
        goSceneFadeOut.GetComponent<TweenAlpha>().duration = 3.0f;
        startFadeOut();
        yield return new WaitForSeconds(2.0f);
        ctrlTalk(118, true, true);
    }

    protected IEnumerator scTeijiSityoukaku(float fTime) {
        // Delay of fTime, then talk 623.
        yield return new WaitForSeconds(fTime);
        ctrlTalk(623, true, true);
    }

    protected IEnumerator scTeijiCard(float fTime) {
        // Delay of fTime, then talk 602.
        yield return new WaitForSeconds(fTime);
        ctrlTalk(602, true, true);
    }

    protected IEnumerator scStg5LastTalk(float fTime) {
        // Delay of fTime, then talk 632.
        yield return new WaitForSeconds(fTime);
        ctrlTalk(632, true, true);
    }

    //テイトトークじゃなくて暗転。
    protected IEnumerator scBlackScreenAfter(float fTime) {
        // Starts talk 3 after fTime and removes the black screen after a second fTime, so the talk
        // begins while the screen is still black.
        yield return new WaitForSeconds(fTime);
        ctrlTalk(3, true, true);
        yield return new WaitForSeconds(fTime);
        Destroy(goBlackScreen);
        goBlackScreen = null;
    }

    protected override void setPlace5Event() {
        // Starts the place 5 talk after 2 seconds only on the first visit and only while iNowBg is
        // 5.
        if (!bFirstShowPlace5) {
            if (iNowBg == 5) {
                StartCoroutine("scPlace5Talk", 2.0f);
            }
        }
    }

    //アイテムつかうきゃらけった
    protected override void setUseItemCharaAction(string strSelectCharaNum, string strCharaNum) {
        // Marks item use, hides the selection prompt, returns to the file menu and grays buttons;
        // no item and chara pair starts anything here.
        bUsingItem = true;
        GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
        GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;
        resetToFileMenu();


        setButtonColorGray();

        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(false);
        }
        switch (strSelectCharaNum) {
            default:
                break;
        }
    }

    //きゃらつかうアイテムけった
    protected override void setUseCharaItemAction(string strSelectNum, string strCharaNum) {
        // Same as setUseItemCharaAction but marks chara use with bUsingChara.
        bUsingChara = true;
        GameObject.Find("FileSelectMessage").GetComponent<UISprite>().enabled = false;
        GameObject.Find("FileSelectMessage").GetComponent<TweenAlpha>().enabled = false;
        resetToFileMenu();

        setButtonColorGray();

        if (bSearchMode) {
            GC_GameManager.goSerchMode.SetActive(false);
        }
        switch (strSelectNum) {
            default:
                break;
        }
    }
    protected override void resetToFileMenuOpt() {
        // Undoes the use mode: search mode and its frame come back with the mask collider off, the
        // prompt is hidden, the selected marker is destroyed and both use flags are cleared.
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
        if (goItemSelectedObj != null) {
            Destroy(goItemSelectedObj);
            goItemSelectedObj = null;
        }

        bUsingItem = false;
        bUsingChara = false;
    }

    //アイテムを使えない時の禁止設定
    protected override void chkItemUsePossible() {
        //調査モードで、選択肢なかったら、調査ボタン処理。↓よりあと
        //調査モードで、選択肢あったら、会話優先(チェックのいらない会話の禁止などあるし)
        if (bSearchMode && listItem.Contains("Item15")) {
            GC_GameManager.goMask.GetComponent<BoxCollider>().enabled = false;
        } else if (goChara != null) {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 64;
        } else {
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
        }
    }

    //全部もってる
    protected void setAddFile() {
        // Grants all 19 items and ten charas and saves each one; entries are appended without
        // first checking listItem, and StartStg calls this only on a new play.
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
        listItem.Add("Item16");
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
        // ToMoveStg2(Clone) is looked up once and cached in goTemp.
        if (goTemp == null) {
            goTemp = GameObject.Find("ToMoveStg2(Clone)");
        }
        // Place 5 stays gray (RGB 70) and untappable until the first-visit flags for places 1, 3,
        // 4, 6 and 7 are all set; place 2's flag is not checked.
        if (bFirstShowPlace1 && bFirstShowPlace3 && bFirstShowPlace4 && bFirstShowPlace6 && bFirstShowPlace7) {
            return;
        } else {
            goTemp2 = goTemp.transform.FindChild("MoveButton").gameObject;
            goTemp2.transform.FindChild("Place5").gameObject.GetComponent<UISprite>().color = new Color32(70, 70, 70, 255);
            goTemp2.transform.FindChild("Place5").gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    protected override void setAutoType(int iTalkNo) {
        // Nothing changes while the typing animation runs. Talk 130 turns auto-typing on with the
        // mask at depth 101, and talk 135 turns it off with depth 79. Example: at talk 130, the
        // typing interval drops to 0.01 and scAutoType is started with 131.
        if (ttTypingText.bAnimeStatus) {
            return;
        }
        if (iTalkNo == 130) {
            bAutoType = true;
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 101;
        } else if (iTalkNo == 135) {
            bAutoType = false;
            GC_GameManager.goMask.GetComponent<UISprite>().depth = 79;
            return;
        }

        if (bAutoType && !bAutoTypeReturn) {
            ttTypingText.fIntervalQ = 0.01f;
            StartCoroutine("scAutoType", iTalkNo + 1);
        }
    }
    protected IEnumerator scAutoType(int iTalkNo) {
        // After 1 second the next talk starts only if auto-typing is still on, so reaching talk
        // 135 stops the chain.
        yield return new WaitForSeconds(1.0f);
        if (bAutoType) {
            ctrlTalk(iTalkNo, true, true);
        }
    }

    protected void ctrlTalkOpTeist(int iTalkNo) {
        // The typing manager is activated and looked up by name if this mode has not used it yet.
        if (ttTypingText == null) {
            GC_GameManager.TyperManager.SetActive(true);
            ttTypingText = GameObject.Find("TyperManager").GetComponent<TypingText>();
        }
        setTypeingText(iTalkNo, strStgLoadText);
        setFontColor(iTalkNo, strStgLoadText);
        setSeAudio(strStgLoadText[iTalkNo, (int)eCommType.Enum_se]);
        setBGM(strStgLoadText[iTalkNo, (int)eCommType.Enum_bgm]);
        setStill(strStgLoadText[iTalkNo, (int)eCommType.Enum_still]);
        setEffect(strStgLoadText[iTalkNo, (int)eCommType.Enum_effect]);
        // The tap target is bound only when the typing animation is not running. A Next flag
        // advances to the next row, an empty flag ends the sequence and StgEnd ends the stage.
        // Example: row 188 with Next binds setNextTalkOpTaist with "189".
        if (strStgLoadText[iTalkNo, (int)eCommType.Enum_flg] == "Next" && !ttTypingText.bAnimeStatus) {
            MyLib.MyMethod.setBm(ref GC_GameManager.C_TalkObj.goTap, "setNextTalkOpTaist", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { (iTalkNo + 1).ToString() }, false);
        } else if (strStgLoadText[iTalkNo, (int)eCommType.Enum_flg] == System.String.Empty && !ttTypingText.bAnimeStatus) {
            MyLib.MyMethod.setBm(ref GC_GameManager.C_TalkObj.goTap, "setEndTalkOpTaist", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { (iTalkNo).ToString(), "0" }, false);
        } else if (strStgLoadText[iTalkNo, (int)eCommType.Enum_flg] == "StgEnd"&&!ttTypingText.bAnimeStatus) {
            setEndStg();
            return;
        }
    }
    protected void setNextTalkOpTaist(string[] strArrArg) {
        int iTalkNo = int.Parse(strArrArg[0]);
        // Taps are ignored while text is still typing.
        if (ttTypingText.bAnimeStatus) {
            return;
        }
        AudioManager.instance._Play("button");

        ctrlTalkOpTeist(iTalkNo);
    }

    protected void setEndTalkOpTaist(string[] strArrArg) {
        if (ttTypingText.bAnimeStatus) {
            return;
        }
        AudioManager.instance._Play("button");

        // Row 201 ends this mode by starting scLastTalk, which returns the label layout to normal
        // and continues with ctrlTalk.
        if (strArrArg[0] == "201") {
            GC_GameManager.C_TalkObj.goTap.SetActive(false); // one tap only: the town scene and the stage end start once
            StartCoroutine("scLastTalk", 2.9f);
            return;
        }
        // Any other ending turns the typing manager off and drops the reference, so
        // ctrlTalkOpTeist fetches it again next time.
        GC_GameManager.TyperManager.SetActive(false);
        ttTypingText = null;
    }
    protected override void setFontColor(int iTalkNo, string[,] strLoadText) {

        // Colour code "11" gives red text; anything else gives white. The outline is black in both
        // cases.
        if (strLoadText[iTalkNo, (int)eCommType.Enum_color] == "11") {
            GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32(255, 0, 0, 255);
            GC_GameManager.C_TalkObj.uilFullLabel.effectColor = new Color32(0, 0, 0, 255);
        } else {
            GC_GameManager.C_TalkObj.uilFullLabel.color = new Color32(255, 255, 255, 255);
            GC_GameManager.C_TalkObj.uilFullLabel.effectColor = new Color32(0, 0, 0, 255);
        }
    }
    protected override string setForSangatuTaiou() {
        // Returns the fixed chara name Chara66, which setCharaText also has a text for.
        return 
        "Chara66"
       ;
    }

}
