using UnityEngine;
using Xunit;

public class GUIButtonTests
{
	[Fact]
	public void TapInsideAButtonPushesItOnceAndOutsideNot()
	{
		Texture2D tex = new Texture2D(200, 80);
		tex.name = "button";
		int pushes = 0;
		GuiHost.Open(null, () => {
			if (GUIHelper.Button(new Rect(100, 100, 200, 80), tex)) {
				pushes++;
			}
		});

		Player.Run("tap 400 300");
		Assert.Equal(0, pushes);

		// the image button reports its push when the press effect has ended
		Player.Run("tap 150 130");
		Assert.Equal(1, pushes);
		Assert.False(BtnEffectManager.IsEffect());
	}
}
