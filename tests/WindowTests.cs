/*
 * Checks that a managed window grows from its closed rect to its open rect over the given time and
 * shrinks back on Close, staying counted by WindowManager until the closing ends.
 */
using UnityEngine;
using Xunit;

public class WindowTests
{
	private class TestWindow : Window
	{
		public TestWindow(Rect open, Rect close) : base(open, close, null) { }
		public Rect Now { get { return rectNow; } }
	}

	[Fact]
	public void WindowOpensOverItsTimeAndClosesBack()
	{
		GuiHost.Open(null, null);
		Rect open = new Rect(200, 100, 800, 600);
		Rect close = new Rect(600, 400, 0, 0);
		TestWindow window = new TestWindow(open, close);
		WindowManager.AddWindow(window, true, 0.5f);

		// Fifteen frames is taken as half of 0.5 s, so the width sits near 400 of 800.
		Player.Frames(15);	// half the open time
		Assert.False(window.IsOpenFinish());
		Assert.InRange(window.Now.width, 350f, 450f);

		Player.Frames(20);
		Assert.True(window.IsOpenFinish());
		Assert.Equal(open, window.Now);

		window.Close(0.5f);
		Player.Frames(15);
		Assert.Equal(1, WindowManager.GetWindowNum());
		Assert.InRange(window.Now.width, 350f, 450f);

		Player.Frames(20);
		Assert.Equal(close, window.Now);
		Assert.Equal(0, WindowManager.GetWindowNum());
	}
}
