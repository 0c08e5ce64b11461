// Stands in for Unity's UnityEngine.Application and SystemLanguage. LoadLevel opens a scene of the player's
// scene table at the end of the frame; one not in the table is logged and the current scene stays, as in Unity.
// Settings: PUMPKIN_DATA is persistentDataPath (default player-data/); LANG ja... gives Japanese, else English.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Japanese,
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }

		public static string loadedLevelName
		{
			get { return Engine.loadedLevelName; }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = System.Environment.GetEnvironmentVariable("PUMPKIN_DATA");
				return System.IO.Path.GetFullPath(string.IsNullOrEmpty(path) ? "player-data/" : path).TrimEnd('/');
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = System.Environment.GetEnvironmentVariable("LANG");
				return lang != null && lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.RequestLevel(name, true);
		}

		// ends the player
		public static void Quit()
		{
			Engine.Log("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			Engine.Log("OpenURL: " + url);
		}

		public static void CaptureScreenshot(string filename)
		{
			Engine.Log("CaptureScreenshot: " + filename);
		}
	}
}
