// A game opened as on the device: Boot first (it keeps GlobalRPC alive), then the mode and language the
// game's menu would set, then the Game scene.
public static class Games
{
	public static void Open(CardGlobal.GameMode mode, CardLangage? langage = null)
	{
		Player.Open("Boot");
		if (langage != null) {
			CardGlobal.langage = langage.Value;
		}
		CardGlobal.gameMode = mode;
		Player.Run("load Game");
	}

	// taps the talk away
	public static void TapThroughTalk()
	{
		for (int i = 0; i < 30 && TalkSystem.GetPhraseCount() > 0; i++) {
			Player.Run("tap 680 450");
		}
	}
}
