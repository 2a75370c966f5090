// The "Game" scene as the Unity editor would have saved it (the SceneManager with GameManager and
// ItemManager, the talk window, TyperManager and the UI the stage scripts find), and the prefabs
// StgBase itself loads: File, FileIcon, ToMoveStg1/2, Common/GrayScreen, QuestionMenu, WrongMode,
// ZmItem/*. Placeholders: only the objects, components and inspector values the scripts use.
using MyLib;
using UnityEngine;
using static Scenes;

/// <summary>
/// Register runs its builders lazily: each RegisterPrefab lambda shapes a blank object for that
/// path, and the final loop works on what Resources.Load returns for four of those paths, so it has
/// to come after their registrations.
/// </summary>
public static class GameScene
{
	public static void Register()
	{
		Host.RegisterScene("Game", Build);

		// CharaBox starts inactive, so the item side shows first; the two tabs send "Item" or
		// "Chara" to setFileTab on the SceneManager through BtnMng.
		Host.RegisterPrefab("File", go => {
			Obj("ItemBox", go);
			Obj("CharaBox", go, false);
			Sprite(Obj("ItemBoxSelect", go)).enabled = false;
			Sprite(Obj("CharaBoxSelect", go)).enabled = false;
			Sprite(Button("ItemTab", go, "setFileTab", "Item"));
			Sprite(Button("CharaTab", go, "setFileTab", "Chara"));
			Sprite(Button("FileClose", go, "resetToFileMenu"));
			Sprite(Button("FileAsk", go, "setFileAsk"));
		});
		// The collider alone makes the icon tappable; no BtnMng is attached here.
		Host.RegisterPrefab("FileIcon", go => { Sprite(go); go.AddComponent<BoxCollider>(); });
		Host.RegisterPrefab("ToMoveStg1", go => {
			go.tag = "ToMoveMenu";
			// Only Place1 starts enabled; for n = 2 to 4 the on flag is false, so their sprite and
			// collider both start off.
			for (int n = 1; n <= 4; n++) Place(go, n, n == 1);
			Sprite(Button("MoveBack", go, "resetMoveMenu"));
		});
		Host.RegisterPrefab("ToMoveStg2", go => {
			go.tag = "ToMoveMenu";
			GameObject buttons = Obj("MoveButton", go);
			// Here Place5 to Place7 sit under a MoveButton child rather than the root, all three
			// start off, and this prefab has no MoveBack button.
			for (int n = 5; n <= 7; n++) Place(buttons, n, false);
		});
		Host.RegisterPrefab("Common/GrayScreen", go => {
			go.tag = "GrayScreen";
			UISprite sp = Sprite(go);
			// Depth 69 is below the Mask's 79; alpha starts at 0 to match the tween's from value,
			// so nothing shows until the tween is enabled and fades to 0.5.
			sp.depth = 69;
			sp.alpha = 0f;
			TweenAlpha ta = go.AddComponent<TweenAlpha>();
			ta.from = 0f;
			ta.to = 0.5f;
			ta.enabled = false;
		});
		Host.RegisterPrefab("QuestionMenu", go => {
			Label(Obj("QuestionText", go));
			for (int n = 1; n <= 4; n++)
			{
				// Each answer sends its own number as a string, "1" to "4", to setQuestionSelect.
				GameObject ans = Button("QuestionAns" + n, go, "setQuestionSelect", n.ToString());
				Sprite(ans);
				Label(Obj("QuestionText" + n, ans));
			}
		});
		Host.RegisterPrefab("WrongMode", go => {
			GameObject bg = Obj("Bg01", go);
			Sprite(bg);
			bg.AddComponent<BoxCollider>();
			bg.AddComponent<TouchAction>();
			GameObject trigger = Obj("Trigger", go);
			// The trigger sits offset from the background, so only a tap there reaches
			// setWrongModeTrue.
			trigger.transform.localPosition = new Vector3(120f, 80f, 0f);
			trigger.AddComponent<BoxCollider>();
			trigger.AddComponent<UIWidget>();		// invisible; its depth ranks the tap
			trigger.AddComponent<TouchAction>();
			// setBm is called directly because the trigger is built by hand; a null argument array
			// means the receiver gets null.
			MyMethod.setBm(ref trigger, "setWrongModeTrue", MyDT.EnumBtnTarget.SceneManager, null, false);
			Sprite(Obj("Circle", go)).enabled = false;
			Label(Obj("WrongModeTitle", go)).enabled = false;
			Sprite(Button("WrongModeOk", go, "setWrongModeOk"));
		});
		// Item1 to Item24 are bare sprites, and the character list skips from 14 to 66.
		for (int n = 1; n <= 24; n++) Host.RegisterPrefab("ZmItem/Item" + n, go => Sprite(go));
		foreach (int n in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 66 })
			Host.RegisterPrefab("ZmItem/Chara" + n, go => Sprite(go));
		// drawn in front of the Mask (79), which blocks the screen during talks and while the file is open
		foreach (string p in new[] { "File", "FileIcon", "QuestionMenu", "WrongMode" }) Front((GameObject)Resources.Load(p));
	}

	/// <summary>
	/// GameManager's Awake reads AppManager.instance, so the First scene must already be loaded
	/// before this scene is built.
	/// </summary>
	static void Build()
	{
		GameObject mgr = Obj("SceneManager");
		GameManager gm = mgr.AddComponent<GameManager>();
		mgr.AddComponent<ItemManager>();

		// TyperManager starts inactive; 0.03 is the TypingText interval set on it.
		GameObject typer = Obj("TyperManager", null, false);
		typer.AddComponent<TypingText>().fIntervalQ = 0.03f;
		gm.TyperManager = typer;

		GameObject ui = Obj("UIRoot");
		Obj("BottomObj", ui);
		GameObject middle = Obj("MiddleObj", ui);
		// The blocker starts inactive, and GameObject.Find only returns active objects, so
		// Program's tap does not treat it as catching until a script turns it on.
		Obj("AllNotActive", middle, false).AddComponent<BoxCollider>();

		gm.goMask = Obj("Mask", ui);
		Sprite(gm.goMask).depth = 79;
		// With the collider off, Program's tap lets everything through; once it is on, a widget of
		// depth 0 is caught, while widgets at 80 still take the tap.
		gm.goMask.AddComponent<BoxCollider>().enabled = false;

		// talk window
		GameObject talk = Obj("TalkWindow", ui, false);
		// Only the parent starts inactive, so activating it shows all the children at once.
		gm.C_TalkObj.goParrent = talk;
		gm.C_TalkObj.goWindow = Obj("Window", talk);
		Sprite(gm.C_TalkObj.goWindow);
		gm.C_TalkObj.goFullLabel = Obj("FullLabel", talk);
		gm.C_TalkObj.goFullLabel.transform.localPosition = new Vector3(-264f, -153f, 0f);
		gm.C_TalkObj.uilFullLabel = Label(gm.C_TalkObj.goFullLabel);
		// Depth 102 puts the text above the Tap sprite at 100.
		gm.C_TalkObj.uilFullLabel.depth = 102;
		gm.C_TalkObj.uilFullLabel.alignment = NGUIText.Alignment.Left;
		gm.C_TalkObj.goTalkCharaText = Obj("TalkCharaText", talk);
		Label(gm.C_TalkObj.goTalkCharaText);
		gm.C_TalkObj.goTap = Obj("Tap", talk);
		Sprite(gm.C_TalkObj.goTap).depth = 100;
		gm.C_TalkObj.goTap.AddComponent<BoxCollider>();
		Sprite(Obj("TalkTitleBack", talk));

		// character balloon
		GameObject comment = Obj("Comment", ui);
		comment.transform.localPosition = new Vector3(94f, 256f, 0f);
		Sprite(comment).enabled = false;
		comment.AddComponent<TweenAlpha>().enabled = false;

		// footer buttons and the gauges
		Sprite(Button("ToMoveButton", ui, "setMoveMenuPlace"));
		// These footer buttons pass no arguments, so their handlers receive null.
		Sprite(Button("FileButton", ui, "setFileMenuOpt"));
		Sprite(Button("SearchButton", ui, "setSearchMode"));
		gm.goPowerGauge = Obj("PowerGauge", ui);
		Sprite(gm.goPowerGauge);
		gm.goPowerGaugeHide = Obj("PowerGaugeHide", ui);
		Sprite(gm.goPowerGaugeHide).enabled = false;

		// search mode
		gm.goSerchMode = Obj("SerchMode", ui, false);
		gm.goThinkButton = Button("ThinkButton", gm.goSerchMode, "setThinkComment");
		Sprite(gm.goThinkButton);
		gm.goThinkTitleText = Obj("ThinkTitleText", gm.goSerchMode);
		Label(gm.goThinkTitleText).text = "考える";
		Sprite(Obj("ThinkCheck", gm.goSerchMode)).enabled = false;
		Sprite(Obj("SearchText", gm.goSerchMode));
		Sprite(Button("SearchBack", gm.goSerchMode, "resetSearchMode"));
		gm.goSearchFrame = Obj("SearchFrame", ui, false);
		Sprite(gm.goSearchFrame);

		// talk menu
		gm.goTalkMenu = Obj("TalkMenu", ui, false);
		for (int n = 1; n <= 4; n++)
		{
			// TalkTitle1 to TalkTitle4 send "1" to "4" to setCharaAction; each Check mark is a
			// sibling under TalkMenu, not a child of its title.
			GameObject title = Button("TalkTitle" + n, gm.goTalkMenu, "setCharaAction", n.ToString());
			Sprite(title);
			Label(Obj("TalkTitleText", title));
			Sprite(Obj("Check" + n, gm.goTalkMenu)).enabled = false;
		}
		Sprite(Button("TalkMenuBack", gm.goTalkMenu, "resetTalkMenu"));

		// zoomed item, in front of the Mask as the file is: it opens from the file and closes back to it
		gm.goZmItemBg = Obj("ZmItemBg", ui, false);
		// Depth 80 keeps the zoom background above the Mask at 79; ItemManager.setZmItem activates
		// it and parents the item into it.
		Sprite(gm.goZmItemBg).depth = 80;
		gm.goBatuButton = Button("BatuButton", ui, "destroyZmItem");
		Sprite(gm.goBatuButton).depth = 80;
		gm.goBatuButton.SetActive(false);
		gm.goZmFileLabelDetail = Obj("ZmFileLabelDetail", ui);
		Label(gm.goZmFileLabelDetail).enabled = false;
		Label(Obj("ZmCharaLabelTitle", ui));
		Label(Obj("ZmCharaLabelTitle2", ui));
		GameObject picButton = Button("ZmPicDetailButton", ui, "showPicDetail");
		UISprite picSprite = Sprite(picButton);
		picSprite.depth = 80;
		picSprite.enabled = false;
		// Sprite and collider both start disabled, so the picture button can be neither seen nor
		// tapped until enabled.
		picButton.GetComponent<BoxCollider>().enabled = false;
		GameObject message = Obj("FileSelectMessage", ui);
		Sprite(message).enabled = false;
		message.AddComponent<TweenAlpha>().enabled = false;

		// panels
		gm.goAdPanel = Obj("AdPanel", ui);
		Sprite(gm.goAdPanel);
		gm.goAdPanel.AddComponent<TweenAlpha>().enabled = false;
		// AdPanel starts active with a collider, so it takes taps from the start.
		gm.goAdPanel.AddComponent<BoxCollider>();
		gm.goSepiaMask = Obj("SepiaMask", ui, false);
		Sprite(gm.goSepiaMask);
		gm.goSepiaMask.AddComponent<TweenAlpha>().enabled = false;
		gm.goSepiaMask2 = Obj("SepiaMask2", ui, false);
		Sprite(gm.goSepiaMask2);
	}

	// ---- helpers ----

	static UISprite Sprite(GameObject go) { return go.AddComponent<UISprite>(); }

	static void Front(GameObject go)
	{
		// Every UIWidget on this object is raised to 80; in NGUI, UISprite and UILabel derive from
		// UIWidget, so both are covered.
		foreach (UIWidget w in go.GetComponents<UIWidget>()) w.depth = 80;
		// Enumerating the transform yields only direct children; the recursion reaches every
		// deeper descendant.
		foreach (Transform t in go.transform) Front(t.gameObject);
	}

	static UILabel Label(GameObject go) { return go.AddComponent<UILabel>(); }

	// a move button; 2–7 start off until the stage turns them on
	static void Place(GameObject parent, int n, bool on)
	{
		// The sprite and the collider share the on flag, so a hidden place can't be tapped either.
		GameObject go = Button("Place" + n, parent, "setMovePlace", n.ToString());
		Sprite(go).enabled = on;
		go.GetComponent<BoxCollider>().enabled = on;
	}
}
