/*
 * Runs the level-select screen. Each frame it reads the level in view from
 * LevelSelectCamerasController and shows that level's name, lock state and highscore distance with
 * LeanTween animations. Play either starts the level or opens a code keypad to unlock it. The left
 * and right buttons only move the camera controller, and Update picks up the new viewed level on
 * its next frame. Handlers read the viewed level fresh each time; shownLevel only records what the
 * display last showed.
 */
using UnityEngine;
using UnityEngine.UI;
using EvmeLin.Target;

public class UILevelSelectController : MonoBehaviour
{
	[Target] public Button buttonConfirm;

	[Target] public Text textLevelname;
	[Target] public Text textConfirm;
	[Target] public Image imageLock;
	[Target] public Text textRecordDistance;
	[Target] public Image imageDistance;

	public Button buttonL;
	public Button buttonR;

	public GameObject buttonLObject;
	public GameObject buttonRObject;

	public VoiceLine voiceLineKeypadOpen;
	public VoiceLine voiceLineKeypadIncorrect;
	public VoiceLine voiceLineKeypadCorrect;
	public VoiceLine voiceLinePlay;

	/// <summary>
	/// -1 matches no level index, so the first Update always builds the display.
	/// </summary>
	int shownLevel = -1;

	void Awake(){
		buttonL.onClick.AddListener(OnClickLeft);
		buttonR.onClick.AddListener(OnClickRight);
	}

	public void OnClickBack(){
		UILoadingController.LoadScene("Main", Constants.GetLevelName(Constants.LevelNameIndex.main));
	}

	public void OnClickNext(){
	}

	public void OnClickPrevious(){

	}

	public void OnClickHighscores(){
		int level = LevelSelectCamerasController.GetViewingLevel();
		SocialController.INSTANCE.OpenHighscores(level);
	}

	public void OnClickPlay(){
		int level = LevelSelectCamerasController.GetViewingLevel();
		bool unlocked = LevelManager.IsLevelUnlocked(level);

		if(!unlocked){
			// CodeEntered runs later with the typed code and looks the viewed level up again at
			// that point.
			UICodeKeyboardController.Open("Voer de code in die op je kaartje staat!", CodeEntered, 4);
			voiceLineKeypadOpen.PlayVoiceLine();
		}
		else{
			// The level index is stored before the load, and the scene name passed to the loader
			// is looked up from it.
			LevelManager.currentLevelIndex = level;
			voiceLinePlay.PlayVoiceLine();
			UILoadingController.LoadScene("LevelGenerator", Constants.LEVELNAMES[LevelManager.currentLevelIndex]);
		}
	}

	public void OnClickLeft(){
		LevelSelectCamerasController.INSTANCE.MoveLeft();
	}

	public void OnClickRight(){
		LevelSelectCamerasController.INSTANCE.MoveRight();
	}

	/// <summary>
	/// The code is checked against Constants.LEVELKEYS for the level in view when the keypad
	/// returns. On a match the level is saved as unlocked, and the next Update sees it, showing the
	/// name and the play label.
	/// </summary>
	void CodeEntered(string code){
		int level = LevelSelectCamerasController.GetViewingLevel();
		string key = Constants.LEVELKEYS[level];
		if(code == key){
			LevelManager.SetLevelUnlocked(level);
			UIDialogController.Open(
				new TextDialog("Level is ontgrendeld!")
			);
			voiceLineKeypadCorrect.PlayVoiceLine();
		}
		else{
			UIDialogController.Open(
				new TextDialog(2, "Helaas, je hebt de verkeerde code ingevoerd!")
			);
			voiceLineKeypadIncorrect.PlayVoiceLine();
		}
	}

	/// <summary>
	/// Polls every frame but only rebuilds the display when the level in view or its shown name changes.
	/// </summary>
	void Update(){
		int level = LevelSelectCamerasController.GetViewingLevel();
		bool unlocked = LevelManager.IsLevelUnlocked(level);

		// Locked levels show an empty name, so unlocking the viewed level changes newText and
		// forces a rebuild even though the index did not change.
		string newText = unlocked ? Constants.LEVELNAMES[level] : string.Empty;
		if(textLevelname.text != newText || level != shownLevel){
			shownLevel = level;
			// Stopping running tweens on the four animated objects keeps a half-finished animation
			// from the previous level from fighting the new ones.
			LeanTween.cancel(textLevelname.gameObject);
			LeanTween.cancel(imageLock.gameObject);
			LeanTween.cancel(textRecordDistance.gameObject);
			LeanTween.cancel(imageDistance.gameObject);

			buttonLObject.SetActive(level > 0);
			// The arrows hide at the ends of the index range 0 to 9.
			buttonRObject.SetActive(level < 9);

			int levelDistance = SaveDataController.levelHighscores[level];
			textLevelname.text = newText;
			textLevelname.transform.localEulerAngles = Vector3.zero;
			// Appending string.Empty turns the int distance into its text.
			textRecordDistance.text = levelDistance + string.Empty;
			textRecordDistance.transform.localEulerAngles = Vector3.zero;
			textConfirm.text = unlocked ? "Spelen" : "Ontgrendelen";

			LeanTween.scale(textLevelname.gameObject, Vector3.one, 1).setFrom(Vector3.one * 0.25f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
			// Starts rotated by a random whole 1 to 29 degrees, since the int overload of
			// Random.Range excludes its maximum, and eases back upright.
			LeanTween.rotateZ(textLevelname.gameObject, 0, 1).setFrom(Random.Range(1, 30)).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);

			LeanTween.scale(imageLock.gameObject, Vector3.one, 1).setFrom(Vector3.one * 1.2f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
			LeanTween.alpha(imageLock.rectTransform, unlocked ? 0 : 1, 0.25f).setEase(LeanTweenType.easeOutSine).setIgnoreTimeScale(true);


			LeanTween.scale(textRecordDistance.gameObject, Vector3.one, 1).setFrom(Vector3.one * 0.25f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
			LeanTween.rotateZ(textRecordDistance.gameObject, 0, 1).setFrom(Random.Range(1, 30)).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
			// The record text and distance icon are visible only when the level is unlocked and
			// has a saved distance above 0; an unlocked level with 0 fades both to alpha 0.
			LeanTween.alpha(textRecordDistance.rectTransform, unlocked && levelDistance > 0 ? 1 : 0, 0.25f).setEase(LeanTweenType.easeOutSine).setIgnoreTimeScale(true);

			LeanTween.scale(imageDistance.gameObject, Vector3.one, 1).setFrom(Vector3.one * 1.2f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
			LeanTween.alpha(imageDistance.rectTransform, unlocked && levelDistance > 0 ? 1 : 0, 0.25f).setEase(LeanTweenType.easeOutSine).setIgnoreTimeScale(true);
		}
	}
}
