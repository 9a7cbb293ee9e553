using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the README does (Launcher scene, host's setups) and types commands into it.
/// </summary>
public static class GameRun
{
	static GameRun()
	{
		Scenes.RegisterAll();
	}

	/// <summary>
	/// A new start: fresh save data unless keepSave (a restart), Launcher loaded, and run until the main
	/// menu is in (the launcher waits 3 s and the loading screen fades).
	/// </summary>
	public static void Start(bool keepSave = false, bool toMainMenu = true)
	{
		EngineLoop.Reset();
		Application.targetFrameRate = 30;
		UnityEngine.Random.InitState(1);
		if (!keepSave)
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString()));
		// A new process starts with the intro not yet seen.
		typeof(UIMainController).GetField("firstTimeSeen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		LevelManager.currentLevelIndex = 0;

		UnityEngine.SceneManagement.SceneManager.LoadScene("Launcher");
		if (toMainMenu)
			Do("wait 4.5");
	}

	/// <summary>
	/// Whether an AudioSource is playing the clip of that name now.
	/// </summary>
	public static bool Playing(string clip)
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying && a.clip != null && a.clip.name == clip);
	}

	/// <summary>
	/// Runs typed commands, one a line, as the host reads them; returns what the last one printed.
	/// </summary>
	public static string Do(params string[] commands)
	{
		string shown = null;
		foreach (string command in commands)
			shown = Program.Execute(command);
		return shown;
	}
}
