/*
 * Runs the main menu. On the first Start since launch, it hides and disables the menu, fades it in
 * after 5 seconds, flies the camera in from a fixed point and plays the start track. Intro then
 * crossfades to the loop track and re-enables the buttons. Later visits play the loop track and a
 * greeting at once. _interactable gates the navigation handlers, and the info box opens and closes
 * with scale and fade tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SolreVio.SoundControl;
using EvmeLin.Target;

public class UIMainController : MonoBehaviour
{
	[Target] public CanvasGroup containerMain;
	[Target(true)] public GameObject cameraMain;

	[Target] public CanvasGroup boxInfo;

	public string websiteURL;

	private Button[] buttons;
	private bool _interactable;
	/// <summary>
	/// Static, so it outlives scene reloads in the running process and only the first visit takes
	/// the intro path.
	/// </summary>
	static bool firstTimeSeen;

	public VoiceLine voiceLineHelloKB;
	public VoiceLine voiceLineHello;

	public MusicTrack startTrack;
	public MusicTrack loopTrack;
	public MusicCrossFadeTime crossFadeTime;

	void Start(){
		buttons = gameObject.GetComponentsInChildren<Button>();
		boxInfo.gameObject.SetActive(false);
		boxInfo.alpha = 0;

		if(!firstTimeSeen){
			_interactable = false;
			firstTimeSeen = true;
			containerMain.alpha = 0;
			for(int i = 0; i < buttons.Length; i++){ buttons[i].interactable = false;}
			LeanTween.alphaCanvas(containerMain, 1, 1).setDelay(5);
			// Moves the camera from the fixed point to wherever it already sits in the scene, over
			// 6 seconds.
			LeanTween.move(cameraMain, cameraMain.transform.position, 6).setEase(LeanTweenType.easeOutSine).setFrom(new Vector3(10.2f, 65.8f, 204.9f));
			startTrack.Play();

			StartCoroutine(Intro());
		}
		else{
			loopTrack.Play();
			_interactable = true;

			StartCoroutine(Hello());
		}
	}

	public IEnumerator Intro(){
		// The loop track starts at 2.6 s and the buttons unlock at 5.0 s, matching the menu fade's
		// 5-second delay; the greeting follows at 6 s.
		yield return new WaitForSeconds(2.6f);
		loopTrack.Play(crossFadeTime);
		yield return new WaitForSeconds(2.4f);
		_interactable = true;
		for(int i = 0; i < buttons.Length; i++){ buttons[i].interactable = true;}
		yield return new WaitForSeconds(1);
		voiceLineHelloKB.PlayVoiceLine();
	}

	public IEnumerator Hello(){
		yield return new WaitForSeconds(1);
		voiceLineHello.PlayVoiceLine();
	}

	public void OnClickPlay(){
		// The flag blocks clicks during the intro, before Intro sets it to true.
		if(!_interactable){return;}
		UILoadingController.LoadScene("LevelSelect", Constants.GetLevelName(Constants.LevelNameIndex.levelSelect));
	}

	public void OnClickScores(){
		if(!_interactable){return;}
		SocialController.INSTANCE.OpenHighscores();
	}

	public void OnClickShop(){
		if(!_interactable){return;}
		UILoadingController.LoadScene("Customizer", Constants.GetLevelName(Constants.LevelNameIndex.customizer), true);
	}

	public void OnClickInfo(){
		if(!_interactable){return;}
		boxInfo.gameObject.SetActive(true);
		LeanTween.scale(boxInfo.gameObject, Vector3.one, 0.5f).setFrom(Vector3.one * 1.15f);
		LeanTween.alphaCanvas(boxInfo, 1, 0.5f).setIgnoreTimeScale(true);
	}

	public void OnClickInfoContinue(){
		// The box is deactivated only when the fade completes, so it stays visible while fading
		// out.
		LeanTween.alphaCanvas(boxInfo, 0, 0.5f).setOnComplete(InfoContinueComplete);
		LeanTween.scale(boxInfo.gameObject, Vector3.one * 1.15f, 0.5f);
	}

	void InfoContinueComplete(){
		boxInfo.gameObject.SetActive(false);
	}

	public void OpenWebsite(){
		Application.OpenURL(websiteURL);
	}
}
