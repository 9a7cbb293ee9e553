/*
 * Runs levels through GameRun and checks the first-run tutorial, the puppet's voice queue and jaw
 * motion, animation events and the leaderboard buttons. The tutorial flag is stored in
 * SaveDataController, so a test that needs no tutorial sets and saves it before entering a level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class VoiceTutorialTests
{
	/// <summary>
	/// Name of the clip on the first voice controller's AudioSource, or null when no clip is
	/// assigned.
	/// </summary>
	static string Voice0 => MainVoiceController.instance.controllers[0].GetComponent<AudioSource>().clip?.name;


	/// <summary>
	/// Uses the tutorial step that waits for the given input; Find returns null if no step has it,
	/// and the call then throws.
	/// </summary>
	static bool Arrow(InputType input) => TutorialController.instance.steps.Find(s => s.requiredInput == input).targetArrow.gameObject.activeSelf;

	[Fact]
	public void TheFirstRunWalksThroughTheTutorialWithSpawningPausedAndBarsHidden()
	{
		GameRun.Start();
		GameRun.Do("wait 5", "tap Play", "wait 2", "tap Play", "wait 2");
		UIGamePlayController hud = Object.FindObjectOfType<UIGamePlayController>();
		Assert.True(TutorialController.instance.isRunning);
		// The score bar sits at x -1080 while the tutorial runs and returns to 0 after it ends.
		Assert.Equal(-1080, hud.imageScoreBg.anchoredPosition.x);
		Assert.True(Arrow(InputType.swipeLeft));
		Assert.Equal("TutorialswipeLeft", Voice0);

		// A wrong swipe leaves the step waiting; nothing spawns meanwhile.
		GameRun.Do("wait 5", "swipe right");
		Assert.True(Arrow(InputType.swipeLeft));
		Assert.Empty(Object.FindObjectsOfType<WorldObjectController>());

		GameRun.Do("swipe left");
		Assert.False(Arrow(InputType.swipeLeft));
		GameRun.Do("wait 1.1");
		Assert.True(Arrow(InputType.swipeUp));
		Assert.Equal("TutorialswipeUp", Voice0);
		GameRun.Do("swipe up", "wait 1.1", "swipe down", "wait 1.1");
		Assert.False(TutorialController.instance.isRunning);
		// Reloads from storage, so the flag checked next is the saved value and not only the one
		// in memory.
		SaveDataController.Load();
		Assert.True(SaveDataController.tutorialDone);
		GameRun.Do("wait 3");
		Assert.Equal(0, hud.imageScoreBg.anchoredPosition.x);
		Assert.NotEmpty(Object.FindObjectsOfType<GenericOuchWorldObjectController>());

		// Only the first run has it.
		GameRun.Start(keepSave: true);
		GameRun.Do("wait 5", "tap Play", "wait 2", "tap Play", "wait 2");
		Assert.False(TutorialController.instance.isRunning);
		Assert.False(Arrow(InputType.swipeLeft));
		Assert.Equal(0, Object.FindObjectOfType<UIGamePlayController>().imageScoreBg.anchoredPosition.x);
	}

	[Fact]
	public void VoiceLinesQueueUnlessForcedWhileThePuppetTalksAndAnimationEventsSoundAndSplash()
	{
		GameRun.Start();
		SaveDataController.tutorialDone = true;
		SaveDataController.Save();
		GameRun.Do("wait 5", "tap Play", "wait 2", "tap Play", "wait 2");
		Transform jaw = Object.FindObjectOfType<KrokobillPuppetController>().jointJaw;
		// Jaw angle at rest, used after the voice lines end to check that the jaw closes again.
		float closed = jaw.localEulerAngles.z;

		SceneKit.Voice("A").PlayVoiceLine();
		SceneKit.Voice("B").PlayVoiceLine();
		HashSet<float> angles = new HashSet<float>();
		// Thirty samples 0.05 s apart span 1.5 s; more than five distinct angles means the jaw
		// moves while a line plays.
		for (int i = 0; i < 30; i++)
		{
			GameRun.Do("wait 0.05");
			angles.Add(jaw.localEulerAngles.z);
		}
		// A is still playing after 1.5 s, so B waited in the queue rather than cutting in.
		Assert.Equal("A", Voice0);
		Assert.True(angles.Count > 5);
		GameRun.Do("wait 1");
		Assert.Equal("B", Voice0);

		SceneKit.Voice("C").PlayVoiceLine();
		// Passing true forces D to play at once over C, as the check 0.1 s later shows.
		SceneKit.Voice("D").PlayVoiceLine(true);
		GameRun.Do("wait 0.1");
		Assert.Equal("D", Voice0);
		GameRun.Do("wait 3");
		Assert.False(MainVoiceController.instance.controllers[0].isPlaying);
		// Compared to one decimal place, since the jaw only needs to settle near its rest angle.
		Assert.Equal(closed, jaw.localEulerAngles.z, 1);

		// Fires the animation events by name and checks that each one started its sound.
		GameRun.Do("anim LeftFootStep", "anim RightFootStep", "anim SwimSploosh");
		Assert.True(GameRun.Playing("LeftFoot") && GameRun.Playing("RightFoot") && GameRun.Playing("SwimSploosh"));
		GameRun.Do("anim FirstDive");
		ParticleWaterController splash = Object.FindObjectOfType<ParticleWaterController>();
		Assert.Equal(Color.blue, splash.GetComponent<ParticleSystem>().main.startColor.color);
		GameRun.Do("wait 1.1");
		// The splash hides itself again after about a second.
		Assert.False(splash.gameObject.activeSelf);
	}

	[Fact]
	public void ScoresOpensTheAllLevelsBoardAndHighscoresTheBoardOfTheLevelInView()
	{
		GameRun.Start();
		GameRun.Do("wait 5", "tap Scores");
		// Records the leaderboard last opened, so the test can tell the all-levels board from a
		// single level's board.
		Assert.Equal("all", Social.lastLeaderboard);
		GameRun.Do("tap Play", "wait 2", "tap Right", "wait 1", "tap Highscores");
		Assert.Equal("level1", Social.lastLeaderboard);
	}
}
