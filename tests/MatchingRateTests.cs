/*
 * Drives the matching-rate penalty panel inside a tutorial game, once the opening talk is tapped
 * away. It forces the penalty through GameScreen and reads the recorded screen text. The panel's
 * number starts at the old rate and reaches the new one.
 */
using UnityEngine;
using Xunit;

// MatchingRateEffector, through the disconnect penalty of BaseScreen in a game.
public class MatchingRateTests
{
	[Fact]
	public void PenaltyPanelCountsToTheNewRateUntilTheTalkEnds()
	{
		Games.Open(CardGlobal.GameMode.チュートリアル, CardLangage.Japanese);
		Player.Run("wait 3");
		Games.TapThroughTalk();

		CardGlobal.matchingRate = 1000;
		CardGlobal.matchingRatePenaltyFlag = true;
		GameObject.Find("GameScreen").GetComponent<GameScreen>().ExecMatchingRatePenaltyEffect();
		Player.Frames(1);
		// The new rate is 1000 with a change of -10, so the panel starts from 1000 + 10.
		Assert.Contains("label \"1010\"", Player.Screen());	// from the old rate

		Player.Run("wait 2");
		string s = Player.Screen();
		Assert.Contains("label \"マッチングレート\"", s);
		Assert.Contains("label \"1000\"", s);
		Assert.Contains("label \"-10\"", s);

		for (int i = 0; i < 10 && TalkSystem.GetPhraseCount() > 0; i++) {
			Player.Run("tap 680 450");
		}
		Assert.False(MatchingRateEffector.GetInstance().isFocus);
		Assert.DoesNotContain("マッチングレート", Player.Screen());
	}
}
