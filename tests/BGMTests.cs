/*
 * Tests BGM through the player's frames: each test resets the player, inits BGM at full saved
 * volume, plays a track and reads the clip and volume from the AudioSource on "BGM(Clone)".
 */
using UnityEngine;
using Xunit;

public class BGMTests
{
	[Fact]
	public void PlayWithFadeSwitchesClipWithAVolumeRamp()
	{
		Player.Reset();
		BGM.Init();
		BGM.SetVolume(1f);	// a Boot run before sets the saved volume
		BGM.Play(BGM.ID.Title);
		AudioSource source = GameObject.Find("BGM(Clone)").GetComponent<AudioSource>();
		Assert.Equal("Title", source.clip.name);
		Assert.Equal(0.3f, source.volume, 3);

		BGM.PlayWithFade(BGM.ID.Game, 1f);	// half a second down, then the new clip half a second up
		Player.Frames(15);
		Assert.Equal("Title", source.clip.name);
		Assert.InRange(source.volume, 0.14f, 0.16f);

		// Frame 45 is 0.75 s: the new clip is 0.25 s into its half-second ramp up, so again about
		// 0.15; by frame 75 the fade is over at 0.3.
		Player.Frames(30);
		Assert.Equal("Game", source.clip.name);
		Assert.True(source.isPlaying);
		Assert.InRange(source.volume, 0.14f, 0.16f);

		Player.Frames(30);
		Assert.False(BGM.IsFade());
		Assert.Equal(0.3f, source.volume, 3);
	}

	[Fact]
	public void ATrackPlayedWithTheSwitchOffSoundsAtItsAdjustedVolumeWhenSwitchedOn()
	{
		Player.Reset();
		BGM.Init();
		BGM.SetVolume(1f);
		BGM.SetPlaySwitch(false);
		BGM.Play(BGM.ID.Game);
		AudioSource source = GameObject.Find("BGM(Clone)").GetComponent<AudioSource>();
		// With the switch off, Play sets the clip but does not start it.
		Assert.False(source.isPlaying);

		BGM.SetPlaySwitch(true);
		Assert.True(source.isPlaying);
		Assert.Equal(0.3f, source.volume, 3);
	}
}
