/*
 * Drives the menus with typed taps, swipes and waits, and checks the loading screen, the main menu
 * intro, the info box, the level select carousel and the dialogs. GameRun.Start already waits 4.5
 * s, so the waits here count from when the main menu arrives. A named tap on a button that is not
 * active fails with a message instead of acting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{

	/// <summary>
	/// First throws when no object has that name, so a missing object fails the test at the lookup.
	/// </summary>
	static GameObject Find(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;

	/// <summary>
	/// Collects the console lines the commands print, such as the stub leaderboard and haptic
	/// lines, and restores the old writer in finally so a failing command leaves nothing
	/// redirected.
	/// </summary>
	static string Printed(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { GameRun.Do(commands); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	[Fact]
	public void LoadingScreenShowsTitleAndTipWhileTheScenesSwap()
	{
		GameRun.Start();
		GameRun.Do("wait 5");
		// 0.2 s after the tap, the Loading scene lies over Main, showing the shop's title and one
		// of the tips.
		string covering = GameRun.Do("tap Shop", "wait 0.2");
		Assert.Contains("scenes: Main, Loading", covering);
		Assert.Contains("TextTitle: Winkel", covering);
		Assert.Contains(Constants.TIPS, t => covering.Contains("TextTip: " + t));
		string swapped = GameRun.Do("wait 0.4");
		Assert.StartsWith("scenes: Customizer\n", swapped);
		Assert.Contains("TextTitle: Winkel", swapped);
		Assert.DoesNotContain("TextTitle", GameRun.Do("wait 0.6"));

		// An additive scene goes before the change.
		GameRun.Do("tap Next", "tap Select", "wait 1");
		Assert.Contains("Dialog", GameRun.Do("show"));
		// Because Dialog is named for unloading before the transition, only Customizer and Loading
		// are listed 0.1 s into the change.
		UILoadingController.UnloadScenePreTransition("Dialog");
		UILoadingController.LoadScene("Main", "Begin");
		Assert.StartsWith("scenes: Customizer, Loading\n", GameRun.Do("wait 0.1"));
	}

	[Fact]
	public void MainMenuIntroThenButtons()
	{
		GameRun.Start();
		CanvasGroup menu = Find("ContainerMain").GetComponent<CanvasGroup>();
		// The menu starts hidden while MenuStart plays, and MenuLoop only takes over between 1.5 s
		// and 2 s.
		Assert.True(GameRun.Playing("MenuStart") && !GameRun.Playing("MenuLoop") && menu.alpha == 0);
		GameRun.Do("wait 1.5");
		Assert.False(GameRun.Playing("MenuLoop"));
		GameRun.Do("wait 0.5");
		Assert.True(GameRun.Playing("MenuLoop"));
		// At 3.9 s the Play button is still inactive, so the tap only reports that.
		Assert.Equal("no active button named 'Play'", GameRun.Do("wait 1.9", "tap Play"));
		GameRun.Do("wait 0.4", "tap Info", "wait 0.5");
		Assert.False(GameRun.Playing("HelloKB"));
		Assert.True(Find("BoxInfo").activeSelf);
		GameRun.Do("wait 0.5");
		// HelloKB waits until the info box has been up for about a second, by which time the menu
		// is fully shown.
		Assert.True(GameRun.Playing("HelloKB") && menu.alpha == 1);
		Assert.Contains("[leaderboard] all", Printed("tap Scores"));
		Assert.Contains("TextTitle: Werelden", GameRun.Do("tap Play", "wait 0.3"));
		Assert.StartsWith("scenes: LevelSelect", GameRun.Do("wait 1"));
	}

	[Fact]
	public void InfoBoxPagesAndLaterVisits()
	{
		GameRun.Start();
		GameRun.Do("wait 5", "tap Info", "swipe left", "wait 1");
		UISwipePageController pages = UnityEngine.Object.FindObjectOfType<UISwipePageController>();
		Assert.Equal(1, pages.index);
		Assert.True(Find("DotInner1").transform.localScale.x > 0.9f && Find("DotInner0").transform.localScale.x < 0.1f);
		GameRun.Do("tap PageRight", "swipe left");
		Assert.Equal(2, pages.index);
		GameRun.Do("swipe right");
		Assert.Equal(1, pages.index);
		Assert.Contains("[url] https://www.example.com", Printed("tap Website"));
		GameObject box = Find("BoxInfo");
		// The box stays active for 0.3 s after InfoContinue and is switched off by 0.6 s.
		GameRun.Do("tap InfoContinue", "wait 0.3");
		Assert.True(box.activeSelf);
		GameRun.Do("wait 0.3");
		Assert.False(box.activeSelf);

		// On coming back from LevelSelect the intro is skipped. MenuLoop plays at once, Hello
		// starts between 1.1 s and 1.7 s after Back, and Shop answers without the intro's wait.
		GameRun.Do("tap Play", "wait 1.5", "tap Back", "wait 1.1");
		Assert.True(GameRun.Playing("MenuLoop") && !GameRun.Playing("MenuStart") && !GameRun.Playing("Hello"));
		GameRun.Do("wait 0.6");
		Assert.True(GameRun.Playing("Hello"));
		Assert.Contains("Winkel", GameRun.Do("tap Shop", "wait 0.3"));
	}

	[Fact]
	public void NamedTapsReachOnlyTheTopOverlayAndShowListsOnlyWhatLiesInsideItsCanvas()
	{
		GameRun.Start();
		// show lists only the visible page's text, not the text of the other two pages.
		string page = GameRun.Do("wait 5", "tap Info", "swipe left", "wait 1");
		Assert.Contains("PageText1", page);
		Assert.DoesNotContain("PageText0", page);
		Assert.DoesNotContain("PageText2", page);

		GameRun.Do("tap InfoContinue", "wait 1", "tap Play", "wait 1.5", "tap Right", "wait 1", "tap Play", "wait 0.6");
		// Play on locked level 1 raises an overlay that keeps Back out of reach until Cancel.
		// After Play on level 0, Back is gone again during the transition.
		Assert.Equal("no active button named 'Back'", GameRun.Do("tap Back"));
		GameRun.Do("tap Cancel", "wait 0.6", "tap Left", "wait 1", "tap Play");
		Assert.Equal("no active button named 'Back'", GameRun.Do("tap Back"));
		Assert.StartsWith("scenes: LevelGenerator, Level0", GameRun.Do("wait 2"));
	}

	[Fact]
	public void LevelSelectCarouselFollowsButtonsAndSwipes()
	{
		GameRun.Start();
		SaveDataController.levelHighscores[0] = 120;
		string first = GameRun.Do("wait 5", "tap Play", "wait 1.5");
		Assert.Contains("TextLevelname: Krokobill land", first);
		Assert.Contains("TextConfirm: Spelen", first);
		Assert.Contains("TextRecordDistance: 120", first);
		Text record = Find("TextRecordDistance").GetComponent<Text>();
		Image lockImage = Find("ImageLock").GetComponent<Image>();
		Assert.Equal((1f, 0f), (record.color.a, lockImage.color.a));
		// The first child of each non-base level camera, ordered by level index, tells which
		// levels are drawn.
		GameObject[] views = UnityEngine.Object.FindObjectsOfType<LevelSelectCameraController>().Where(c => !c.isBaseCamera).OrderBy(c => c.levelIndex).Select(c => c.transform.GetChild(0).gameObject).ToArray();
		Assert.Equal(new[] { 0 }, Enumerable.Range(0, 10).Where(i => views[i].activeSelf));
		Assert.Equal("no active button named 'Left'", GameRun.Do("tap Left"));

		string tick = Printed("tap Right", "wait 0.2");
		// Splitting on the haptic line and dropping the first piece leaves one piece per
		// occurrence, so Single means exactly one haptic for the tap.
		Assert.Single(tick.Split("[haptic] selection")[1..]);
		Assert.True(GameRun.Playing("Swipe"));
		string locked = GameRun.Do("wait 1");
		Assert.Contains("TextConfirm: Ontgrendelen", locked);
		Assert.DoesNotContain("TextLevelname", locked);
		Assert.Equal((0f, 1f), (record.color.a, lockImage.color.a));
		Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 10).Where(i => views[i].activeSelf));
		Assert.Contains("[leaderboard] level1", Printed("tap Highscores"));

		// Nine Right taps end on level 9. A left swipe there shows level 0's name, and a right
		// swipe from level 0 returns to level 9, so swipes wrap between the ends.
		for (int i = 0; i < 9; i++)
			GameRun.Do("tap Right", "wait 0.3");
		Assert.Equal(9, LevelSelectCamerasController.GetViewingLevel());
		Assert.Contains("Krokobill land", GameRun.Do("swipe left", "wait 1"));
		Assert.Single(Printed("tap Right", "wait 0.3").Split("[haptic] selection")[1..]);
		Assert.Equal(1, LevelSelectCamerasController.GetViewingLevel());
		GameRun.Do("tap Left", "wait 1");
		GameRun.Do("swipe right", "wait 1");
		Assert.Equal(9, LevelSelectCamerasController.GetViewingLevel());
		Assert.StartsWith("scenes: Main", GameRun.Do("tap Back", "wait 1.2"));
	}

	[Fact]
	public void DialogLinesAdvanceOnTapsAfterASecondThenClose()
	{
		GameRun.Start();
		string oops = GameRun.Do("wait 5", "tap Shop", "wait 1.2", "tap Next", "tap Select", "wait 0.5", "tap");
		Assert.Contains("TextCharacter: Oops! Je komt 500 diamantjes te kort om Stro Hoed te kopen.", oops);
		Assert.True(Find("ContainerCharacters").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("no active button named 'Option0'", GameRun.Do("tap Option0"));
		// The first tap at 1.1 s advances the line. The second tap, right after it, is ignored
		// because the new line is under a second old.
		string second = GameRun.Do("wait 0.6", "tap", "tap");
		Assert.Contains("TextCharacter: We kunnen gaan spelen om meer diamantjes te verzamelen.", second);
		Assert.Contains("scenes: Customizer, Dialog", GameRun.Do("wait 1", "tap"));
		// Dialog stays loaded for about 0.6 s after the last tap before it is unloaded.
		Assert.Equal("scenes: Customizer", GameRun.Do("wait 0.6").Split('\n')[0]);
	}

	[Fact]
	public void DialogOptionsAnswerWithTheirIndexAndTapsPassMinusOne()
	{
		GameRun.Start();
		List<int> answers = new List<int>();
		// Both lines report to answers.Add, so the list receives the chosen option's index, or -1
		// for a plain tap.
		UIDialogController.Open(new TextDialog(1, "Kies", answers.Add).AddOption("A").AddOption("B").AddOption("C"), new TextDialog(2, "Klaar", answers.Add));
		string options = GameRun.Do("wait 1.5", "tap");
		Assert.Contains("TextOption2: C", options);
		Assert.True(Find("Helper").activeSelf);
		Assert.Empty(answers);
		// The touch on the button ends in a mouse-up, which must not also tap past "Klaar".
		Input.simulatedMouseButton = true;
		GameRun.Do("wait 0.04");
		Input.simulatedMouseButton = false;
		Assert.Contains("TextCharacter: Klaar", GameRun.Do("tap Option2"));
		Assert.Equal(new[] { 2 }, answers);
		Assert.True(Find("Sad").activeSelf);
		GameRun.Do("wait 1.1", "tap", "wait 0.6");
		Assert.Equal(new[] { 2, -1 }, answers);
		Assert.False(UIDialogController.IsActive());
		Assert.Equal("scenes: Main", GameRun.Do("show").Split('\n')[0]);
	}
}
