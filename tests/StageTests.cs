// Playing stages 6–9, new and resumed: through the Game scene as a player taps them, and the
// rules of the talk engine (StgBase) they rest on. Row texts are the stage data's "StgN talk n".
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StageTests : IDisposable
{
	readonly TextWriter stdout = Console.Out;
	readonly StringWriter log = new StringWriter();

	public StageTests() { Console.SetOut(log); }

	// a script exception is logged and play goes on, as in Unity; none may happen
	public void Dispose()
	{
		Console.SetOut(stdout);
		Assert.DoesNotContain("[Unity] exception", log.ToString());
	}

	static string Boot(string data = null) { return GameTests.Boot(null, data); }

	// "stage n", then a tap on the start screen
	static string NewGame(int n)
	{
		string data = Boot();
		PPManager.instance.setPP("ChallengeStgNum", n);
		AppManager.instance.iChallengeStgNum = n;
		Host.LoadScene("GameStart");
		Host.Run(1.1f);
		Tap("StartButton");
		Host.Run(1.5f);
		return data;
	}

	// "continue", as the title screen would
	static void Continue()
	{
		AppManager.instance.iChallengeStgNum = PlayerPrefs.GetInt("ChallengeStgNum", 1);
		AppManager.instance.strLoadScene = "Game";
		AppManager.instance.setMoveScene("Load");
		Host.Run(1f);
	}

	// a game saved at talk n of stage s in room bg with the gauge at power and the keys given
	// (HaveItemN holds N; items 1–12 are always held), resumed
	static void Resume(int s, int n, int bg, float power, params string[] keys)
	{
		Boot();
		PlayerPrefs.SetInt("Start", 1);
		PlayerPrefs.SetInt("ChallengeStgNum", s);
		PlayerPrefs.SetInt("Talk" + n, n);
		PlayerPrefs.SetInt("Bg", bg);
		PlayerPrefs.SetInt("ThinkStatus", 1);
		PlayerPrefs.SetFloat("Power", power);
		foreach (string k in keys) PlayerPrefs.SetInt(k, k.StartsWith("HaveItem") ? int.Parse(k.Substring(8)) : 1);
		for (int i = 1; i <= 12; i++) PlayerPrefs.SetInt("HaveItem" + i, i);
		Continue();
	}

	static void Tap(string name) { Assert.True(Host.Tap(name), "tap " + name); }

	static string Text() { return GameObject.Find("FullLabel").GetComponent<UILabel>().text; }

	static bool Talking() { return GameObject.Find("TalkWindow") != null; }

	static float Power(string gauge) { return GameObject.Find(gauge).GetComponent<UISprite>().fillAmount; }

	// taps each row once typed until the talk closes or a row takes no tap; the last row's text
	static string EndTalk()
	{
		string last = null;
		for (int i = 0; i < 200; i++)
		{
			Host.Run(1f);
			if (!Talking() || Text() == last) break;
			last = Text();
			Host.Tap("Tap");
			if (!Talking()) break;
		}
		return last;
	}

	// taps on through talks and the scenes between them until scene is loaded
	static void PlayUntil(string scene)
	{
		for (int i = 0; i < 300 && Application.loadedLevelName != scene; i++)
		{
			Host.Run(1f);
			Host.Tap("Tap");
		}
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void Stage6NewGameOpensWithTalk1AndResumesAtItsLastSavePoint()
	{
		string data = NewGame(6);
		Host.Run(6f);
		Assert.False(Talking());
		Host.Run(2f);
		Assert.Equal("Stg6 talk 1", Text());
		Assert.Equal("Stg6 talk 60", EndTalk());
		// end hooks: Chara4 (shown from row 1) stays, the buttons come back
		Assert.NotNull(GameObject.Find("Chara4(Clone)"));
		Assert.True(GameObject.Find("FileButton").GetComponent<BoxCollider>().enabled);

		Host.Quit();
		Boot(data);
		Continue();
		Assert.Equal("bg_kyousitu_04", GameObject.Find("kyousitu_moji").GetComponent<UISprite>().spriteName);
		Host.Run(1f);
		Assert.Equal("Stg6 talk 47", Text());
	}

	[Fact]
	public void Stage7NewGameGoesFromTalk1ToTheTrialAndResumesThere()
	{
		string data = NewGame(7);
		Host.Run(8f);
		Assert.Equal("Stg7 talk 1", Text());
		Assert.Equal("Stg7 talk 42", EndTalk());
		Host.Run(6.5f);
		Assert.Equal("Stg7 talk 54", Text());
		Assert.True(GameObject.Find("bg_saiban2").GetComponent<UISprite>().enabled);

		Host.Quit();
		Boot(data);
		Continue();
		Assert.True(GameObject.Find("bg_saiban2").GetComponent<UISprite>().enabled);
		Host.Run(1f);
		Assert.Equal("Stg7 talk 54", Text());
	}

	[Fact]
	public void Stage8NewGameLiftsTheBlackScreenIntoTalk3AndResumesInTheClassroom()
	{
		string data = NewGame(8);
		Host.Run(8f);
		Assert.Equal("Stg8 talk 1", Text());
		Assert.Equal("Stg8 talk 2", EndTalk());
		Host.Run(2f);
		Assert.Equal("Stg8 talk 3", Text());
		Assert.Null(GameObject.Find("BlackScreen(Clone)"));		// lifted, then removed

		Host.Quit();
		Boot(data);
		Continue();
		Assert.NotNull(GameObject.Find("Bg01(Clone)"));
		Host.Run(1f);
		Assert.Equal("Stg8 talk 3", Text());

		// quit during the opening: it resumes at talk 1 and talk 2 lifts the black screen as before
		Resume(8, 1, 10, 1f);
		Assert.Equal("Stg8 talk 2", EndTalk());
		Host.Run(2f);
		Assert.Equal("Stg8 talk 3", Text());
		Assert.NotNull(GameObject.Find("Bg01(Clone)"));
	}

	[Fact]
	public void Stage9NewGameOpensWithTalk1AndAResumePlaysOnToTheEnding()
	{
		NewGame(9);
		Host.Run(8f);
		Assert.Equal("Stg9 talk 1", Text());
		Assert.Equal("Stg9 talk 71", EndTalk());
		Host.Run(3f);
		Assert.Equal("Stg9 talk 83", Text());

		Resume(9, 139, 2, 1f);
		Host.Run(1f);
		Assert.Equal("Stg9 talk 139", Text());
		PlayUntil("Ending");
		Assert.Equal(9, PlayerPrefs.GetInt("ClearStgNum"));
	}

	[Fact]
	public void Stage6AResumeAtTheSaveOnATalksLastRowHoldsWhatTheTalkGave()
	{
		Resume(6, 435, 5, 1f, "FirstPlace5", "UseItem17", "HaveItem17");
		for (int i = 0; i < 36; i++) { Host.Run(1f); Tap("Tap"); }
		Host.Run(1f);
		Assert.Equal("Stg6 talk 471", Text());

		Host.Quit();
		Boot(Application.persistentDataPath);
		Continue();
		Assert.False(Talking());
		Assert.Equal(18, PlayerPrefs.GetInt("HaveItem18"));
	}

	[Fact]
	public void Stage8InSearchModeTheFilesFullPictureOpensAndTheFileOpensAgain()
	{
		Resume(8, 264, 5, 1f, "FirstPlace5");
		Tap("SearchButton");
		Tap("FileButton");
		Tap("Item7icon(Clone)");
		Tap("Item7icon(Clone)");
		Tap("ZmPicDetailButton");
		Assert.NotNull(GameObject.Find("ZmItem7PicDetail(Clone)"));
		Tap("ZmItem7PicDetail(Clone)");
		Tap("BatuButton");
		Tap("FileClose");
		Tap("FileButton");
		Assert.NotNull(GameObject.Find("File(Clone)"));
	}

	// the crime scene photo (Item4), zoomed in the file, has its full picture in every stage
	[Theory]
	[InlineData(6)]
	[InlineData(7)]
	[InlineData(8)]
	[InlineData(9)]
	public void TheCrimeScenePhotoOpensItsFullPicture(int s)
	{
		if (s == 6) Resume(6, 163, 1, 1f);
		if (s == 7) { Resume(7, 71, 12, 1f); EndTalk(); Tap("QuestionAns3"); EndTalk(); }
		if (s == 8) Resume(8, 264, 5, 1f, "FirstPlace5");
		if (s == 9) { Resume(9, 139, 2, 1f); for (int i = 0; i < 9 && EndTalk() != "Stg9 talk 182"; i++) Host.Run(4f); }
		Tap("FileButton");
		Tap("Item4icon(Clone)");
		Tap("Item4icon(Clone)");
		Tap("ZmPicDetailButton");
		Assert.NotNull(GameObject.Find("ZmItem4PicDetail(Clone)"));
	}

	[Fact]
	public void Stage8TheDoorsCommonTalkEndsAt332AndTalk272PassesItToTheEnd()
	{
		Resume(8, 264, 5, 1f, "FirstPlace5");
		Tap("SearchButton");
		Tap("sityoukaku_tobira");
		Assert.Equal("Stg8 talk 332", EndTalk());
		Host.Run(6f);
		Assert.Equal("Stg8 talk 272", Text());
		PlayUntil("GameStart");		// 272 … 332 … 335, the full-screen text 344 … 357
		Assert.Equal(8, PlayerPrefs.GetInt("ClearStgNum"));
	}

	[Fact]
	public void NextChainsRowByRowTapsWaitForTheTypingAndTheLastRowEndsTheTalk()
	{
		Resume(6, 163, 4, 1f, "FirstPlace4");
		Tap("Chara9(Clone)");
		Tap("TalkTitle1");
		Host.Frame();
		Tap("Tap");					// still typing: ignored
		Host.Run(1f);
		Assert.Equal("Stg6 talk 515", Text());
		Tap("Tap");
		Host.Run(1f);
		Assert.Equal("Stg6 talk 516", Text());
		Assert.Equal("Stg6 talk 535", EndTalk());
		// the end: the talked flag is saved and the buttons come back
		Assert.Equal(1, PlayerPrefs.GetInt("Talk1Chara9"));
		Assert.True(GameObject.Find("ToMoveButton").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void ASaveRowKeepsOnlyItsOwnSaveKey()
	{
		Resume(6, 163, 1, 1f);
		Tap("ToMoveButton");
		Tap("Place4");
		Host.Run(4f);		// the library's first visit talk
		Assert.Equal("Stg6 talk 503", Text());
		Assert.Equal(503, PlayerPrefs.GetInt("Talk503"));
		Assert.False(PlayerPrefs.HasKey("Talk163"));
		for (int i = 0; i < 6; i++) { Tap("Tap"); Host.Run(1f); }
		Assert.Equal("Stg6 talk 509", Text());
		Assert.Equal(509, PlayerPrefs.GetInt("Talk509"));
		Assert.False(PlayerPrefs.HasKey("Talk503"));
		Assert.Equal(4, PlayerPrefs.GetInt("Bg"));
	}

	[Fact]
	public void AQuestionAnswerStartsItsTalkAndCostsOnlyWhenTheQuestionComesBack()
	{
		Resume(7, 71, 12, 1f);
		Assert.Equal("Stg7 talk 72", EndTalk());		// the question row takes no tap
		Assert.Equal(0.8f, Power("PowerGauge"), 3);		// its cost is shown
		Tap("QuestionAns1");
		Host.Run(1f);
		Assert.Equal("Stg7 talk 81", Text());
		Assert.Null(GameObject.Find("QuestionMenu(Clone)"));
		Assert.Equal(1f, Power("PowerGauge"), 3);		// and given back

		// the wrong answer leads back to the question: answered again, the cost lands
		Assert.Equal("Stg7 talk 95", EndTalk());
		Tap("QuestionAns3");
		Host.Run(1f);
		Assert.Equal("Stg7 talk 146", Text());
		Assert.Equal(0.8f, Power("PowerGaugeHide"), 3);
		Assert.Equal(1f, PlayerPrefs.GetFloat("Power"), 3);		// Stg7 saves it with its next save point
	}

	[Fact]
	public void Stage7AWrongAnswerTo255LeadsThroughItsPresentationBackTo224()
	{
		Resume(7, 224, 12, 1f);
		Assert.Equal("Stg7 talk 232", EndTalk());
		Tap("QuestionAns1");
		Assert.Equal("Stg7 talk 255", EndTalk());
		Tap("QuestionAns1");
		Assert.Equal("Stg7 talk 265", EndTalk());
		Host.Run(1f);
		Tap("FileButton");
		Tap("Item5icon(Clone)");
		Tap("FileAsk");
		Assert.Equal("Stg7 talk 279", EndTalk());
		Host.Run(6f);		// the fade back
		Assert.Equal("Stg7 talk 232", EndTalk());		// 224 … the question again
	}

	[Fact]
	public void StgEndRaisesTheStageNumbersAndLeadsToTheNextStartScreen()
	{
		Resume(6, 799, 1, 1f);
		Host.Run(1f);
		Assert.Equal("Stg6 talk 810", EndTalk());
		Host.Run(3.5f);		// event 2
		Assert.Equal("Stg6 talk 811", Text());
		Assert.Equal("Stg6 talk 825", EndTalk());
		Assert.Equal(6, PlayerPrefs.GetInt("ClearStgNum"));
		Assert.Equal(7, PlayerPrefs.GetInt("ChallengeStgNum"));
		Assert.False(PlayerPrefs.HasKey("Start"));
		Host.Run(4f);
		Assert.Equal("GameStart", Application.loadedLevelName);
		Assert.Equal("start_7", GameObject.Find("StageTitle").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void AMoveCostsAndSavesTheGaugeAndAnEmptyGaugeEndsInTheGameOverTalk()
	{
		Resume(6, 163, 1, 0.1f);
		Tap("ToMoveButton");
		Assert.Equal(0.05f, Power("PowerGauge"), 3);
		Tap("Place2");
		Host.Run(3f);
		Assert.NotNull(GameObject.Find("Bg02(Clone)"));
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("Power"), 3);

		Tap("ToMoveButton");
		Tap("Place3");
		Host.Run(3f);
		Assert.Equal(0f, PlayerPrefs.GetFloat("Power"));
		Assert.Equal("Stg6 talk 840", EndTalk());
		Host.Run(2f);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void TheFileChargesBeforeAPresentationAndPresentingPicksTheReply()
	{
		Resume(6, 163, 4, 1f, "FirstPlace4", "Talk1Chara9", "Talk2Chara9", "Talk3Chara9", "HaveItem16");
		// Chara9 waits for Item16: opening the file charges 0.1, closing it unused gives it back
		Tap("FileButton");
		Assert.Equal(0.9f, Power("PowerGauge"), 3);
		Tap("FileClose");
		Assert.Equal(1f, Power("PowerGauge"), 3);

		// a wrong item gets the default reply, and the charge is booked
		Tap("FileButton");
		Tap("Item5icon(Clone)");
		Tap("Chara9(Clone)");
		Host.Run(1f);
		Assert.Equal("Stg6 talk 826", Text());
		Assert.Equal(0.9f, Power("PowerGaugeHide"), 3);
		EndTalk();

		// the right one starts its talk and saves the use
		Tap("FileButton");
		Tap("Item16icon(Clone)");
		Tap("Chara9(Clone)");
		Host.Run(1f);
		Assert.Equal("Stg6 talk 620", Text());
		Assert.Equal(1, PlayerPrefs.GetInt("UseItem16"));
	}

	[Fact]
	public void ABackgroundPartInSearchModeStartsItsTalkAndItsItemLandsInTheFile()
	{
		Resume(6, 163, 1, 1f);
		Tap("SearchButton");
		Assert.False(GameObject.Find("ToMoveButton").GetComponent<BoxCollider>().enabled);
		Tap("kyousitu_map");
		Host.Run(1f);
		Assert.Equal("Stg6 talk 156", Text());
		Assert.Equal("Stg6 talk 161", EndTalk());
		Assert.True(GameObject.Find("BatuButton").activeSelf);		// shown zoomed
		Assert.Equal(13, PlayerPrefs.GetInt("HaveItem13"));
		Tap("BatuButton");
		Tap("FileButton");
		Assert.NotNull(GameObject.Find("Item13icon(Clone)"));
	}

	[Fact]
	public void AThinkPicksItsTalkByRoomAndStep()
	{
		Resume(6, 163, 1, 1f);
		Tap("SearchButton");
		Tap("ThinkButton");
		Host.Run(1f);
		Assert.Equal("Stg6 talk 150", Text());
		EndTalk();
		Assert.True(GameObject.Find("ThinkCheck").GetComponent<UISprite>().enabled);

		// the library after Chara9's first talks: step 2
		Resume(6, 163, 4, 1f, "FirstPlace4", "Talk1Chara9", "Talk2Chara9");
		Tap("SearchButton");
		Tap("ThinkButton");
		Host.Run(1f);
		Assert.Equal("Stg6 talk 243", Text());
		Assert.Equal(1, PlayerPrefs.GetInt("ThinkTosyositu2"));
	}

	[Theory]
	[InlineData("Trigger", "Stg7 talk 132", 0.55f)]
	[InlineData("Bg01", "Stg7 talk 207", 0.45f)]
	public void Stage7WrongModeRewardsTheRightSpotAndChargesAMiss(string spot, string reply, float power)
	{
		Resume(7, 111, 12, 0.5f);
		Assert.Equal("Stg7 talk 118", EndTalk());
		Tap("QuestionAns4");
		Assert.Equal("Stg7 talk 131", EndTalk());		// the wrong mode row takes no tap
		Assert.True(Host.Tap(spot, new Vector2(700f, 1100f)));
		Tap("WrongModeOk");
		Host.Run(1f);
		Assert.Equal(reply, Text());
		Assert.Equal(power, Power("PowerGaugeHide"), 3);
	}
}
