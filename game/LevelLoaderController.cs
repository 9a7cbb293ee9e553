/*
 * Loads the current level's scene additively and reports when it has loaded. loadedLevel is
 * cleared before the load and set by LevelLoaded, which is then followed by onLoadedLevel.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelLoaderController : MonoBehaviour
{
	/// <summary>
	/// The event starts with an empty handler, so invoking it needs no null check.
	/// </summary>
	public static event Action onLoadedLevel = () => {};
	public static bool loadedLevel;
	public string levelScenePrefix;

	void Awake()
	{
		LoadLevel();
	}

	void LoadLevel()
	{
		loadedLevel = false;
		// The scene name is the prefix followed by the index number. For example, index 3 adds "3"
		// to the prefix.
		string sceneName = levelScenePrefix + LevelManager.currentLevelIndex;
		SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
	}

	public static void LevelLoaded()
	{
		loadedLevel = true;
		onLoadedLevel();
	}
}
