using System;
using System.Collections;
using System.Collections.Generic;
using SolreVio;
using UnityEngine;

/// <summary>
/// The first run's tutorial (LevelGenerator scene): once the level is loaded, each step plays its
/// lines, waits for its swipe and its delay. Done is kept in the save data.
/// </summary>
public class TutorialController : SingletonBehaviour<TutorialController>
{
	public static event Action onTutorialStart;
	public static event Action onTutorialEnd;

	public List<TutorialStep> steps;

	// Running until the save data says it is done, so it already holds while the scene wakes.
	public bool isRunning { get { return !SaveDataController.tutorialDone; } }

	InputType awaitedInput;

	IEnumerator Start()
	{
		if (!isRunning)
			yield break;

		while (!LevelLoaderController.loadedLevel)
			yield return null;

		if (onTutorialStart != null)
			onTutorialStart();

		foreach (TutorialStep step in steps)
		{
			step.Start();

			awaitedInput = step.requiredInput;
			while (awaitedInput != InputType.none)
				yield return null;

			step.Complete();
			yield return new WaitForSeconds(step.completeDelay);
			step.Finish();
		}

		SaveDataController.tutorialDone = true;
		SaveDataController.Save();

		if (onTutorialEnd != null)
			onTutorialEnd();
	}

	/// <summary>
	/// Called by PlayerController for each swipe.
	/// </summary>
	public void OnPlayerInput(InputType input)
	{
		if (input == awaitedInput)
			awaitedInput = InputType.none;
	}
}
