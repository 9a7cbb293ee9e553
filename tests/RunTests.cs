/*
 * Plays a level through typed swipes and waits, plus objects placed straight into the world. It
 * checks lanes and heights, coins, scrolling, obstacle spawning, hits, game over, pause, gold
 * letters and world object effects. EnterLevel starts a fresh game with a given record and the
 * tutorial marked done, then walks from the menu into level 0. Place puts a named prefab at a
 * lane, height and depth, and objects placed at depth 3 reach the player within the next half
 * second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// The record and tutorial flag are saved before the menus open. Play is tapped in the main
	/// menu and then on level 0, with 2 s for each transition.
	/// </summary>
	static string EnterLevel(int record = 0)
	{
		GameRun.Start();
		SaveDataController.levelHighscores[0] = record;
		SaveDataController.tutorialDone = true;
		SaveDataController.Save();
		return GameRun.Do("wait 5", "tap Play", "wait 2", "tap Play", "wait 2");
	}

	static WorldObjectController Prefab(string name) => WorldObjectsController.INSTANCE.worldObjects.Find(w => w.name == name).worldObject;

	/// <summary>
	/// Spawns from the pool, resets the object through OnReceiveStart, sets its lane, height and
	/// depth, and adds it to the active world objects.
	/// </summary>
	static WorldObjectController Place(WorldObjectController prefab, HorizontalPath h, VerticalPath v, float z)
	{
		WorldObjectController o = SimplePool.Spawn(prefab.gameObject, Vector3.zero).GetComponent<WorldObjectController>();
		o.OnReceiveStart();
		o.SetPaths(h, v);
		o.SetZ(z);
		WorldObjectsController.INSTANCE.AddToActiveWorldObjects(o);
		return o;
	}


	[Fact]
	public void PlayALevelSwipingThroughLanesAndHeightsWhileCoinsCountAndTheWorldScrolls()
	{
		Assert.StartsWith("scenes: LevelGenerator, Level0", EnterLevel());
		PlayerState state = PlayerController.INSTANCE.playerState;
		// A swipe up lifts the player for under a second before dropping back to neutral, and a
		// swipe down raises the running speed multiplier above 1.
		Assert.Contains("lane left, height neutral", GameRun.Do("swipe left"));
		Assert.Contains("lane left, height up", GameRun.Do("swipe up"));
		Assert.Contains("lane left, height neutral", GameRun.Do("wait 1"));
		Assert.Contains("lane center, height down", GameRun.Do("swipe right", "swipe down"));
		Assert.True(state.runningSpeedMultiplier > 1);

		PathCoinSpawner spawner = Object.FindObjectOfType<PathCoinSpawner>();
		Place(spawner.coinPrefab, HorizontalPath.center, VerticalPath.neutral, 16);
		Place(spawner.superCoinPrefab, HorizontalPath.center, VerticalPath.neutral, 20);
		// A coin at 16 and a super coin at 20 give 1 + 10 = 11. The super coin's 10 matches the
		// hit test below.
		Assert.Contains("TextCoins: 11", GameRun.Do("wait 2"));
		// The shown distance may lag the player's distance by up to 1.5 or lead it by 0.5.
		Assert.InRange(float.Parse(Object.FindObjectOfType<UIGamePlayController>().textDistance.text), state.distance - 1.5f, state.distance + 0.5f);

		// The coin trail leaves the lane of an obstacle ahead of the spawner (the others are sent behind).
		foreach (WorldObjectController o in Object.FindObjectsOfType<WorldObjectController>())
			o.SetZ(-30);
		PathFollowerController follower = spawner.GetComponent<PathFollowerController>();
		WorldObjectController rock = Place(Prefab("Rock"), follower.currentPath, VerticalPath.neutral, 130);
		HorizontalPath blocked = follower.currentPath;
		GameRun.Do("wait 0.1");
		Assert.NotEqual(blocked, follower.currentPath);
		// The world bends with the square of depth.
		float z = rock.transform.localPosition.z;
		// For example, at z 10 the rock sits 0.5 right of its lane offset and 0.3 below; at z 20
		// it sits 2 right and 1.2 below.
		Assert.Equal(PlayerController.GetHorizontalPathOffset(blocked) + 0.5f * z * z / 100, rock.transform.localPosition.x, 3);
		Assert.Equal(-0.3f * z * z / 100, rock.transform.localPosition.y, 3);

		// Chunks lie end to end and scroll back by the distance run.
		List<Transform> chunks() => Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("Chunk") && t.name.EndsWith("(Clone)")).OrderBy(t => t.position.z).ToList();
		// The second-nearest chunk is followed, and over 2 s it moves back by exactly the distance
		// run. Each chunk lies 50 beyond the one before it.
		Transform first = chunks()[1];
		float from = first.position.z, distance = state.distance;
		GameRun.Do("wait 2");
		Assert.Equal(from - (state.distance - distance), first.position.z, 2);
		List<Transform> laid = chunks();
		Assert.All(laid.Skip(1), t => Assert.Equal(50, t.position.z - laid[laid.IndexOf(t) - 1].position.z, 2));
		Assert.Contains(Object.FindObjectsOfType<GenericOuchWorldObjectController>(), o => o != rock);
	}

	[Fact]
	public void ObstaclesSpawnByCooldownClusterPreventionAndSubLevel()
	{
		EnterLevel();
		var spawns = new List<(string name, float at)>();
		// Runs 120 s at 30 frames a second. An obstacle at exactly z 150 counts as just spawned,
		// and near ones are moved behind so the run never ends in a hit.
		for (int f = 0; f < 30 * 120; f++)
		{
			EngineLoop.RunFrame(1 / 30f);
			foreach (WorldObjectController o in Object.FindObjectsOfType<GenericOuchWorldObjectController>())
			{
				// New ones start 150 ahead; near ones are sent behind the player so that the run goes on.
				if (o.transform.localPosition.z == 150)
				{
					spawns.Add((o.name.Split('(')[0], PlayerController.INSTANCE.playerState.distance));
					Assert.True(spawns[^1].name != "Gate" || WorldChunksController.INSTANCE.activeSubLevel == 1);
				}
				else if (o.transform.localPosition.z < 10)
					o.SetZ(-30);
			}
		}

		// Rocks and Logs need a gap of at least 15 and Birds and Gates at least 30, except that a
		// Rock within 15 of a Rock forms a cluster needing only 8. With Rocks at 100, 109 and 118,
		// run reaches 3; a fourth at 127 would make it 4 and fail. Each run that reaches 2 counts
		// as one cluster.
		int run = 1, clusters = 0;
		foreach (string[] group in new[] { new[] { "Rock", "Log" }, new[] { "Bird", "Gate" } })
		{
			var g = spawns.Where(s => group.Contains(s.name)).ToList();
			for (int i = 1; i < g.Count; i++)
			{
				float gap = g[i].at - g[i - 1].at;
				bool inCluster = g[i].name == "Rock" && g[i - 1].name == "Rock" && gap < 15;
				Assert.True(gap >= (inCluster ? 8 : group[0] == "Rock" ? 15 : 30), g[i].name + " at " + g[i].at);
				run = inCluster ? run + 1 : 1;
				Assert.True(run <= 3);
				clusters += run == 2 ? 1 : 0;
			}
		}
		Assert.True(clusters > 3);
		// Gates do appear, and only while sub-level 1 is active.
		Assert.Contains(spawns, s => s.name == "Gate");

		// A Bird or a Log keeps Logs away for 30.
		var prevent = spawns.Where(s => s.name == "Bird" || s.name == "Log").ToList();
		Assert.All(prevent.Skip(1).Where(s => s.name == "Log"), s => Assert.True(s.at - prevent[prevent.IndexOf(s) - 1].at >= 29.9f));
	}

	[Fact]
	public void AHitFlashesSavesAndOpensGameOverThatCountsUpAndGoesHome()
	{
		EnterLevel();
		PathCoinSpawner spawner = Object.FindObjectOfType<PathCoinSpawner>();
		// The super coin at depth 3 is collected first and then the rock hits. By 0.5 s later the
		// save holds the 10 coins and the rounded distance as the new record, which beats 0.
		Place(spawner.superCoinPrefab, HorizontalPath.center, VerticalPath.neutral, 3);
		GameRun.Do("wait 0.5");
		Place(Prefab("Rock"), HorizontalPath.center, VerticalPath.neutral, 3);
		GameRun.Do("wait 0.5");
		UIHitFlashController flash = Object.FindObjectOfType<UIHitFlashController>();
		UIGamePlayController hud = Object.FindObjectOfType<UIGamePlayController>();
		// The hit shows the edge flash and pushes the score bar to the left.
		Assert.True(flash.flashEdge.enabled && flash.flashEdge.color.a > 0);
		Assert.True(hud.imageScoreBg.anchoredPosition.x < 0);
		int distance = Mathf.RoundToInt(PlayerController.INSTANCE.playerState.distance);
		SaveDataController.Load();
		Assert.Equal(10, SaveDataController.coins);
		Assert.Equal(distance, SaveDataController.levelHighscores[0]);

		string gameOver = GameRun.Do("wait 1.5");
		// 1.5 s later GameOver is added over the level, and both the coin counter and Pause are
		// gone.
		Assert.StartsWith("scenes: LevelGenerator, Level0, GameOver", gameOver);
		Assert.DoesNotContain("TextCoins", gameOver);
		Assert.Equal("no active button named 'Pause'", GameRun.Do("tap Pause"));
		GameRun.Do("wait 1.5");
		// The beaten record plays NewHighScore. The score counts up to 10 within another second
		// and the distance within 3 s more, while the gameplay mixer volume sits at -80.
		Assert.True(GameRun.Playing("NewHighScore"));
		Assert.Contains("TextScore: 10", GameRun.Do("wait 1"));
		Assert.Contains("TextDistance: " + (int) PlayerController.INSTANCE.playerState.distance + "\n", GameRun.Do("wait 3"));
		Assert.True(SceneKit.GameMixer.GetFloat("GameplayVolume", out float volume) && volume == -80);
		GameOverSpinFXController spin = Object.FindObjectOfType<GameOverSpinFXController>();
		Assert.True(spin.pivot.localScale.x > 0.99f && spin.pivot.localEulerAngles.z != 0 && spin.solidSprite.color.a > 0.59f);
		Assert.StartsWith("scenes: LevelSelect", GameRun.Do("tap Home", "wait 2"));
	}

	[Fact]
	public void EachCoverageHitsOnlyItsLanesAndHeights()
	{
		// Each case gives an obstacle's lane and height and three player positions; the first two
		// pass and the third is hit. A fresh level is entered per obstacle because a hit ends the
		// run. A Gate on the right lane hits the player at center up but not at center neutral or
		// left down.
		var (L, C, R, D, N, U) = (HorizontalPath.left, HorizontalPath.center, HorizontalPath.right, VerticalPath.down, VerticalPath.neutral, VerticalPath.up);
		// Obstacle at its lane and height; the player passes at the first two and is hit at the last.
		foreach (var (name, h, v, ways) in new[] { ("Rock", C, N, new[] { (L, N), (C, U), (C, N) }), ("Bird", R, U, new[] { (R, N), (C, U), (R, U) }), ("Gate", R, N, new[] { (C, N), (L, D), (C, U) }) })
		{
			EnterLevel();
			PlayerState state = PlayerController.INSTANCE.playerState;
			for (int i = 0; i < 3; i++)
			{
				(state.activeHorizontalPath, state.activeVerticalPath) = ways[i];
				GameRun.Do("wait 0.3");
				WorldObjectController obstacle = Place(Prefab(name), h, v, 3);
				GameRun.Do("wait 0.5");
				Assert.True(obstacle.IsHitted() == (i == 2), name + " " + ways[i]);
			}
		}
	}

	[Fact]
	public void ASideBumpBouncesBackAndAHitKeepsTheRecordOnlyWhenBeaten()
	{
		EnterLevel(1000);
		// hitDepth 5 lets the rock at 4.5 in the left lane catch a swipe into that lane: the
		// player bounces back to center and is not hit.
		WorldObjectController rock = Place(Prefab("Rock"), HorizontalPath.left, VerticalPath.neutral, 4.5f);
		rock.hitDepth = 5;
		Assert.Contains("lane center", GameRun.Do("wait 0.1", "swipe left", "wait 0.3"));
		Assert.False(rock.IsHitted());

		Place(Prefab("Rock"), HorizontalPath.center, VerticalPath.neutral, 3);
		GameRun.Do("wait 3");
		// The record of 1000 is not beaten, so the save keeps 1000 and GameOver plays instead of
		// NewHighScore.
		Assert.False(PlayerController.INSTANCE.playerState.highscoreAchieved);
		SaveDataController.Load();
		Assert.Equal(1000, SaveDataController.levelHighscores[0]);
		Assert.True(GameRun.Playing("GameOver"));

		// Restart reloads the level and brings the gameplay volume back to 0. After the next hit,
		// Shop on the game over screen opens Customizer.
		Assert.Equal("scenes: LevelGenerator, Level0", GameRun.Do("tap Restart", "wait 2").Split('\n')[0]);
		Assert.True(SceneKit.GameMixer.GetFloat("GameplayVolume", out float volume) && volume == 0);
		Place(Prefab("Rock"), HorizontalPath.center, VerticalPath.neutral, 3);
		Assert.StartsWith("scenes: Customizer", GameRun.Do("wait 3", "tap Shop", "wait 2"));
	}

	[Fact]
	public void PauseStopsTheRunUntilContinue()
	{
		EnterLevel();
		PlayerState state = PlayerController.INSTANCE.playerState;
		Assert.Contains("TextPaused: Gepauzeerd", GameRun.Do("tap Pause"));
		float distance = state.distance;
		Assert.Contains("lane center", GameRun.Do("wait 1", "swipe left"));
		// While paused, the time scale is 0, the distance does not grow over a whole second, and
		// the swipe leaves the lane at center.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(distance, state.distance);
		Assert.DoesNotContain("TextPaused", GameRun.Do("tap Continue", "wait 0.5"));
		Assert.True(state.distance > distance);
	}

	[Fact]
	public void GoldLettersFillTheRowsAndAFullRowGivesAHundredDiamondsAndStartsOver()
	{
		EnterLevel();
		WorldObjectController letter = Object.FindObjectOfType<PathCoinSpawner>().collectableLetterPrefab;
		UIGoldLettersCollectedController hud = Object.FindObjectOfType<UIGoldLettersCollectedController>();
		GoldLetterRowController row = Object.FindObjectOfType<GoldLetterRowController>();
		// Four letters fill the first four of five slots in the save data, the HUD and the row.
		for (int i = 0; i < 4; i++)
		{
			Place(letter, HorizontalPath.center, VerticalPath.neutral, 3);
			GameRun.Do("wait 0.5");
		}
		SaveDataController.Load();
		Assert.Equal(new[] { true, true, true, true, false }, SaveDataController.collectLetterProgress);
		Assert.Equal(new[] { "LetterGold3", "LetterEmpty4" }, hud.letterRenderers.Skip(3).Select(r => r.sprite.name));
		Assert.True(hud.letterRenderers[0].transform.localScale.x > 0.5f);
		Assert.Equal(new[] { true, false }, row.goldLetters.Skip(3).Select(l => l.letterGold.gameObject.activeSelf));
		Assert.True(row.goldLetters[4].letterDark.localScale.x > 0.5f);

		// The fifth letter completes the row: it pays 100 diamonds and clears the saved progress.
		// The complete effect shows after a second and is hidden, with the row emptied, 5 s later.
		Place(letter, HorizontalPath.center, VerticalPath.neutral, 3);
		GameRun.Do("wait 0.5");
		Assert.Equal("LetterGold4", hud.letterRenderers[4].sprite.name);
		SaveDataController.Load();
		Assert.Equal(100, SaveDataController.coins);
		Assert.DoesNotContain(true, SaveDataController.collectLetterProgress);
		GameRun.Do("wait 1");
		Assert.True(row.completeController.gameObject.activeSelf);
		GameRun.Do("wait 5");
		Assert.False(row.completeController.gameObject.activeSelf);
		Assert.DoesNotContain(row.goldLetters, l => l.letterGold.gameObject.activeSelf);
	}

	[Fact]
	public void WorldObjectsSkinSoundAndShadowByDepthAndSparklesTakeTheCoinColour()
	{
		EnterLevel();
		WorldObjectController bird = Place(Prefab("Bird"), HorizontalPath.left, VerticalPath.up, 100);
		WorldObjectController rock = Place(Prefab("Rock"), HorizontalPath.right, VerticalPath.neutral, 25);
		WorldObjectController coin = Place(Object.FindObjectOfType<PathCoinSpawner>().coinPrefab, HorizontalPath.left, VerticalPath.neutral, 50);
		GameRun.Do("wait 0.1");
		Assert.Equal("BirdHigh", bird.GetComponent<WorldObjectHeightSkinController>().meshRender.material.name);
		// A bird at depth 100 uses its high skin, and its toward target sits at half its depth.
		Assert.Equal(bird.transform.localPosition.z * 0.5f, bird.GetComponent<WorldObjectTowardController>().target.localPosition.z, 3);
		Assert.Equal(Color.yellow, coin.GetComponentInChildren<ParticleSystem>().main.startColor.color);
		// The rock placed at 25 starts its whoosh between 0.1 s and 0.6 s as it nears.
		Assert.False(GameRun.Playing("RockWhoosh"));
		GameRun.Do("wait 0.5");
		Assert.True(GameRun.Playing("RockWhoosh"));

		GameObject hudBar = Object.FindObjectOfType<UIGamePlayController>().imageScoreBg.gameObject;
		LeanTweenAddons.Shake(hudBar, 10, 0.1f, 2);
		GameRun.Do("wait 0.5");
		Assert.Equal(2.5f, hudBar.transform.localPosition.x, 3);
	}

	[Fact]
	public void MenuHelpersKeepTheSafeAreaBlurWithTheInfoBoxAndWobbleTheSwipeArrows()
	{
		(Screen.width, Screen.height) = (1125, 2436);
		// A 1125 by 2436 screen gives a top safe-area inset of 96. finally restores 1080 by 1920
		// even if the check fails, and the rest of the test runs at that size.
		try
		{
			GameRun.Start();
			GameRun.Do("wait 5");
			Assert.Equal(-96, Object.FindObjectOfType<SafeAreaRectTransform>().GetComponent<RectTransform>().offsetMax.y, 3);
		}
		finally
		{
			(Screen.width, Screen.height) = (1080, 1920);
		}
		GameRun.Do("tap Info", "wait 1");
		BlurMatchCanvasGroup blur = Object.FindObjectOfType<BlurMatchCanvasGroup>();
		// The blur size tracks twice the parent group's alpha, both with the info box open and
		// mid-fade after InfoContinue.
		Assert.Equal(2 * blur.GetComponentInParent<CanvasGroup>().alpha, blur.GetComponent<UnityEngine.UI.Image>().material.GetFloat("_Size"), 3);
		GameRun.Do("tap InfoContinue", "wait 0.2");
		Assert.Equal(2 * blur.GetComponentInParent<CanvasGroup>().alpha, blur.GetComponent<UnityEngine.UI.Image>().material.GetFloat("_Size"), 3);

		GameRun.Do("wait 1", "tap Play", "wait 2.1");
		UISwipeIndicatorWobbleController wobble = Object.FindObjectOfType<UISwipeIndicatorWobbleController>();
		float x = wobble.targetsLeft[0].anchoredPosition.x;
		Assert.True(x != 0 && x == -wobble.targetsRight[0].anchoredPosition.x);
	}
}
