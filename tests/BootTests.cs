/*
 * Tests the Boot job against a local file server. xUnit makes a new instance for each test, so
 * each test gets its own temporary folder and its own server on a port the system picks. The
 * constructor points PUMPKIN_DATA at a data folder inside that temporary folder, PUMPKIN_SERVER at
 * the server's Url and LANG at Japanese, and writes default answers; Dispose stops the server and
 * puts back the culture, the variables and the folder. Tests then open Boot through the player and
 * read its screen, its log and CardGlobal.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// The Boot job through the player, with the web server stand-in serving files each test writes.
public class BootTests : IDisposable
{
	private readonly string dir = Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid().ToString("N"));
	private readonly string[] envNames = { "PUMPKIN_DATA", "PUMPKIN_SERVER", "LANG" };
	/// <summary>
	/// Values from before the test, in envNames order and null for unset ones; Dispose writes them
	/// back, and null removes a variable again.
	/// </summary>
	private readonly string[] envSaved;
	private readonly CultureInfo cultureSaved = CultureInfo.CurrentCulture;
	private readonly StubServer server;

	public BootTests()
	{
		envSaved = envNames.Select(Environment.GetEnvironmentVariable).ToArray();
		// StubServer maps a URL path onto this folder, so a file here answers a request for
		// /PumpkinAndroid/ followed by its name.
		Directory.CreateDirectory(Path.Combine(dir, "PumpkinAndroid"));
		server = StubServer.Start(dir, 0);
		Environment.SetEnvironmentVariable("PUMPKIN_DATA", Path.Combine(dir, "data"));
		Environment.SetEnvironmentVariable("PUMPKIN_SERVER", server.Url);
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		CardGlobal.langageSave = "";	// as at the app's start: no language chosen before the save is read
		// Defaults for every test (ad rates 70/30, an empty news list); a test overwrites them
		// with Serve before opening Boot. checkUpdate.txt gets no default, so a test that wants
		// that check answered must serve it.
		Serve("adStatus.txt", "{\"response_code\":\"200\",\"admobBannerRate\":\"70\",\"appcBannerRate\":\"30\"}");
		Serve("checkNews.txt", "{\"response_code\":\"200\",\"news\":[]}");
	}

	public void Dispose()
	{
		server.Stop();
		CultureInfo.CurrentCulture = cultureSaved;
		for (int i = 0; i < envNames.Length; i++) {
			Environment.SetEnvironmentVariable(envNames[i], envSaved[i]);
		}
		Directory.Delete(dir, true);
	}

	private void Serve(string file, string json)
	{
		File.WriteAllText(Path.Combine(dir, "PumpkinAndroid", file), json);
	}

	private void ServeUpdate(string code, string version)
	{
		Serve("checkUpdate.txt", "{\"response_code\":\"" + code + "\",\"app_version\":\"" + version + "\",\"message\":\"新しい版があります\","
			+ "\"message_font_size\":\"32\",\"yes\":\"はい\",\"no\":\"いいえ\",\"url\":\"http://store.example/pumpkin\"}");
	}

	// Boot asked for the Logo scene (not in this build)
	private static bool WentOn()
	{
		return Player.Log.Any(l => l.StartsWith("Level 'Logo'"));
	}

	[Fact]
	public void NewerVersionOpensTheUpdateWindowAndYesOpensTheStore()
	{
		ServeUpdate("200", "9.0");
		// The rates are set to 50 first, so the asserts show that the 70 and 30 of adStatus.txt
		// were read and applied.
		CardGlobal.admobBannerRate = CardGlobal.appcBannerRate = 50;
		Player.Open("Boot");
		// Version 9.0 is newer than the app, so the update window stays open and Boot waits.
		Assert.Contains("label \"新しい版があります\"", Player.Screen());
		Assert.False(WentOn());
		Assert.Equal(70, CardGlobal.admobBannerRate);
		Assert.Equal(30, CardGlobal.appcBannerRate);

		// Taps are in the 1365 x 800 logical screen the game draws in.
		Player.Run("tap 570 565");	// はい
		Assert.Contains("OpenURL: http://store.example/pumpkin", Player.Log);
		Assert.True(WentOn());
	}

	[Fact]
	public void UnreadNewsIsToldOnceAndMarkedRead()
	{
		// Serving the app's own version keeps the update window away, so the news is the first
		// thing shown.
		ServeUpdate("200", CardConsts.GetAppVersion());
		Serve("checkNews.txt", "{\"response_code\":\"200\",\"news\":[{\"id\":\"news_t\",\"open_time\":\"2016-01-01 00:00:00\",\"close_time\":\"2099-12-31 23:59:59\",\"messages\":["
			+ "{\"CharaID\":\"UnityChan\",\"FaceID\":\"Egao\",\"FacePlace\":\"OverCenter\",\"text\":\"一つ目\",\"fontSize\":\"28\",\"textSpeed\":\"100\"},"
			+ "{\"CharaID\":\"UnityChan\",\"FaceID\":\"Normal\",\"FacePlace\":\"OverCenter\",\"text\":\"二つ目\",\"fontSize\":\"28\",\"textSpeed\":\"100\"}]}]}");
		Player.Open("Boot");
		Player.Run("wait 1");
		Assert.Contains("label \"一つ目\"", Player.Screen());
		// Each tap moves on one message; after the second the news ends and Boot goes on.
		Player.Run("tap 680 450");
		Assert.Contains("label \"二つ目\"", Player.Screen());
		Assert.False(WentOn());
		Player.Run("tap 680 450");
		Assert.True(WentOn());

		// bootCount of 2 shows that the saved data outlived the first run, and with it the mark
		// that news_t has been read.
		Player.Open("Boot");	// the next start
		Player.Run("wait 1");
		Assert.Equal(2, CardGlobal.bootCount);
		Assert.DoesNotContain("一つ目", Player.Screen());
		Assert.True(WentOn());
	}

	[Fact]
	public void ResponseCodeErrorShowsAWindowAndClosingGoesOn()
	{
		// The HTTP status is still 200; only the response_code in the JSON is 500.
		ServeUpdate("500", CardConsts.GetAppVersion());
		Player.Open("Boot");
		Assert.Contains("label \"RESPONSE CODE ERROR\"", Player.Screen());

		Player.Run("tap 682 575");	// close
		Player.Run("wait 1");
		Assert.True(WentOn());
	}

	[Fact]
	public void UnreadableResponsesAreSkippedAndBootGoesOn()
	{
		Serve("adStatus.txt", "not json");
		Serve("checkUpdate.txt", "not json");
		// A news entry with nothing but an id must be skipped without errors, like the unreadable
		// files.
		Serve("checkNews.txt", "{\"response_code\":\"200\",\"news\":[{\"id\":\"news_t\"}]}");
		Player.Open("Boot");
		Player.Run("wait 1");
		Assert.True(WentOn());
		Assert.DoesNotContain(Player.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void VersionsAreComparedWhateverTheDecimalSeparator()
	{
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// Under de-DE the dot is a group separator, so a parse that follows the culture reads
		// "0.95" as 95, newer than the app, and would open the window.
		ServeUpdate("200", "0.95");	// older than the app
		Player.Open("Boot");
		Assert.DoesNotContain("新しい版があります", Player.Screen());
		Assert.True(WentOn());
	}

	[Fact]
	public void PauseSchedulesTheHeartNotificationWhateverTheCultureTheRecoveryTimeWasSavedIn()
	{
		ServeUpdate("200", CardConsts.GetAppVersion());
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Player.Open("Boot");
		CardGlobal.heartNum = 3;
		// Spending a heart under en-US saves a recovery time in that culture's format; the next
		// start reads it back under de-DE.
		CardGlobal.UseHeart(1);

		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Player.Open("Boot");	// the next start, on a device set to German
		Player.Pause(true);
		Assert.Contains(Player.Log, l => l.StartsWith("LocalNotification: schedule at"));
	}

	[Fact]
	public void ServerDownGoesOnWithoutAWindow()
	{
		// With the listener stopped, each request ends in a connection error; the three seconds
		// cover the retries.
		server.Stop();
		Player.Open("Boot");
		Player.Run("wait 3");
		Assert.True(WentOn());
		Assert.Equal(0, WindowManager.GetWindowNum());
	}

	[Fact]
	public void EnglishSkipsTheChecks()
	{
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		// Even with a newer version served, no window opens.
		ServeUpdate("200", "9.0");
		Player.Open("Boot");
		Assert.True(WentOn());
		Assert.Equal(0, WindowManager.GetWindowNum());
	}

	[Fact]
	public void WWWRequestGetsTheFileOrAnErrorAfterItsRetries()
	{
		Serve("checkUpdate.txt", "served text");
		Player.Reset();
		WWWRequest request = WWWRequest.CreateAndRequest(URLs.GetURL(URLs.CheckUpdate));
		// 30 frames are half a second; the stub server's text comes back as it is, without being
		// parsed as JSON.
		Player.Frames(30);
		Assert.Equal(WWWRequest.STATE.RESPONSE, request.state);
		Assert.Equal("served text", request.GetText());

		server.Stop();
		request = WWWRequest.CreateAndRequest(URLs.GetURL(URLs.CheckUpdate));
		Player.Frames(40);	// each try fails at its first look (0.2 s); the retries follow
		Assert.Equal(WWWRequest.STATE.REQUEST, request.state);
		// After 80 frames in all, the retries are used up.
		Player.Frames(40);
		Assert.Equal(WWWRequest.STATE.ERROR, request.state);
	}
}
