/*
 * Checks the music system. Tracks at one depth crossfade while separate depths play together,
 * layers switch, fill and stop, and fade times are instant, custom or default. Test tracks are
 * built through SceneKit with private fields set by name. Vols reads each layer's source volume
 * and shows a dash where no player holds that layer.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SolreVio.SoundControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static SceneKit;

public class MusicTests
{
	/// <summary>
	/// Searches the player for the track's depth for the one playing that track and layer, giving
	/// null when none does.
	/// </summary>
	static MusicPlayer P(MusicTrack t, int layer = 0) => MusicManager.GetPlayerWithDepth(t.depth).players.FirstOrDefault(p => p.track == t && p.musicLayer == layer);

	// Volume of each layer's source, to one decimal; "-" where no player holds it.
	static string Vols(MusicTrack t) => string.Join(" ", Enumerable.Range(0, t.singleLayer ? 1 : t.musicLayers.Count).Select(i => P(t, i)?.audioSource.volume.ToString("0.#", CultureInfo.InvariantCulture) ?? "-"));

	/// <summary>
	/// Turns a plain track into a layered one, with one 30 s clip per flag and those flags as its
	/// default active layers.
	/// </summary>
	static MusicTrack Layered(string name, int depth, params bool[] defaults)
	{
		MusicTrack t = Track(name, depth);
		Set(t, "_singleLayer", false);
		Set(t, "_musicLayers", defaults.Select((d, i) => Clip(name + i, 30)).ToList());
		return Set(t, "_defaultActiveLayers", defaults.ToList());
	}

	static MusicCrossFadeTime Fade(MusicCrossFadeTimeType type, float seconds = 0) => Set(new MusicCrossFadeTime { type = type }, "_value", seconds);

	[Fact]
	public void MainMenuIntroCrossfadesStartIntoLoopWhichLevelSelectKeepsPlaying()
	{
		GameRun.Start();
		UIMainController main = Object.FindObjectOfType<UIMainController>();
		MusicTrack start = main.startTrack, loop = main.loopTrack;
		GameRun.Do("wait 1.5");
		Assert.Equal("1", Vols(start));
		Assert.Equal("-", Vols(loop));

		// Midway through the crossfade, 3 s after Start, the two volumes sum to 1: the start track
		// fades out as the loop fades in.
		GameRun.Do("wait 1.5");
		float s = P(start).audioSource.volume;
		Assert.InRange(s, 0.3f, 0.7f);
		Assert.Equal(1f, s + P(loop).audioSource.volume, 3);
		GameRun.Do("wait 1.5");
		Assert.Equal("-", Vols(start));
		Assert.Equal("1", Vols(loop));

		// LevelSelect's MusicPlay asks for the playing loop: it goes on, not restarted.
		MusicPlayer player = P(loop);
		float time = player.audioSource.time;
		Assert.Contains("scenes: LevelSelect", GameRun.Do("tap Play", "wait 2"));
		Assert.Same(player, P(loop));
		Assert.Equal("1", Vols(loop));
		Assert.True(player.audioSource.time > time + 1.9f);
	}

	[Fact]
	public void TracksCrossfadeAtOneDepthLayersGoOnOffAndFillAndStopByTrackOrDepth()
	{
		GameRun.Start(toMainMenu: false);
		MusicTrack a = Track("A", 1), b = Track("B", 1), l = Layered("L", 2, true, false, false);
		a.Play();
		l.Play();
		GameRun.Do("wait 2.1");
		Assert.Equal("1", Vols(a));
		Assert.Equal("1 0 0", Vols(l));

		// B replaces A at depth 1 over the 2 s default and is half done after 1 s. By then the
		// layer changes on L at depth 2 are already complete.
		b.Play();
		l.ActivateMusicLayer(2);
		l.DeactivateMusicLayer(0);
		GameRun.Do("wait 1");
		Assert.Equal("0.5", Vols(a));
		Assert.Equal("0.5", Vols(b));
		Assert.Equal("0 0 1", Vols(l));
		Assert.True(l.GetMusicLayerActive(2));
		Assert.False(l.GetMusicLayerActive(0));

		// Fill 1 turns on layers 0 and 1 and switches off the rest.
		l.SetMusicLayerFill(1);
		GameRun.Do("wait 1.1");
		Assert.Equal("-", Vols(a));
		Assert.Equal("1", Vols(b));
		Assert.Equal("1 1 0", Vols(l));

		// An instant stop removes L's players at once. StopMusic then fades depth 1 over 2 s until
		// it holds no players.
		l.Stop(Fade(MusicCrossFadeTimeType.instant));
		Assert.Equal("- - -", Vols(l));
		MusicManager.StopMusic(1);
		GameRun.Do("wait 1");
		Assert.Equal("0.5", Vols(b));
		GameRun.Do("wait 1.1");
		Assert.Equal("-", Vols(b));
		Assert.Empty(MusicManager.GetPlayerWithDepth(1).players);
	}

	[Fact]
	public void InstantCustomAndDefaultFadeTimes()
	{
		GameRun.Start(toMainMenu: false);
		MusicTrack a = Layered("A", 1, true, true), b = Track("B", 1), c = Track("C", 1);
		a.Play(Fade(MusicCrossFadeTimeType.instant));
		Assert.Equal("1 1", Vols(a));

		// With a custom 0.5 s fade, both sides are at 0.5 after 0.25 s, and A is gone by 0.55 s.
		b.Play(Fade(MusicCrossFadeTimeType.customValue, 0.5f));
		GameRun.Do("wait 0.25");
		Assert.Equal("0.5 0.5", Vols(a));
		Assert.Equal("0.5", Vols(b));
		GameRun.Do("wait 0.3");
		Assert.Equal("- -", Vols(a));

		// The default type takes MusicConfig's 2 s.
		c.Play(Fade(MusicCrossFadeTimeType.defaultValue, 0.5f));
		GameRun.Do("wait 1");
		Assert.Equal("0.5", Vols(b));
		Assert.Equal("0.5", Vols(c));

		// An instant crossfade silences both fading tracks at once.
		a.Play(Fade(MusicCrossFadeTimeType.instant));
		Assert.Equal("1 1", Vols(a));
		Assert.Equal("-", Vols(b));
		Assert.Equal("-", Vols(c));
	}

	[Fact]
	public void LayerCallsStartATrackAReplaySetsLayersAStoppedDepthIsReusedAndMusicPlayAndStopActOnAwake()
	{
		GameRun.Start(toMainMenu: false);
		MusicTrack l = Layered("L", 1, true, false, false), m = Layered("M", 2, false, false, false), a = Track("A", 3);
		// A layer call on a track that is not yet playing starts it with its defaults plus that
		// layer, here 1 0 1.
		l.SetMusicLayer(2, true, Fade(MusicCrossFadeTimeType.instant));
		Assert.Equal("1 0 1", Vols(l));
		// Play on a playing track with a layer list re-sets its layers over about a second.
		l.Play(new List<bool> { false, true, true });
		GameRun.Do("wait 1.1");
		Assert.Equal("0 1 1", Vols(l));
		MusicTrackPlayer depth1 = MusicManager.GetPlayerWithTrack(l);

		// Builds a scene whose MusicPlay and MusicStop act on awake: A starts at depth 3 and depth
		// 1 stops at once.
		SceneManager.RegisterScene("MusicAwake", () =>
		{
			Obj<MusicPlay>("Play").track = a;
			MusicStop stop = Obj<MusicStop>("Stop");
			stop.depth = 1;
			stop.crossFadeTime.type = MusicCrossFadeTimeType.instant;
		});
		SceneManager.LoadScene("MusicAwake");
		GameRun.Do("wait 0.1");
		Assert.Equal("- - -", Vols(l));
		Assert.True(P(a).trackActive);

		m.SetMusicLayerFill(1, Fade(MusicCrossFadeTimeType.instant));
		Assert.Equal("1 1 0", Vols(m));
		// The track player freed when depth 1 stopped is handed to M at depth 2.
		Assert.Same(depth1, MusicManager.GetPlayerWithTrack(m));
		Assert.Equal(4, Object.FindObjectsOfType<MusicPlayer>().Length);
	}
}
