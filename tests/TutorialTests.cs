/*
 * Plays tutorial and CPU practice games and checks which tip phrases the talk tells and when.
 * Balloon reads the typed-out balloon text from the recorded GUI labels. TapThroughTalk taps
 * through the queued phrases and collects that text, checking that the own hand and field stay
 * locked during the talk and are unlocked after it. EndTurn ends the turn and gathers the talk up
 * to the next own main phase. The collected phrases are compared with the CardStrings texts, with
 * newlines removed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	private static string S(CardStrings.ID id)
	{
		// Newlines are removed because Balloon joins the balloon's label lines without them.
		return CardStrings.GetString(id, CardGlobal.langage).Replace("\n", "");
	}

	// the talk balloon's text, once it is typed out (the balloon spans 182..1182 x 560..760)
	private static string Balloon()
	{
		List<GUIRecorder.Item> labels = GUIRecorder.items.Where(i => i.kind == "label"
			&& i.rect.x > 182 && i.rect.x < 1182 && i.rect.y > 560 && i.rect.y < 760).ToList();
		// Without the ▼ label the phrase is still being typed: null tells the caller to tap on
		// without recording it.
		if (!labels.Any(i => i.text == "▼")) {
			return null;
		}
		List<string> lines = new List<string>();
		foreach (GUIRecorder.Item label in labels) {
			// Skips the ▼ and any label that repeats the one just added, so a line drawn twice in
			// a row counts once.
			if (label.text != "▼" && (lines.Count == 0 || lines[lines.Count - 1] != label.text)) {
				lines.Add(label.text);
			}
		}
		return string.Join("", lines);
	}

	// taps through the talk, reading each phrase; the hand stays locked while a phrase shows
	private static List<string> TapThroughTalk()
	{
		List<string> told = new List<string>();
		// At most 60 taps; any phrase still queued after that fails the count check below. A tap
		// that only completes the typing records nothing, and the next round reads the full text.
		for (int i = 0; i < 60 && TalkSystem.GetPhraseCount() > 0; i++) {
			string text = Balloon();
			if (text != null) {
				told.Add(text);
				Assert.False(CardGlobal.playerDataOwn.hand.isControl);
				Assert.False(CardGlobal.playerDataOwn.field.isControl);
			}
			Player.Run("tap 680 650");
		}
		Assert.Equal(0, TalkSystem.GetPhraseCount());
		Assert.True(CardGlobal.playerDataOwn.hand.isControl);
		Assert.True(CardGlobal.playerDataOwn.field.isControl);
		return told;
	}

	private static void OpenGame(CardGlobal.GameMode mode)
	{
		Games.Open(mode);
		// Gives the game time to start before the first tap.
		Player.Run("wait 2");
	}

	[Fact]
	public void FirstTurnTipsComeInOrderOncePerGame()
	{
		OpenGame(CardGlobal.GameMode.チュートリアル);

		List<string> told = TapThroughTalk();
		Assert.Equal(new[] {
			string.Format(S(CardStrings.ID.あなたが先攻でスタートだよ後攻側はハンディキャップとして手札枚でスタートするから注意して), 6),
			S(CardStrings.ID.このモードではこのゲームでの戦い方をあなたへお伝えするよ),
			S(CardStrings.ID.あなたにはこれからCPUと対戦してもらってそこに私が横からちょこちょことアドバイスしていきます),
			S(CardStrings.ID.それではしばしお付き合い下さいませ),
			S(CardStrings.ID.基本的には先攻になるか後攻になるかはランダムだけど説明のためにこのモードでは常にあなたが先攻スタートだよ),
			S(CardStrings.ID.勝利条件は対戦相手のライフを0にすることただひとつ),
			S(CardStrings.ID.まずは手札から魔力の種を選んで魔力抽出してみましょう),
		}, told);

		// the tutorial hand: Seed, Cat, Seed, Seed, Seed; extract the first seed (card, then 魔力抽出)
		Player.Run("tap 416 700");
		Player.Run("tap 1245 100");
		// One seed gives 1 mana, and the extraction tips follow it.
		Assert.Equal(1, CardGlobal.playerDataOwn.mana);
		told = TapThroughTalk();
		Assert.Equal(new[] {
			S(CardStrings.ID.魔力抽出に成功),
			S(CardStrings.ID.魔力抽出すると魔力を得ることが出来るよカードの下部の中央寄りに描かれている青い丸の中の数値と同じ量の魔力が得られます),
			S(CardStrings.ID.魔力抽出したカードは手札から無くなっちゃうけど捨て山へ移動するよこれを後で再利用するってことだけ覚えておいてね),
			S(CardStrings.ID.魔力があるから手札から黒猫を選んで召喚してみましょう),
		}, told);

		// a second extraction tells nothing again
		Player.Run("tap 549 700");
		Player.Run("tap 1245 100");
		// 2 mana after the second seed and no phrase queued: these tips are told only once per
		// game.
		Assert.Equal(2, CardGlobal.playerDataOwn.mana);
		Assert.Equal(0, TalkSystem.GetPhraseCount());
	}

	// ターン終了, then the talk it brings, the CPU's turn and the next own turn's talk
	private static List<string> EndTurn()
	{
		Player.Run("tap 120 70");
		List<string> told = TapThroughTalk();
		// Waits a second at a time, up to 60 times, through the CPU's turn until the own main
		// phase comes back.
		for (int i = 0; i < 60 && !(GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase); i++) {
			Player.Run("wait 1");
		}
		told.AddRange(TapThroughTalk());
		return told;
	}

	[Fact]
	public void DamageTipsComeAtTheFirstEndOfTurnAfterTheOpponentLostLife()
	{
		OpenGame(CardGlobal.GameMode.チュートリアル);
		TapThroughTalk();
		Assert.Equal(new[] {
			S(CardStrings.ID.もともと持っていた手札は全部捨て山へ捨てられて次に新しい手札として山札の上から枚のカードが配られるよ),
			S(CardStrings.ID.相手のターンでは基本的にこちらからアクションを仕掛けることは出来ないけど相手のアタックがあるから油断できないよ),
		}, EndTurn());
		Assert.Empty(EndTurn());	// the opponent is still at full life

		// Lowering the opponent's life makes the next end of turn tell the damage tips.
		CardGlobal.playerDataOpponent.life = 24;
		Assert.Equal(new[] {
			S(CardStrings.ID.相手ウィッチに戦闘ダメージを与えることに成功したよ),
			S(CardStrings.ID.こうやってダメージをどんどん与えて相手のライフをにすればあなたの勝ち),
			S(CardStrings.ID.もし何もすることが無くなったなと思ったらターン終了してね),
		}, EndTurn());
	}

	[Fact]
	public void CpuPracticeGameTellsNoTips()
	{
		OpenGame(CardGlobal.GameMode.CPUと練習);
		List<string> told = new List<string>();
		// Taps away any talk and waits, up to 120 rounds, until the own main phase.
		for (int i = 0; i < 120 && !(GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase); i++) {
			told.AddRange(TapThroughTalk());
			Player.Run("wait 1");
		}
		Assert.True(GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase);
		told.AddRange(TapThroughTalk());
		Assert.Single(told);	// only who goes first

		Card seed = CardGlobal.playerDataOwn.hand.GetCardList().First(c => c.id == Card.ID.ManaSeed);
		// Extracting directly, without the UI, must not queue tips outside the tutorial either.
		CardGlobal.playerDataOwn.ManaExtraction(seed);
		Player.Run("wait 1");
		Assert.Equal(0, TalkSystem.GetPhraseCount());
		// Sets the shared mode back to the tutorial, since the engine state is static and carries
		// over to later tests.
		CardGlobal.gameMode = CardGlobal.GameMode.チュートリアル;
	}

	[Fact]
	public void TutorialWinTellsTheClosingLinesThenEndsTheGame()
	{
		OpenGame(CardGlobal.GameMode.チュートリアル);
		TapThroughTalk();

		// Zero life ends the game with a win. The closing lines are read with a plain loop below,
		// without TapThroughTalk's hand and field checks.
		CardGlobal.playerDataOpponent.life = 0;
		Player.Run("wait 3");
		List<string> told = new List<string>();
		for (int i = 0; i < 30 && TalkSystem.GetPhraseCount() > 0; i++) {
			string text = Balloon();
			if (text != null) {
				told.Add(text);
			}
			Player.Run("tap 680 650");
		}
		Assert.Equal(new[] {
			S(CardStrings.ID.やった勝ったよおめでとう),
			S(CardStrings.ID.次は対人戦のマッチング対戦やルーム対戦に挑戦してみてね),
			S(CardStrings.ID.マッチング対戦は不特定のマッチングした相手と対戦するモードだよ),
			S(CardStrings.ID.ルーム対戦は部屋を作ってそこで対戦できるからぜひ友達と一緒に対戦してみてね),
			S(CardStrings.ID.それじゃあまたね),
		}, told);
		Player.Run("wait 2");
		// The game ends by loading the Title scene, which shows up in the player's log.
		Assert.Contains(Player.Log, l => l.Contains("'Title'"));
	}
}
