/*
 * Loads save data, caps the frame rate at 30, waits three seconds, then opens the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using SolreVio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LauncherController : MonoBehaviour
{
	IEnumerator Start()
	{
		SaveDataController.Load();
		Application.targetFrameRate = 30;
		// A realtime wait ignores Time.timeScale, so a paused time scale cannot stall startup.
		yield return new WaitForSecondsRealtime(3.0f);
		UILoadingController.LoadScene("Main", Constants.GetLevelName(Constants.LevelNameIndex.main), false);
	}
}
