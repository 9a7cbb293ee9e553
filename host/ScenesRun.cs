// The scene setups of a run: LevelGenerator (the runner), Level0-Level9 (what the level loader adds) and
// GameOver (added over the level when the player is hit).
using System.Collections.Generic;
using SolreVio.SoundControl;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// Builds the game-over overlay. It has score, distance and coin boxes with their texts inside
	/// them, three buttons joined to the controller's handlers, the shared GameMixer with the name
	/// of its gameplay volume parameter, a spinning effect object outside the canvas, and a
	/// five-letter progress row.
	/// </summary>
	static void GameOver()
	{
		Canvas canvas = Canvas("GameOverCanvas");
		UIGameOverController gameOver = Add<UIGameOverController>(canvas.gameObject);
		gameOver.imageHeader = Image("ImageHeader", canvas.transform).rectTransform;
		gameOver.boxScore = Image("BoxScore", canvas.transform).rectTransform;
		// The icon and the score text are children of the score box, so they move with it.
		gameOver.boxScoreIcon = Image("BoxScoreIcon", gameOver.boxScore);
		gameOver.textScore = Text("TextScore", gameOver.boxScore);
		gameOver.boxDistance = Image("BoxDistance", canvas.transform).rectTransform;
		gameOver.textDistance = Text("TextDistance", gameOver.boxDistance);
		gameOver.boxTotalCoins = Image("BoxTotalCoins", canvas.transform).rectTransform;
		gameOver.textTotalCoins = Text("TextTotalCoins", gameOver.boxTotalCoins);
		gameOver.bottomArea = Ui("BottomArea", canvas.transform);
		Button("Home", gameOver.bottomArea, gameOver.HomeButton);
		Button("Restart", gameOver.bottomArea, gameOver.RestartButton);
		Button("Shop", gameOver.bottomArea, gameOver.ShopButton);
		// This is the same GameMixer that the menu's sound toggles use. Here the controller gets
		// its gameplay volume parameter.
		gameOver.mixer = GameMixer;
		gameOver.gameplayVolumeParam = "GameplayVolume";
		gameOver.voiceLineOpenGameOver = Voice("GameOver");
		gameOver.voiceLineNewHighScore = Voice("NewHighScore");

		GameOverSpinFXController spin = Obj<GameOverSpinFXController>("SpinFX");
		spin.pivot = Obj("Pivot", spin.transform).transform;
		spin.solidSprite = Obj<SpriteRenderer>("Solid", spin.pivot);
		// constantRotation is 30 and growLerpSpeed is 5.
		spin.constantRotation = 30;
		spin.growLerpSpeed = 5;
		// The opacity curve rises from 0 at time 0 to 0.6 at time 1.
		spin.opacityCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.6f));

		UIGoldLettersProgressController progress = Ui<UIGoldLettersProgressController>("LetterProgress", canvas.transform);
		// The lists are passed out straight into the controller's fields, replacing the empty
		// lists that Add created. The same helper also fills the HUD's collected-letters row.
		Letters(progress.transform, out progress.letterRenderers, out progress.emptyLetters, out progress.goldenLetters);
		progress.emptyLetterColor = new Color(1, 1, 1, 0.3f);
		progress.goldLetterColor = new Color(1, 0.8f, 0.2f);
	}

	/// <summary>
	/// The five gold letters as HUD images with their empty and golden sprites.
	/// </summary>
	static void Letters(Transform parent, out List<Image> images, out List<Sprite> empty, out List<Sprite> golden)
	{
		// Three lists are built in one loop, so entry i of each list belongs to the same letter.
		// For example, Letter2 goes with LetterEmpty2 and LetterGold2.
		images = new List<Image>();
		empty = new List<Sprite>();
		golden = new List<Sprite>();
		// There are five letters here, the same count as the GoldLetter objects that Hud builds.
		for (int i = 0; i < 5; i++)
		{
			images.Add(Image("Letter" + i, parent));
			empty.Add(Sprite("LetterEmpty" + i));
			golden.Add(Sprite("LetterGold" + i));
		}
	}
}

public static partial class Scenes
{
	/// <summary>
	/// A level scene holds only a load check object and scenery named after its number. For
	/// example, Level4 builds "Scenery4".
	/// </summary>
	static void Level(int level)
	{
		Obj<LevelLoadCheckController>("LevelLoadCheck");
		Obj("Scenery" + level);
	}

	static void LevelGenerator()
	{
		// The prefix "Level" matches the names under which RegisterAll registers Level0 to Level9.
		Obj<LevelLoaderController>("LevelLoader").levelScenePrefix = "Level";
		Obj<MusicPlay>("Music").track = levelLoop;

		DeformController deform = Obj<DeformController>("Deform");
		// posOverDist is (0.5, -0.3, 0) and rotOverDist is (0, 0, 1).
		deform.posOverDist = new Vector3(0.5f, -0.3f, 0);
		deform.rotOverDist = new Vector3(0, 0, 1);

		LevelCoinColorController coinColors = Obj<LevelCoinColorController>("CoinColors");
		WaterColorController waterColors = Obj<WaterColorController>("WaterColors");
		// The loop makes ten entries, one for each registered level. coinColors and waterColors
		// are empty lists made by Add, so Add can be called on them directly.
		for (int i = 0; i < 10; i++)
		{
			// i / 9f uses float division, so the ten colors spread evenly from yellow at i = 0 to
			// cyan at i = 9. For example, i = 3 gives t = 0.333.
			coinColors.coinColors.Add(Color.Lerp(Color.yellow, new Color(0, 1, 1), i / 9f));
			coinColors.coinMaterials.Add(new Material("Coin" + i));
			waterColors.waterColors.Add(Color.Lerp(Color.blue, Color.green, i / 9f));
		}

		// Builds the player, the world, coins, HUD and tutorial in that order, all in the same
		// scene.
		Player();
		World();
		CoinSpawner();
		Hud();
		Tutorial();
	}

	static void Player()
	{
		PlayerController player = Obj<PlayerController>("Player");
		// The four paths need no construction here, because Add fills serializable class fields
		// with new instances.
		player.leftPath.modelOffset = -2.5f;
		player.rightPath.modelOffset = 2.5f;
		player.downPath.modelOffset = -2.5f;
		player.upPath.modelOffset = 2.5f;
		player.model = Obj("Model", player.transform).transform;
		player.waterExists = true;
		player.swimSplooshSound = Sound("SwimSploosh");
		player.leftFootSound = Sound("LeftFoot");
		player.rightFootSound = Sound("RightFoot");

		// The water particles are a root object that gets its ParticleSystem before the two
		// controllers, and it is marked as a prefab once all three are in place.
		player.waterParticlesPrefab = Obj("WaterParticles");
		player.waterParticlesPrefab.AddComponent<ParticleSystem>();
		Add<ParticleWaterController>(player.waterParticlesPrefab);
		Add<ParticleTimeDespawner>(player.waterParticlesPrefab).lifeTime = 1;
		Object.MarkAsPrefab(player.waterParticlesPrefab);

		// The character is parented to the player's model, so it follows that transform. This call
		// also adds the scene's voices.
		Character(player.model);
	}

	/// <summary>
	/// Scenery chunks in two sub-levels, and the obstacles with their cooldown, cluster and prevention groups.
	/// </summary>
	static void World()
	{
		WorldChunksController chunks = Obj<WorldChunksController>("WorldChunks");
		// There are two sub-levels, with indices 0 and 1, differing only in maximum chunk length
		// (4 against 3).
		chunks.subLevels.Add(new WorldSubLevel { minChunkLength = 2, maxChunkLength = 4, cooldown = 1 });
		chunks.subLevels.Add(new WorldSubLevel { minChunkLength = 2, maxChunkLength = 3, cooldown = 1 });
		string[] chunkNames = { "Meadow", "Forest", "River" };
		for (int i = 0; i < chunkNames.Length; i++)
		{
			// Meadow goes in sub-level 0, and Forest and River go in sub-level 1. inLevels is an
			// empty array because inAllLevels is true.
			chunks.worldChunks.Add(new WorldChunk { name = chunkNames[i], gameObject = Obj("Chunk" + chunkNames[i], chunks.transform), inAllLevels = true, inLevels = new int[0], subLevel = i == 0 ? 0 : 1, poolSize = 4 });
		}

		WorldObjectsController world = Obj<WorldObjectsController>("WorldObjects");
		world.globalSpawnTime = 10;
		// The ids 0 and 1 are the values that Obstacle receives as its cooldownGroup argument.
		// lastSpawned starts at -1 in both groups.
		world.cooldownGroups = new[]
		{
			new CooldownGroup { name = "ground", id = 0, distanceMin = 15, distanceMax = 25, lastSpawned = -1 },
			new CooldownGroup { name = "high", id = 1, distanceMin = 30, distanceMax = 40, lastSpawned = -1 }
		};
		world.clusterGroups = new[] { new ClusterGroup { clusterMinSize = 2, clusterMaxSize = 4, clusterCooldownMin = 8, clusterCooldownMax = 12 } };
		// The single prevention group is at index 0. It targets id 1 over a distance of 30.
		world.preventionGroups = new[] { new PreventionGroup { preventTargetIds = new List<int> { 1 }, distance = 30 } };

		// The arguments are the cooldown group, cluster id, prevention group, prevention target
		// and spawn chance. For example, Bird is in cooldown group 1 ("high") with a spawn chance
		// of 2.
		world.worldObjects.Add(Obstacle("Rock", PathCoverage.dynamicCoverage, 0, 1, 0, 0, 3));
		world.worldObjects.Add(Obstacle("Bird", PathCoverage.fullDynamicCoverage, 1, 0, 1, 1, 2));
		world.worldObjects.Add(Obstacle("Log", PathCoverage.staticCoverage, 0, 0, 1, 1, 1));
		// Index 2 is Log, because it is the third obstacle added. Changing the order of the Add
		// calls means these indices have to change too.
		world.worldObjects[2].worldObject.staticPathCoverage = new MultiBool.B2D9x9 { neutralLeft = true, neutralCenter = true, neutralRight = true };
		world.worldObjects.Add(Obstacle("Gate", PathCoverage.staticCoverage, 1, 0, 0, 1, 1));
		// Index 3 is Gate. Its static coverage covers the top row plus the two neutral side lanes.
		world.worldObjects[3].worldObject.staticPathCoverage = new MultiBool.B2D9x9 { topLeft = true, topCenter = true, topRight = true, neutralLeft = true, neutralRight = true };
		// Gates only in the second sub-level.
		world.worldObjects[3].inAllSubLevels = false;
		// Obstacle creates subLevels as an empty list, so the gate's single sub-level can be added
		// directly.
		world.worldObjects[3].subLevels.Add(1);
	}

	static WorldObject Obstacle(string name, PathCoverage coverage, int cooldownGroup, int cluster, int preventionGroup, int preventionTarget, int spawnChance)
	{
		GameObject prefab = Obj(name);
		// Every obstacle shares the same controller class. The coverage mode and the collidable
		// flag are its only settings here.
		GenericOuchWorldObjectController controller = Add<GenericOuchWorldObjectController>(prefab);
		controller.pathCoverage = coverage;
		controller.collidable = true;

		WorldObjectHeightSkinController skin = Add<WorldObjectHeightSkinController>(prefab);
		skin.meshRender = Obj<MeshRenderer>("Mesh", prefab.transform);
		// There are three materials in order: the name with "Low", the plain name, and the name
		// with "High". For example, Rock gets RockLow, Rock and RockHigh.
		skin.materials = new List<Material> { new Material(name + "Low"), new Material(name), new Material(name + "High") };
		WorldObjectSoundController sound = Add<WorldObjectSoundController>(prefab);
		sound.sound = Sound(name + "Whoosh");
		sound.delay.time = 0.1f;
		// The shadow child is the toward controller's target.
		Add<WorldObjectTowardController>(prefab).target = Obj("Shadow", prefab.transform).transform;
		Object.MarkAsPrefab(prefab);

		// Every obstacle goes into all levels with a pool of 4. An empty subLevels list stays that
		// way unless the caller adds to it, as World does for Gate.
		return new WorldObject { name = name, worldObject = controller, inAllLevels = true, inLevels = new int[0], subLevels = new List<int>(), cooldownGroupId = cooldownGroup, clusterSpawnId = cluster, preventionGroupId = preventionGroup, preventionTargetId = preventionTarget, poolSize = 4, spawnChance = spawnChance };
	}

	static void CoinSpawner()
	{
		GameObject spawnerObject = Obj("CoinSpawner");
		// The spawner starts 120 units along z, on an object that also carries a path follower.
		spawnerObject.transform.position = new Vector3(0, 0, 120);
		Add<PathFollowerController>(spawnerObject);
		PathCoinSpawner spawner = Add<PathCoinSpawner>(spawnerObject);
		spawner.spawnIntervalMin = 10;
		spawner.spawnIntervalMax = 20;
		spawner.spawnDurationMin = 20;
		spawner.spawnDurationMax = 40;
		spawner.coinSpawnCooldown = 4;
		// superCoinReplaceMin is 2 and superCoinReplaceMax is 4.
		spawner.superCoinReplaceMin = 2;
		spawner.superCoinReplaceMax = 4;
		spawner.spawnLetterIntervalMin = 100;
		spawner.spawnLetterIntervalMax = 150;
		spawner.coinPrefab = Pickable<CoinWorldObjectController>("Coin");
		CoinWorldObjectController superCoin = Pickable<CoinWorldObjectController>("SuperCoin");
		// The super coin is a second Coin prefab whose only difference is a value of 10.
		superCoin.value = 10;
		spawner.superCoinPrefab = superCoin;
		spawner.collectableLetterPrefab = Pickable<CollectableLetterController>("Letter");
	}

	/// <summary>
	/// Each pickable is a root prefab object with the flag set and a sparkle particle child, and
	/// the method returns its component.
	/// </summary>
	static T Pickable<T>(string name) where T : WorldObjectController
	{
		GameObject prefab = Obj(name);
		T pickable = Add<T>(prefab);
		pickable.isPickable = true;
		Obj<ParticleSystem>("Sparkle", prefab.transform).gameObject.AddComponent<ParticleCoinController>();
		Object.MarkAsPrefab(prefab);
		return pickable;
	}

	/// <summary>
	/// The HUD: counters, pause button and panel, hit flash, and the gold letters (world row and HUD row).
	/// </summary>
	static void Hud()
	{
		Canvas canvas = Canvas("HUD");
		// The HUD canvas carries both the HUD controller and the gameplay controller.
		Add<UIHudController>(canvas.gameObject);
		UIGamePlayController gameplay = Add<UIGamePlayController>(canvas.gameObject);
		gameplay.transitionTime = 0.5f;
		gameplay.imageScoreBg = Image("ImageScoreBg", canvas.transform).rectTransform;
		gameplay.textCoins = Text("TextCoins", gameplay.imageScoreBg);
		gameplay.iconScore = Image("IconScore", gameplay.imageScoreBg);
		gameplay.imageDistanceBg = Image("ImageDistanceBg", canvas.transform).rectTransform;
		gameplay.textDistance = Text("TextDistance", gameplay.imageDistanceBg);
		// The pause button gets no listener here. It is only handed to the gameplay controller.
		gameplay.buttonPause = Button("Pause", canvas.transform);

		UIPausedController paused = Ui<UIPausedController>("PausePanel", canvas.transform);
		Text("TextPaused", paused.transform, "Gepauzeerd");
		Button("Continue", paused.transform, paused.OnClickContinue);
		// The pause panel is built complete and then deactivated, so it starts hidden.
		paused.gameObject.SetActive(false);

		UIHitFlashController flash = Ui<UIHitFlashController>("HitFlash", canvas.transform);
		flash.flashFull = Image("FlashFull", flash.transform);
		flash.flashEdge = Image("FlashEdge", flash.transform);
		flash.flashTime = 0.5f;

		UIGoldLettersCollectedController collected = Ui<UIGoldLettersCollectedController>("LettersCollected", canvas.transform);
		// The container is the controller's own transform, and that is also where Letters parents
		// the images.
		collected.container = collected.transform;
		Letters(collected.transform, out collected.letterRenderers, out collected.emptyLetters, out collected.goldenLetters);
		collected.emptyLetterColor = new Color(1, 1, 1, 0.3f);
		collected.showTime.time = 3;

		GoldLetterRowController row = Obj<GoldLetterRowController>("GoldLetterRow");
		// showTime is 3, showDelayInterval is 0.1 and completedTime is 1.
		row.showTime.time = 3;
		row.showDelayInterval = 0.1f;
		row.completedTime.time = 1;
		row.completedParticles = Obj<ParticleSystem>("CompletedParticles", row.transform);
		row.completeController = Obj<GoldLetterCompleteController>("Complete", row.transform);
		row.completeController.showTime.time = 2;
		// The complete controller starts inactive, with its show time already set to 2.
		row.completeController.gameObject.SetActive(false);
		// There are five letters in the world row, matching the five HUD letters that Letters
		// builds.
		for (int i = 0; i < 5; i++)
		{
			GoldLetterController letter = Obj<GoldLetterController>("GoldLetter" + i, row.transform);
			// Dark and Gold are separate children, each carrying a mesh filter, and they share one
			// letter mesh reference.
			letter.letterDark = Obj<MeshFilter>("Dark", letter.transform).transform;
			letter.letterGold = Obj<MeshFilter>("Gold", letter.transform).transform;
			letter.letterMesh = new Mesh { name = "Letter" + i };
			letter.wobbleStrength = 0.2f;
			letter.goldWobbleStrength = 0.3f;
			letter.goldStartDistance = 2;
			letter.goldMoveDelay.time = 0.5f;
			letter.goldMoveSpeed.moveSpeed = 4;
			letter.goldHitParticles = Obj<ParticleSystem>("Hit", letter.transform);
			row.goldLetters.Add(letter);
		}
	}

	/// <summary>
	/// The first run's steps: lane change, jump and dive, each with its line, arrow and swipe.
	/// </summary>
	static void Tutorial()
	{
		TutorialController tutorial = Obj<TutorialController>("Tutorial");
		// The tutorial steps follow the order of this array: lane change, jump, then dive.
		InputType[] inputs = { InputType.swipeLeft, InputType.swipeUp, InputType.swipeDown };
		for (int i = 0; i < inputs.Length; i++)
		{
			// The enum member's name becomes part of the object and clip names. For example,
			// swipeLeft gives "ArrowswipeLeft" and "TutorialswipeLeft".
			PointerArrow arrow = Obj<PointerArrow>("Arrow" + inputs[i], tutorial.transform);
			// Every arrow starts hidden.
			arrow.gameObject.SetActive(false);
			tutorial.steps.Add(new TutorialStep { voiceLines = new List<VoiceLine> { Voice("Tutorial" + inputs[i]) }, targetArrow = arrow, requiredInput = inputs[i], completeDelay = 1 });
		}

		// The swipe indicator is made with Obj rather than Ui, so it has a plain Transform.
		UISwipeIndicatorWobbleController wobble = Obj<UISwipeIndicatorWobbleController>("SwipeIndicator", tutorial.transform);
		wobble.frequency = 4;
		wobble.strength = 20;
		// targetsLeft is already an empty list made by Add, so the hand image is added to it and
		// not assigned.
		wobble.targetsLeft.Add(Image("SwipeHandLeft", wobble.transform).rectTransform);
	}
}
