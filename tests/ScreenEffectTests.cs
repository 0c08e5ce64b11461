using UnityEngine;
using Xunit;

public class ScreenEffectTests
{
	[Fact]
	public void FadeCallsOnFinishOnceAtFullBlackAndButtonsAreDeadMeanwhile()
	{
		int pushes = 0;
		int finishes = 0;
		int postFinishes = 0;
		GuiHost.Open(null, () => {
			if (GUIHelper.Button(new Rect(100, 100, 200, 80), "OK")) {
				pushes++;
			}
		});

		// as ApplicationHelper.LoadLevelWithEffect: at full black it pauses and loads the next scene
		ScreenEffectManager.Start(ScreenEffectManager.TYPE.Start, 1f, () => {
			finishes++;
			ScreenEffectManager.SetIsEffectPause(true);
		});
		Player.Run("tap 150 130");	// 32 frames of a 60-frame fade
		Assert.Equal(0, finishes);
		Assert.Equal(0, pushes);

		// These 30 frames make 62 of the 60-frame fade, so it is black and onFinish has run once.
		Player.Frames(30);
		Assert.Equal(1, finishes);
		// Paused at black, the effect still counts as running, so buttons stay dead.
		Assert.True(ScreenEffectManager.IsEffect());
		Assert.Contains("texture \"white\" 0,0 1365x800", Player.Screen());

		Player.Run("tap 150 130");	// black, waiting for the next scene
		Assert.Equal(0, pushes);
		Assert.Equal(1, finishes);

		// the next scene: BaseScreen inits, then un-pauses when it has loaded; the fade-in follows
		ScreenEffectManager.Init();
		ScreenEffectManager.OnPostEffectFinish = () => postFinishes++;
		ScreenEffectManager.SetIsEffectPause(false);
		// The fade-in takes more than 30 frames and at most 70.
		Player.Frames(30);
		Assert.True(ScreenEffectManager.IsEffect());
		Assert.Equal(0, postFinishes);
		Player.Frames(40);
		Assert.False(ScreenEffectManager.IsEffect());
		Assert.Equal(1, postFinishes);

		Player.Run("tap 150 130");
		Assert.Equal(1, pushes);
		Assert.Equal(1, finishes);
	}
}
