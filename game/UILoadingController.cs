using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Loading screen; lives in the additive scene "Loading". It survives the scene change, covers it
/// with the title (and a tip), then fades out and removes itself.
/// </summary>
public class UILoadingController : MonoBehaviour
{
	public CanvasGroup canvasGroup;
	public Text textTitle;
	public Text textTip;
	public float fadeTime = 0.5f;

	static string targetScene;
	static string targetTitle;
	static bool targetShowTip;

	/// <summary>
	/// Shows a gameplay tip by default; the launcher's first load goes without one.
	/// </summary>
	public static void LoadScene(string sceneName, string title, bool showTip = true)
	{
		targetScene = sceneName;
		targetTitle = title;
		targetShowTip = showTip;
		SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
	}

	public static void UnloadScenePreTransition(string sceneName)
	{
		SceneManager.UnloadSceneAsync(sceneName);
	}

	IEnumerator Start()
	{
		DontDestroyOnLoad(gameObject);

		textTitle.text = targetTitle;
		textTip.gameObject.SetActive(targetShowTip);
		if (targetShowTip)
			textTip.text = Constants.TIPS[Random.Range(0, Constants.TIPS.Length)];

		// Fades in over the old scene, swaps the scenes, then fades out over the new one.
		canvasGroup.alpha = 0f;
		LeanTween.alphaCanvas(canvasGroup, 1f, fadeTime).setIgnoreTimeScale(true);
		yield return new WaitForSecondsRealtime(fadeTime);

		SceneManager.LoadScene(targetScene, LoadSceneMode.Single);
		yield return null;
		yield return null;

		LeanTween.alphaCanvas(canvasGroup, 0f, fadeTime).setIgnoreTimeScale(true);
		yield return new WaitForSecondsRealtime(fadeTime);
		Destroy(gameObject);
	}
}
