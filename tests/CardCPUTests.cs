/*
 * Plays the CPU practice mode in English through the Game scene and checks the CPU's choices. The
 * helpers run the game until the player's settled main phase, then empty the fields and give the
 * CPU a chosen hand straight through CardGlobal's player data. Each test then taps or drags at
 * screen points and checks hands, fields, life, the supply counts and the CPU's turn mode.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// CardCPU: the opponent of the CPU practice mode (CPUと練習), driven through the Game scene.
public class CardCPUTests
{
	/// <summary>
	/// Read from CardGlobal at each use, so these follow whatever player data the scene holds at
	/// that moment.
	/// </summary>
	private static NetworkPlayerData Own { get { return CardGlobal.playerDataOwn; } }
	private static NetworkPlayerData Cpu { get { return CardGlobal.playerDataOpponent; } }

	// the menu's CPU practice: the Game scene in CPUと練習 mode, after Boot as on the device
	private static void OpenGame()
	{
		Games.Open(CardGlobal.GameMode.CPUと練習, CardLangage.English);
	}

	private static bool IsOwnMainPhase()
	{
		// The player must have the turn in its main phase with no talk pending and no cards still
		// being dealt to either side, so taps land on a settled board.
		return GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase && TalkSystem.GetPhraseCount() == 0 &&
			Own.numDealCardLeft == 0 && Cpu.numDealCardLeft == 0;
	}

	// runs the game (the CPU plays its turns) until the player's main phase, telling the talk away
	private static void RunToOwnMainPhase()
	{
		// At most 120 steps of a tap or half a second each; the assert fails if the main phase
		// never comes.
		for (int i = 0; i < 120 && !IsOwnMainPhase(); i++)
		{
			// A tap at 250,700 moves the talk on.
			Player.Run(TalkSystem.GetPhraseCount() > 0 ? "tap 250 700" : "wait 0.5");
		}
		Assert.True(IsOwnMainPhase());
	}

	// the player's turn with empty fields and the CPU holding these cards
	private static void OwnTurnWithCpuHand(params Card.ID[] ids)
	{
		OpenGame();
		RunToOwnMainPhase();
		Own.field.RemoveAllCard();
		Cpu.field.RemoveAllCard();
		Cpu.hand.RemoveAllCard();
		foreach (Card.ID id in ids)
		{
			// Cards are made for the CPU in the current language; earlier hand cards are gone.
			Cpu.hand.AddCard(CardFactory.CreateCard(id, CardGlobal.langage, Cpu));
		}
	}

	/// <summary>
	/// A tap point 64 right of and 90 below the card's pos: a card at pos (300, 500) gives "364
	/// 590".
	/// </summary>
	private static string At(Card card)
	{
		return (card.pos.x + 64) + " " + (card.pos.y + 90);
	}

	[Fact]
	public void APlayerWhoOnlyEndsTurnsLosesToTheCpu()
	{
		OpenGame();
		// Up to 2000 steps, in which the player only clears talk, discards when asked and ends the
		// turn, until the result mode.
		for (int i = 0; i < 2000 && GlobalRPC.modeOwn != GlobalRPC.Mode.Result; i++)
		{
			if (TalkSystem.GetPhraseCount() > 0)
			{
				Player.Run("tap 250 700");
			}
			else if (GlobalRPC.modeOwn == GlobalRPC.Mode.DiscardSelector)
			{
				Player.Run("tap " + At(Own.hand.GetCard(0)));	// a Werewolf hit: discard as asked
				// The button at 1245,100 confirms the discard.
				Player.Run("tap 1245 100");
			}
			else if (IsOwnMainPhase())
			{
				Player.Run("tap 120 70");	// End of turn
			}
			else
			{
				Player.Run("wait 0.5");
			}
		}

		Assert.Equal(GlobalRPC.Mode.Result, GlobalRPC.modeOwn);
		Assert.True(GlobalRPC.IsWinnerOpponent());
		Assert.Equal(0, Own.life);
		Assert.True(Cpu.field.GetCardNum() > 0);
		Player.Run("wait 1");
		// A second after the result, the result screen shows the twitter_logo texture.
		Assert.Contains("texture \"twitter_logo\"", Player.Screen());
	}

	[Fact]
	public void TheCpuChumpBlocksALethalAttack()
	{
		OwnTurnWithCpuHand();
		Card minotaur = CardFactory.CreateCard(Card.ID.Minotaur, CardGlobal.langage, Own);
		Own.field.AddCard(minotaur);
		Card cat = CardFactory.CreateCard(Card.ID.BlackCat, CardGlobal.langage, Cpu);
		Cpu.field.AddCard(cat);
		// With the CPU at 4 life, the Minotaur's attack is lethal (as the test's name has it), so
		// the CPU has to block.
		Cpu.life = 4;

		Player.Run("tap 330 180");	// Start attack
		// Start attack, then pick the Minotaur, then confirm.
		Player.Run("tap " + At(minotaur));
		Player.Run("tap 1179 550");	// OK
		Assert.Equal(GlobalRPC.Mode.StartSelectBlockerStep, GlobalRPC.modeOpponent);
		Player.Run("wait 3");

		Assert.Equal(GlobalRPC.Mode.MainPhase, GlobalRPC.modeOwn);
		Assert.Equal(4, Cpu.life);
		// The CPU keeps its life by losing the cat as a blocker; the Minotaur survives.
		Assert.False(Cpu.field.IsExistCard(cat));
		Assert.True(Own.field.IsExistCard(minotaur));
	}

	[Fact]
	public void TheCpuBuysTheCostliestCardItCanAffordButNoWitchcraft()
	{
		OwnTurnWithCpuHand(Card.ID.ManaCristal);	// 5 mana, nothing to summon
		Dictionary<Card.ID, int> market = new Dictionary<Card.ID, int>();
		market[Card.ID.ManaSeed] = 4;
		market[Card.ID.Grizzly] = 4;	// 4
		market[Card.ID.TriArrow] = 4;	// 5, witchcraft
		market[Card.ID.Minotaur] = 4;	// 6
		// Four of each card in the supply; the comments give the costs.
		SupplySelector.SetCardListText(SupplySelector.GetTextFromCardIdList(market));

		Player.Run("tap 120 70");	// End of turn
		RunToOwnMainPhase();

		Dictionary<Card.ID, int> left = SupplySelector.GetCardIdList();
		// With 5 mana the CPU takes the Grizzly at 4: the Minotaur at 6 is too dear, and TriArrow,
		// though it costs 5, is witchcraft and left alone.
		Assert.Equal(3, left[Card.ID.Grizzly]);
		Assert.Equal(4, left[Card.ID.TriArrow]);
		Assert.Equal(4, left[Card.ID.Minotaur]);
		Assert.Equal(4, left[Card.ID.ManaSeed]);
		Assert.Equal(1, Cpu.IsExistCardNum(Card.ID.Grizzly));
	}

	[Fact]
	public void TheCpuDiscardsTheNumberAskedItsLeastValuableFirst()
	{
		OwnTurnWithCpuHand(Card.ID.ManaCristal, Card.ID.ManaSeed, Card.ID.Dragon, Card.ID.BlackCat, Card.ID.ManaFruit);
		Card militia = CardFactory.CreateCard(Card.ID.Militia, CardGlobal.langage, Own);
		Own.hand.AddCard(militia);
		// A second passes before At reads the Militia's pos.
		Player.Run("wait 1");

		Player.Run("drag " + At(militia) + " " + (militia.pos.x + 64) + " 300");	// flick up: use it
		Assert.True(Own.garbageTmp.IsExistCard(militia));
		Player.Run("wait 2");

		List<Card.ID> hand = new List<Card.ID>();
		foreach (Card card in Cpu.hand.GetCardList())
		{
			hand.Add(card.id);
		}
		// The Militia asks for two discards: the CPU drops ManaSeed and BlackCat and keeps the
		// other three in their order.
		Assert.Equal(new[] { Card.ID.ManaCristal, Card.ID.Dragon, Card.ID.ManaFruit }, hand);
		Assert.Equal(2, Cpu.garbageTmp.GetCardNum());
		// Once the discard is done, the CPU's turn mode is back to None.
		Assert.Equal(CardCPU.CpuTurnMode.None, CardCPU.ownTurnMode);
	}
}
