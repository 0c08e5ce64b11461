// Stands in for Unity's UnityEngine.Screen, ScreenOrientation and SleepTimeout: a 1365 x 800 screen
// (GUIHelper's logical size, so the player's tap coordinates are those the game draws with).
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		AutoRotation,
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public const int DefaultWidth = 1365;
		public const int DefaultHeight = 800;

		public static int width { get; private set; } = DefaultWidth;
		public static int height { get; private set; } = DefaultHeight;

		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static int sleepTimeout { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			Screen.width = width;
			Screen.height = height;
		}

		internal static void Reset()
		{
			width = DefaultWidth;
			height = DefaultHeight;
		}
	}
}
