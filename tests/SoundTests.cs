/*
 * Checks that the music toggle mutes the music mixer group, shows the matching sprite and is
 * restored from the save after a restart, while the untouched sound toggle stays on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests
{
	static float Db(string parameter)
	{
		Assert.True(SceneKit.GameMixer.GetFloat(parameter, out float v));
		return v;
	}

	static string Sprite(string toggle) => Object.FindObjectsOfType<Button>().First(b => b.name == toggle).image.sprite.name;

	[Fact]
	public void MusicToggledOffStaysOffAfterRestartAndTurnsBackOn()
	{
		GameRun.Start();
		GameRun.Do("wait 5", "tap MusicToggle");
		// A muted group is set to -80 dB and an unmuted one to 0 dB.
		Assert.Equal(-80f, Db("MusicVolume"));
		Assert.Equal("MusicToggleOff", Sprite("MusicToggle"));

		// A new process starts with a fresh mixer.
		SceneKit.GameMixer.ClearFloat("MusicVolume");
		SceneKit.GameMixer.ClearFloat("SoundVolume");
		GameRun.Start(keepSave: true);
		// The mixer was cleared before the restart, so -80 here comes from the saved setting and
		// not from the earlier state.
		Assert.Equal(-80f, Db("MusicVolume"));
		Assert.Equal("MusicToggleOff", Sprite("MusicToggle"));
		Assert.Equal(0f, Db("SoundVolume"));
		Assert.Equal("SoundToggleOn", Sprite("SoundToggle"));

		GameRun.Do("wait 5", "tap MusicToggle");
		Assert.Equal(0f, Db("MusicVolume"));
		Assert.Equal("MusicToggleOn", Sprite("MusicToggle"));
	}
}
