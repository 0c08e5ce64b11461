/*
 * Tests GUIHelper controls on GuiHost: each test reopens that screen with a drawing callback, lets
 * the player run taps or typing, and checks a counter, a variable or the lines Player.Screen
 * lists.
 */
using UnityEngine;
using Xunit;

public class GUIButtonTests
{
	[Fact]
	public void TapInsideAButtonPushesItOnceAndOutsideNot()
	{
		Texture2D tex = new Texture2D(200, 80);
		// The name is what Player.Screen lists for the texture.
		tex.name = "button";
		int pushes = 0;
		GuiHost.Open(null, () => {
			if (GUIHelper.Button(new Rect(100, 100, 200, 80), tex)) {
				pushes++;
			}
		});

		// 400,300 lies outside the button, which spans x 100 to 300 and y 100 to 180.
		Player.Run("tap 400 300");
		Assert.Equal(0, pushes);

		// the image button reports its push when the press effect has ended
		Player.Run("tap 150 130");
		// One tap gives exactly one push, and by then no button effect is left running.
		Assert.Equal(1, pushes);
		Assert.False(BtnEffectManager.IsEffect());
	}

	[Fact]
	public void ScaledImageWithNoDisableFlagIsDrawnWhole()
	{
		Texture2D tex = new Texture2D(100, 100);
		tex.name = "scaled";
		GuiHost.Open(null, () => GUIHelper.DrawTextureScale(new Rect(100, 100, 100, 100), tex, new Vector2(1, 1), new Vector2(150, 150)));

		// The appended newline makes the match end right after "100x100", so a longer size such as
		// "100x1000" would not pass.
		Assert.Contains("texture \"scaled\" 100,100 100x100\n", Player.Screen() + "\n");
	}

	[Fact]
	public void ControlsInAGroupAreDrawnOnTheirHitArea()
	{
		GuiHost.Open(null, () => {
			GUIHelper.BeginGroup(new Rect(100, 100, 500, 300));
			// Inside the group at 100,100 each rect is moved by that corner: 10,10 becomes
			// 110,110, 200,10 becomes 300,110 and 250,10 becomes 350,110, and the sizes stay.
			GUIHelper.Button(new Rect(10, 10, 100, 40), "OK", Color.black, Color.white);
			GUIHelper.VerticalScrollbar(new Rect(200, 10, 20, 200), 0, 100, 0, 400);
			GUIHelper.HorizontalSlider(new Rect(250, 10, 200, 20), 0, 0, 1);
			GUIHelper.EndGroup();
		});

		string screen = Player.Screen();
		Assert.Contains("button \"OK\" 110,110 100x40", screen);
		Assert.Contains("scrollbar \"0\" 300,110 20x200", screen);
		Assert.Contains("slider \"0\" 350,110 200x20", screen);
	}

	[Fact]
	public void DisabledTextFieldTakesNoTyping()
	{
		TextureText tt = new TextureText("", 30, Color.white);
		string text = "";
		// The field is set up disabled: a tap inside and typing must leave text empty, and the
		// screen lists no textfield.
		GuiHost.Open(null, () => text = GUIHelper.TextField(new Rect(100, 100, 300, 60), text, 12, true, null, tt, true));

		Player.Run("tap 200 130");
		Player.Run("type abc");
		Assert.Equal("", text);
		Assert.DoesNotContain("textfield", Player.Screen());
	}
}
