/*
 * Drives the game through GameRun scripts of taps and waits and checks the level code keypad and
 * the hat shop by the UI text that each step returns, by the saved fields of SaveDataController
 * and by scene objects. GameRun.Start with keepSave set reopens the game on the stored save, which
 * is how each test checks that a result survives a restart. Restart writes coins and owned hats
 * into a save before a shop test begins.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopAndCodeTests
{
	/// <summary>
	/// Reads the exposed voice low-pass parameter from the voice mixer, or -1 when GetFloat reports
	/// that the parameter cannot be read.
	/// </summary>
	static float LowPass() => SceneKit.VoiceMixer.GetFloat("VoiceLowPass", out float value) ? value : -1;

	/// <summary>
	/// Single throws unless exactly one hat effect is in the scene, so this also checks that the
	/// preview never holds two hats.
	/// </summary>
	static string ShownHat() => UnityEngine.Object.FindObjectsOfType<HatEffectTriggerController>().Single().name;

	[Fact]
	public void RightCodeUnlocksTheLevelAndKeepsItAfterARestart()
	{
		GameRun.Start();
		string keypad = GameRun.Do("wait 5", "tap Play", "wait 1.5", "tap Right", "wait 1", "tap Play", "wait 0.6");
		Assert.Contains("TextCharacter: Voer de code in die op je kaartje staat!", keypad);
		// Each digit tap appends to the entered code, so 2, 5, 6 shows as 256 before the last
		// digit is entered.
		Assert.Contains("TextCode: 256", GameRun.Do("tap 2", "tap 5", "tap 6"));
		string done = GameRun.Do("tap 9", "wait 0.6");
		Assert.Contains("TextCharacter: Level is ontgrendeld!", done);
		Assert.Contains("TextLevelname: Snoep soep", done);
		Assert.Contains("TextConfirm: Spelen", done);

		GameRun.Start(keepSave: true);
		// Only indexes 0 and 1 are stored, so one correct code opens exactly the level shown.
		Assert.Equal(new[] { 0, 1 }, SaveDataController.unlockedLevelIndexes);
		Assert.Contains("Snoep soep", GameRun.Do("wait 5", "tap Play", "wait 1.5", "tap Right", "wait 1"));
	}

	[Fact]
	public void NewPlayerHasOnlyLevelZeroAndWrongCodeDeleteAndCancelLeaveItLocked()
	{
		GameRun.Start();
		Assert.Equal("0 0 [0] [0]", $"{SaveDataController.coins} {SaveDataController.activeHatId} [{string.Join(",", SaveDataController.purchasedHatIds)}] [{string.Join(",", SaveDataController.unlockedLevelIndexes)}]");
		Assert.True(SaveDataController.levelHighscores.All(d => d == 0) && SaveDataController.collectLetterProgress.All(l => !l));

		// Two Right taps reach a later level than in the unlock test, and the same digits 2569 are
		// rejected there, so the code depends on the level.
		GameRun.Do("wait 5", "tap Play", "wait 1.5", "tap Right", "wait 0.3", "tap Right", "wait 1", "tap Play", "wait 0.6");
		Assert.Contains("TextCode: 2", GameRun.Do("tap 2", "tap 5", "tap Delete"));
		// Once the entered code is empty the TextCode entry disappears from the output, and a
		// further Delete on an empty code causes no error.
		Assert.DoesNotContain("TextCode", GameRun.Do("tap Delete", "tap Delete"));
		string wrong = GameRun.Do("tap 2", "tap 5", "tap 6", "tap 9", "wait 0.6");
		Assert.Contains("TextCharacter: Helaas, je hebt de verkeerde code ingevoerd!", wrong);
		Assert.Contains("TextConfirm: Ontgrendelen", wrong);
		Assert.True(UnityEngine.Object.FindObjectsOfType<Transform>().Single(t => t.name == "Sad").gameObject.activeSelf);

		// Dismisses the failure message, reopens the keypad, enters two digits and cancels, which
		// must discard them without unlocking anything.
		GameRun.Do("wait 0.5", "tap", "wait 0.6", "tap Play", "wait 0.6", "tap 0", "tap 4", "tap Cancel", "wait 0.6");
		Assert.Equal("no active button named '6'", GameRun.Do("tap 6"));
		Assert.Equal("scenes: LevelSelect", GameRun.Do("show").Split('\n')[0]);
		Assert.False(UICodeKeyboardController.isOpen);
		GameRun.Start(keepSave: true);
		Assert.Equal(new[] { 0 }, SaveDataController.unlockedLevelIndexes);
	}

	/// <summary>
	/// Starts without the main menu, edits the fields and saves, then starts again on that save so
	/// the test sees the values as loaded on a real launch; purchasedHatIds already holds hat 0, so
	/// Restart(600, 7) owns [0,7].
	/// </summary>
	static void Restart(int coins, params int[] owned)
	{
		GameRun.Start(toMainMenu: false);
		GameRun.Do("wait 0.1");
		SaveDataController.coins = coins;
		SaveDataController.purchasedHatIds.AddRange(owned);
		SaveDataController.Save();
		GameRun.Start(keepSave: true);
	}

	[Fact]
	public void BuyingAHatAfterJaTakesThePriceAndWearsItAfterARestart()
	{
		Restart(600);
		string shop = GameRun.Do("wait 5", "tap Shop", "wait 1.2");
		Assert.Contains("TextHatName: Krokobills Pet", shop);
		Assert.Contains("TextSelect: Actief", shop);
		Assert.Contains("TextCoins: 600", shop);
		string next = GameRun.Do("tap Next");
		Assert.Contains("TextHatName: Stro Hoed", next);
		Assert.Contains("TextHatPrice: 500", next);
		Assert.Contains("TextSelect: Kopen", next);
		Assert.Equal("Hat1", ShownHat());
		string ask = GameRun.Do("tap Select", "wait 1.2");
		Assert.Contains("TextCharacter: Weet je zeker dat je Stro Hoed wilt kopen?", ask);
		Assert.Contains("TextOption0: Ja", ask);
		Assert.Contains("TextOption1: Nee", ask);
		string bought = GameRun.Do("tap Option0", "wait 0.6");
		// 600 coins minus the price of 500 leaves 100, and the bought hat becomes the active one.
		Assert.Contains("TextCoins: 100", bought);
		Assert.Contains("TextSelect: Actief", bought);
		// On a character without a hat joint the preview shows no hat and the shop goes on.
		SceneKit.Obj<HatObjectController>("Hat", SceneKit.Obj("Bare").transform);
		Assert.Contains("TextHatName: Bowler", GameRun.Do("tap Next"));

		GameRun.Start(keepSave: true);
		// The active hat id 1 and the owned list [0,1] are read back after the restart, so the
		// purchase was saved.
		Assert.Equal("100 1 [0,1]", $"{SaveDataController.coins} {SaveDataController.activeHatId} [{string.Join(",", SaveDataController.purchasedHatIds)}]");
	}

	[Fact]
	public void ShopArrowsStopAtTheEndsAndOopsNeeAndWearingAnOwnedHat()
	{
		Restart(600, 7);
		GameRun.Do("wait 5", "tap Shop", "wait 1.2");
		Assert.Equal(22000, LowPass());
		Assert.Equal("no active button named 'Previous'", GameRun.Do("tap Previous"));
		GameRun.Do("tap Next", "tap Select", "wait 1.2", "tap Option1", "wait 0.6");
		// With 600 coins and a shortfall of 400, the price of Bowler traced here is 1000; the
		// earlier Nee answer on Stro Hoed must leave it unbought.
		Assert.Contains("Oops! Je komt 400 diamantjes te kort om Bowler te kopen.", GameRun.Do("tap Next", "tap Select", "wait 1.2"));
		GameRun.Do("tap", "wait 1.2", "tap", "wait 0.6");
		// Neither the Nee answer nor the failed purchase changed coins, the active hat or the
		// owned list.
		Assert.Equal("600 0 [0,7]", $"{SaveDataController.coins} {SaveDataController.activeHatId} [{string.Join(",", SaveDataController.purchasedHatIds)}]");

		// From the third hat, five Next taps land on hat 7, owned since Restart, so the button
		// offers to wear it instead of buying it.
		for (int i = 0; i < 5; i++)
			GameRun.Do("tap Next");
		// The low-pass value follows the shown hat: 22000 on hat 0 and on the last hat, 1500 on
		// hat 7.
		Assert.Equal(1500, LowPass());
		Assert.Contains("TextSelect: Gebruiken", GameRun.Do("show"));
		string wear = GameRun.Do("tap Select");
		Assert.Contains("TextSelect: Actief", wear);
		Assert.Equal(7, SaveDataController.activeHatId);
		// The loop does not check its taps, so reaching the end earlier than 19 taps would not
		// fail it.
		for (int i = 0; i < 19; i++)
			GameRun.Do("tap Next");
		Assert.Contains("TextHatName: Heks", GameRun.Do("wait 0.1"));
		Assert.Equal("no active button named 'Next'", GameRun.Do("tap Next"));
		Assert.Equal(22000, LowPass());

		// Goes back to the menu and into a level, where the worn hat and its low-pass value must
		// carry over from the shop.
		GameRun.Do("tap Back", "wait 1.2", "tap Play", "wait 1.2", "tap Play", "wait 1.5");
		Assert.Equal("Hat7", ShownHat());
		Assert.Equal(1500, LowPass());
	}
}
