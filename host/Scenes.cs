// The scene setups (scenes are not files here): each builds the objects of one scene the code loads, with
// the project's components, their scene values and the buttons joined to the handlers a scene joins them to.
using System.Collections.Generic;
using SolreVio.SoundControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
	/// <summary>
	/// Each of the four tracks is built once and kept in static fields, so every scene that plays
	/// one gets the same asset. For example, menuLoop is the main menu's loop track and also the
	/// LevelSelect scene's music.
	/// </summary>
	static MusicTrack menuStart, menuLoop, shopLoop, levelLoop;

	/// <summary>
	/// The tracks are created before any scene is registered, so the registered setups see non-null
	/// fields whenever they run. Each setup passed to SceneManager.RegisterScene runs later and
	/// only builds objects under the name it is given.
	/// </summary>
	public static void RegisterAll()
	{
		// Every track has depth 0 and a 30-second silent clip, which SceneKit.Track writes into
		// its protected fields.
		menuStart = Track("MenuStart", 0);
		menuLoop = Track("MenuLoop", 0);
		shopLoop = Track("ShopLoop", 0);
		levelLoop = Track("LevelLoop", 0);

		SceneManager.RegisterScene("Launcher", Launcher);
		SceneManager.RegisterScene("Loading", Loading);
		SceneManager.RegisterScene("Main", MainMenu);
		SceneManager.RegisterScene("LevelSelect", LevelSelect);
		SceneManager.RegisterScene("Customizer", Customizer);
		SceneManager.RegisterScene("Dialog", Dialog);
		SceneManager.RegisterScene("CodeKeyboard", CodeKeyboard);
		SceneManager.RegisterScene("GameOver", GameOver);
		SceneManager.RegisterScene("LevelGenerator", LevelGenerator);
		// Registers Level0 to Level9. The names are "Level" plus the index, which is the same
		// prefix that LevelGenerator gives the level loader.
		for (int i = 0; i < 10; i++)
		{
			// Copies the loop variable so that each lambda keeps its own number. For example,
			// "Level3" runs Level(3) and not whatever value i holds after the loop ends.
			int level = i;
			SceneManager.RegisterScene("Level" + level, () => Level(level));
		}
	}

	static void Launcher()
	{
		// Launcher holds only two controllers: one on a plain object, and one on the canvas.
		Obj<LauncherController>("Launcher");
		Add<UILauncherController>(Canvas("LauncherCanvas").gameObject);
	}

	static void Loading()
	{
		Canvas canvas = Canvas("LoadingCanvas");
		UILoadingController loading = Add<UILoadingController>(canvas.gameObject);
		// CanvasGroup is a built-in component, so it is added with AddComponent directly rather
		// than going through SceneKit's field filling.
		loading.canvasGroup = canvas.gameObject.AddComponent<CanvasGroup>();
		loading.textTitle = Text("TextTitle", canvas.transform);
		loading.textTip = Text("TextTip", canvas.transform);
	}

	static void MainMenu()
	{
		Canvas canvas = Canvas("MainCanvas");
		UIMainController main = Add<UIMainController>(canvas.gameObject);
		main.websiteURL = "https://www.example.com";
		main.voiceLineHelloKB = Voice("HelloKB");
		main.voiceLineHello = Voice("Hello");
		main.startTrack = menuStart;
		main.loopTrack = menuLoop;
		// The type is set to the custom value first, and then the protected value is set to 2.4
		// seconds.
		main.crossFadeTime.type = MusicCrossFadeTimeType.customValue;
		// _value is not public, so SceneKit.Set finds it by reflection, walking up the base types.
		// A misspelled name finds no field and fails at SetValue.
		Set(main.crossFadeTime, "_value", 2.4f);

		main.cameraMain = Obj<Camera>("MainCamera").gameObject;
		main.cameraMain.transform.position = new Vector3(0, 12, -30);

		main.containerMain = Ui<CanvasGroup>("ContainerMain", canvas.transform);
		// The safe area component sits on the menu container, so the buttons below it move with
		// the safe area.
		Add<SafeAreaRectTransform>(main.containerMain.gameObject).portraitTop = true;
		Transform menu = main.containerMain.transform;
		// The handlers are the controller's own methods, joined here as a scene's button events
		// would be.
		Button("Play", menu, main.OnClickPlay);
		Button("Shop", menu, main.OnClickShop);
		Button("Scores", menu, main.OnClickScores);
		Button("Info", menu, main.OnClickInfo);
		// The volume names are parameters looked up on the shared GameMixer, which is the same
		// mixer the game-over screen uses.
		SoundToggle("MusicToggle", menu, "MusicVolume");
		SoundToggle("SoundToggle", menu, "SoundVolume");

		main.boxInfo = Ui<CanvasGroup>("BoxInfo", canvas.transform);
		Transform box = main.boxInfo.transform;
		Add<BlurMatchCanvasGroup>(Image("Blur", box).gameObject);
		Button("InfoContinue", box, main.OnClickInfoContinue);
		Button("Website", box, main.OpenWebsite);

		// The swipe pages live inside the info box, so they appear together with it.
		UISwipePageController pages = Ui<UISwipePageController>("Pages", box);
		pages.pullStrength = 10;
		pages.minimumDragPercentage = 0.1f;
		// The ScrollRect is added on the same object as the page controller. Its content is a bare
		// RectTransform that the pages are parented to.
		pages.scrollRect = pages.gameObject.AddComponent<ScrollRect>();
		pages.scrollRect.content = Ui("Content", pages.transform);
		pages.indicatorController = Ui<DotIndicatorController>("Dots", box);
		// There are three pages, so the loop also makes three dots. Page i and dot i share the
		// same index.
		string[] texts = { "Veeg om te rennen, springen en duiken.", "Verzamel diamantjes en ruil ze in voor hoedjes.", "Met de code op je kaartje open je nieuwe werelden." };
		for (int i = 0; i < texts.Length; i++)
		{
			RectTransform page = Ui("Page" + i, pages.scrollRect.content);
			// The pages sit side by side, one canvas width apart, because Canvas sets a width of
			// 1080. For example, page 2 starts at x = 2160.
			page.anchoredPosition = new Vector2(i * 1080, 0);
			Text("PageText" + i, page, texts[i]);
			// The pages list is not null here because Add fills empty serialized lists when it
			// creates the component.
			pages.pages.Add(page);

			DotIndicator dot = Ui<DotIndicator>("Dot" + i, pages.indicatorController.transform);
			// The dot's index matches the page built in the same loop pass, so dot 0 belongs to
			// page 0.
			dot.index = i;
			dot.lerpSpeed = 10;
			dot.inner = Image("DotInner" + i, dot.transform).transform;
		}
		// The page arrows get no listener here. Only the swipe controller holds them.
		pages.buttonLeft = Button("PageLeft", box);
		pages.buttonRight = Button("PageRight", box);

		// Adds the voice controller with its single audio source, which the voice lines in this
		// scene are played through.
		Voices();
	}

	static void SoundToggle(string name, Transform parent, string parameter)
	{
		// The toggle component sits on the holder object, and the clickable button is a child of
		// the holder. The on and off sprites are named after the toggle, for example
		// "MusicToggleOn".
		UISoundToggleButton toggle = Ui<UISoundToggleButton>(name + "Holder", parent);
		toggle.mixer = GameMixer;
		toggle.volumeParameter = parameter;
		toggle.onSprite = Sprite(name + "On");
		toggle.offSprite = Sprite(name + "Off");
		Button(name, toggle.transform);
	}

	static void LevelSelect()
	{
		Canvas canvas = Canvas("LevelSelectCanvas");
		UILevelSelectController select = Add<UILevelSelectController>(canvas.gameObject);
		// The confirm button's label is its child, so the label moves with the button.
		select.buttonConfirm = Button("Play", canvas.transform, select.OnClickPlay);
		select.textConfirm = Text("TextConfirm", select.buttonConfirm.transform);
		select.textLevelname = Text("TextLevelname", canvas.transform);
		select.imageLock = Image("ImageLock", canvas.transform);
		select.textRecordDistance = Text("TextRecordDistance", canvas.transform);
		select.imageDistance = Image("ImageDistance", canvas.transform);
		select.buttonL = Button("Left", canvas.transform);
		select.buttonR = Button("Right", canvas.transform);
		// These are the GameObjects of the same two arrow buttons, kept as separate references.
		select.buttonLObject = select.buttonL.gameObject;
		select.buttonRObject = select.buttonR.gameObject;
		Button("Back", canvas.transform, select.OnClickBack);
		Button("Highscores", canvas.transform, select.OnClickHighscores);
		select.voiceLineKeypadOpen = Voice("KeypadOpen");
		select.voiceLineKeypadIncorrect = Voice("KeypadIncorrect");
		select.voiceLineKeypadCorrect = Voice("KeypadCorrect");
		select.voiceLinePlay = Voice("Play");

		UISwipeIndicatorWobbleController wobble = Ui<UISwipeIndicatorWobbleController>("SwipeIndicator", canvas.transform);
		wobble.frequency = 4;
		wobble.strength = 20;
		// These assignments replace the empty lists that Add created with one arrow image per
		// side.
		wobble.targetsLeft = new List<RectTransform> { Image("SwipeArrowLeft", wobble.transform).rectTransform };
		wobble.targetsRight = new List<RectTransform> { Image("SwipeArrowRight", wobble.transform).rectTransform };

		LevelSelectCamerasController cameras = Obj<LevelSelectCamerasController>("LevelCameras");
		cameras.swipeSound = Sound("Swipe");
		LevelSelectCameraController baseCamera = Obj<LevelSelectCameraController>("BaseCamera", cameras.transform);
		// Only the base camera has this flag set. It gets a "World" child, while the level cameras
		// get per-level views.
		baseCamera.isBaseCamera = true;
		baseCamera.gameObject.AddComponent<Camera>();
		Obj("World", baseCamera.transform);
		// The level cameras are numbered from 1 to 10, but their view objects are numbered from 0.
		// For example, i = 1 gives levelIndex 1 with a child named "Level0View".
		for (int i = 1; i <= 10; i++)
		{
			LevelSelectCameraController levelCamera = Obj<LevelSelectCameraController>("LevelCamera" + i, cameras.transform);
			levelCamera.levelIndex = i;
			levelCamera.gameObject.AddComponent<Camera>();
			Obj("Level" + (i - 1) + "View", levelCamera.transform);
		}

		// The level select scene plays the same loop track as the main menu.
		Obj<MusicPlay>("Music").track = menuLoop;
		Voices();
	}

	static void Customizer()
	{
		Canvas canvas = Canvas("CustomizerCanvas");
		UICustomizerController shop = Add<UICustomizerController>(canvas.gameObject);
		shop.buttonSelect = Button("Select", canvas.transform, shop.OnClickSelect);
		shop.textSelect = Text("TextSelect", shop.buttonSelect.transform);
		shop.buttonNext = Button("Next", canvas.transform, shop.OnClickNext);
		shop.buttonPrevious = Button("Previous", canvas.transform, shop.OnClickPrevious);
		Button("Back", canvas.transform, shop.OnClickBack);
		shop.textHatName = Text("TextHatName", canvas.transform);
		shop.textCoins = Text("TextCoins", canvas.transform);
		shop.textHatPrice = Text("TextHatPrice", canvas.transform);
		shop.imageCoinicon = Image("ImageCoinIcon", canvas.transform);
		shop.swooshSound = Sound("Swoosh");
		shop.equipHatSound = Sound("EquipHat");
		shop.noFundsHatSound = Sound("NoFunds");
		shop.purchaseHatSound = Sound("Purchase");
		shop.voiceLineHello = Voice("ShopHello");
		shop.voiceLineExplanation = Voice("ShopExplanation");
		shop.voiceLineOpenBuyChoice = Voice("OpenBuyChoice");
		shop.voiceLineNoFunds = Voice("NoFunds");
		shop.voiceLineSwapItem = Voice("SwapItem");
		shop.voiceLineEquipItem = Voice("EquipItem");

		// The character is built at the scene root here. Character also adds the scene's voices,
		// so Customizer does not call Voices itself.
		Character(null);
		Obj<MusicPlay>("Music").track = shopLoop;
	}

	/// <summary>
	/// Krokobill with the joints the hat and the puppet use, his voices and the hat's voice filter.
	/// </summary>
	static GameObject Character(Transform parent)
	{
		GameObject character = Obj("Krokobill", parent);
		// The hat joint and the jaw joint are both children of the head joint.
		Transform head = Obj("jnt_head", character.transform).transform;
		Obj("jnt_hat", head);
		KrokobillPuppetController puppet = Add<KrokobillPuppetController>(character);
		puppet.jointJaw = Obj("jnt_jaw", head).transform;

		HatObjectController hat = Obj<HatObjectController>("Hat", character.transform);
		// The hat prefab is a root object that is not under the character. It holds one model per
		// entry of Constants.HATNAMES, in a single container.
		hat.prefab = Obj("HatPrefab");
		Transform container = Obj("Container", hat.prefab.transform).transform;
		for (int i = 0; i < Constants.HATNAMES.Length; i++)
		{
			GameObject model = Obj("Hat" + i, container);
			// The hat ID is the model's position in Constants.HATNAMES. Every model starts
			// inactive.
			Add<HatEffectTriggerController>(model).hatID = i;
			model.SetActive(false);
		}
		// The prefab is marked only after the container and all hat models are under it.
		Object.MarkAsPrefab(hat.prefab);

		HatEffectController effects = Obj<HatEffectController>("HatEffects");
		effects.voiceMixer = VoiceMixer;
		// This name is looked up on the voice mixer. The default cutoff of 22000 applies to any
		// hat that has no entry in hatEffects.
		effects.lowPassCutOffFrequencyName = "VoiceLowPass";
		effects.defaultLowPassCutOffFrequency = 22000;
		// Only hats 7 and 23 have their own entries, with lower cutoffs of 1500 and 3000.
		effects.hatEffects = new List<HatEffectController.HatEffect>
		{
			new HatEffectController.HatEffect { hatID = 7, lowPassCutOffFrequency = 1500 },
			new HatEffectController.HatEffect { hatID = 23, lowPassCutOffFrequency = 3000 }
		};

		// Adds the voices for whichever scene asks for the character, whether that is the shop or
		// the run's player.
		Voices();
		return character;
	}

	static void Dialog()
	{
		Canvas canvas = Canvas("DialogCanvas");
		UIDialogController dialog = Add<UIDialogController>(canvas.gameObject);
		dialog.imageBackground = Image("ImageBackground", canvas.transform).rectTransform;
		dialog.imageGradient = Image("ImageGradient", canvas.transform).rectTransform;
		dialog.containerCharacters = Ui("ContainerCharacters", canvas.transform);
		Image("Krokobill", dialog.containerCharacters);
		Image("Helper", dialog.containerCharacters);
		Image("Sad", dialog.containerCharacters);
		dialog.textCharacter = Text("TextCharacter", canvas.transform);
		// Each lambda passes its fixed option index from 0 to 2, so one handler serves all three
		// buttons.
		dialog.buttonOption0 = Button("Option0", canvas.transform, () => dialog.OnClickOption(0));
		dialog.buttonOption1 = Button("Option1", canvas.transform, () => dialog.OnClickOption(1));
		dialog.buttonOption2 = Button("Option2", canvas.transform, () => dialog.OnClickOption(2));
		dialog.textOption0 = Text("TextOption0", dialog.buttonOption0.transform);
		dialog.textOption1 = Text("TextOption1", dialog.buttonOption1.transform);
		dialog.textOption2 = Text("TextOption2", dialog.buttonOption2.transform);
		dialog.swooshSound = Sound("Swoosh");
	}

	static void CodeKeyboard()
	{
		Canvas canvas = Canvas("CodeKeyboardCanvas");
		UICodeKeyboardController keypad = Add<UICodeKeyboardController>(canvas.gameObject);
		keypad.imageBackground = Image("ImageBackground", canvas.transform).rectTransform;
		keypad.imageGradient = Image("ImageGradient", canvas.transform).rectTransform;
		// The code text, the character text and the key area are all children of the unlock area.
		keypad.unlockArea = Ui("UnlockArea", canvas.transform);
		keypad.textCharacter = Text("TextCharacter", keypad.unlockArea);
		keypad.textCode = Text("TextCode", keypad.unlockArea);
		keypad.keyArea = Ui("KeyArea", keypad.unlockArea).gameObject;
		foreach (string label in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "Delete" })
		{
			Button(label, keypad.keyArea.transform).gameObject.AddComponent<Text>().text = label;
		}
		// Cancel is the only key here whose click is joined to a handler in this setup.
		Button("Cancel", keypad.unlockArea, keypad.CancelCode);
		keypad.swooshSound = Sound("Swoosh");
	}
}
