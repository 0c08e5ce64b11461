/*
 * Plays the special cards in a CPU practice game and checks their effects on mana, life, the
 * piles, the market and the field. OwnMainPhase reaches the player's own main phase after the
 * deal. It then empties both fields and the CPU's hand, and Add puts each card a test needs
 * straight into a pile. Play is driven by tapping card positions and buttons located in the
 * recorded screen text. RunUntil taps talk away or waits until a condition holds. MainButtonsShown
 * tells whether the main-phase buttons have come back after an effect.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The special cards (issue 6): 改善案, 夢占い, pay-add, 蒼炎の悪魔 and レプラコーン, played in a CPU practice game.
public class SpecialCardTests
{
	/// <summary>
	/// The player's data and the opponent's data; in these games the opponent is the CPU.
	/// </summary>
	private static NetworkPlayerData Own { get { return CardGlobal.playerDataOwn; } }
	private static NetworkPlayerData Cpu { get { return CardGlobal.playerDataOpponent; } }

	private static string Text(CardStrings.ID id)
	{
		return CardStrings.GetString(id, CardGlobal.langage);
	}

	/// <summary>
	/// Up to 200 steps: while a phrase is queued it taps the balloon, otherwise it waits half a
	/// second. The final assert makes a stuck game fail instead of looping on.
	/// </summary>
	private static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
		{
			Player.Run(TalkSystem.GetPhraseCount() > 0 ? "tap 250 700" : "wait 0.5");
		}
		Assert.True(done());
	}

	private static bool IsOwnMainPhase()
	{
		// Counts as ready only with no sub-mode, no talk and no cards left to deal to either side,
		// so the opening deal is over before a test changes the piles.
		return GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase && GlobalRPC.subModeOwn == GlobalRPC.SubMode.Null &&
			TalkSystem.GetPhraseCount() == 0 && Own.numDealCardLeft == 0 && Cpu.numDealCardLeft == 0;
	}

	private static bool MainButtonsShown()
	{
		// Matches the recorded button text, so it depends on the ターン終了 string of the current
		// language.
		return Player.Screen().Contains("button \"" + Text(CardStrings.ID.ターン終了) + "\"");
	}

	// the player's main phase of a CPU practice game, with both fields empty and the CPU holding nothing
	private static void OwnMainPhase()
	{
		Games.Open(CardGlobal.GameMode.CPUと練習, CardLangage.Japanese);
		RunUntil(IsOwnMainPhase);
		// The piles are cleared only after the main phase is reached, so nothing dealt at the
		// start remains on the fields.
		Own.field.RemoveAllCard();
		Cpu.field.RemoveAllCard();
		Cpu.hand.RemoveAllCard();
	}

	private static Card Add(Card.ID id, NetworkPlayerData owner, Action<Card> to)
	{
		// Creates the card for the given owner in the game's language and passes it to a pile's
		// add method. The card is returned so the test can tap it and check where it went.
		Card card = CardFactory.CreateCard(id, CardGlobal.langage, owner);
		to(card);
		return card;
	}

	private static void Tap(Card card)
	{
		// Offsets from the card's position into its image, using the position the card has at the
		// moment of the tap.
		Player.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", card.pos.x + 64, card.pos.y + 90));
	}

	// the hand card opened in the card viewer, then its use/summon button
	private static void Use(Card card)
	{
		Player.Run("wait 1");
		Tap(card);
		Player.Run("tap 1245 220");
	}

	private static void TapButton(string text)
	{
		// Screen lines escape newlines as \\n, so the text is escaped the same way before matching
		// the start of the line.
		string head = "button \"" + text.Replace("\n", "\\n") + "\" ";
		string line = Player.Screen().Split('\n').FirstOrDefault(l => l.StartsWith(head));
		// Fails with the button text as the message when no such button is on screen.
		Assert.True(line != null, text);
		// The rest of the line starts with x,y WxH, and the tap goes to the rect's center: a
		// button at 100,200 300x60 is tapped at 250 230.
		Match m = Regex.Match(line.Substring(head.Length), @"^([-\d.]+),([-\d.]+) ([\d.]+)x([\d.]+)");
		float[] r = Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
		Player.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2));
	}

	private static void EndTurn()
	{
		Player.Run("tap 120 70");
	}

	[Fact]
	public void ImprovementPlanSendsTheTopCardToTheMarketForManaOrIntoTheHand()
	{
		OwnMainPhase();
		Own.deck.RemoveAllCard();
		Own.garbage.RemoveAllCard();
		// The card added last is the top of the deck, so ManaSeed lies on BlackCat.
		Card under = Add(Card.ID.BlackCat, Own, Own.deck.AddCard);
		Card top = Add(Card.ID.ManaSeed, Own, Own.deck.AddCard);
		Card plan1 = Add(Card.ID.ImprovementPlan, Own, Own.hand.AddCard);
		Card plan2 = Add(Card.ID.ImprovementPlan, Own, Own.hand.AddCard);
		int mana = Own.mana;
		// Remembered so the test can check that sending the card to the market raises its ManaSeed
		// count by one.
		int inMarket = SupplySelector.GetCardIdList()[Card.ID.ManaSeed];

		Use(plan1);
		Assert.Contains(Text(CardStrings.ID.改善案のガイド文).Replace("\n", "\\n"), Player.Screen());
		Assert.False(MainButtonsShown());
		// The market choice adds the plan's param to mana, takes the top card out of both deck and
		// hand, and puts the plan in garbageTmp.
		TapButton(Text(CardStrings.ID.改善案の効果選択_マーケットに戻して魔力を得る));
		Assert.Equal(mana + plan1.param, Own.mana);
		Assert.False(Own.deck.IsExistCard(top) || Own.hand.IsExistCard(top));
		Assert.Equal(inMarket + 1, SupplySelector.GetCardIdList()[Card.ID.ManaSeed]);
		Assert.True(Own.garbageTmp.IsExistCard(plan1));
		Assert.True(MainButtonsShown());

		// an empty deck takes the 捨て山 back first
		Own.deck.RemoveCard(under);
		Own.garbage.AddCard(under);
		Use(plan2);
		TapButton(Text(CardStrings.ID.改善案の効果選択_手札に加える));
		Assert.True(Own.hand.IsExistCard(under));
		// Deck and garbage both end at 0, so BlackCat went from the garbage into the deck and then
		// into the hand.
		Assert.Equal(0, Own.deck.GetCardNum() + Own.garbage.GetCardNum());
		// Mana is the same as after the first plan, because the hand choice gives none.
		Assert.Equal(mana + plan1.param, Own.mana);
		Assert.Equal(GlobalRPC.SubMode.Null, GlobalRPC.subModeOwn);
	}

	[Fact]
	public void DreamDivinationSendsOrKeepsEachOfTheTopCardsInTheChosenOrderThenDraws()
	{
		OwnMainPhase();
		Own.deck.RemoveAllCard();
		Card a = Add(Card.ID.BlackCat, Own, Own.deck.AddCard);
		Card b = Add(Card.ID.ManaFruit, Own, Own.deck.AddCard);
		Card c = Add(Card.ID.ManaAlcohol, Own, Own.deck.AddCard);
		Card d = Add(Card.ID.ManaCristal, Own, Own.deck.AddCard);	// top
		Card dream1 = Add(Card.ID.DreamDivination, Own, Own.hand.AddCard);
		Card dream2 = Add(Card.ID.DreamDivination, Own, Own.hand.AddCard);

		// d to the 捨て山, c back: c is drawn
		Use(dream1);
		// The guide text is formatted with 2, the number of top cards chosen over here.
		Assert.Contains(string.Format(Text(CardStrings.ID.夢占いのガイド文), 2).Replace("\n", "\\n"), Player.Screen());
		TapButton(Text(CardStrings.ID.夢占いの選択文_捨て山へ送る));
		TapButton(Text(CardStrings.ID.夢占いの選択文_山札へ戻す));
		// The top card d is decided first and goes to garbageTmp. c goes back on top and is drawn,
		// leaving a and b in the deck.
		Assert.True(Own.garbageTmp.IsExistCard(d));
		Assert.True(Own.hand.IsExistCard(c));
		Assert.Equal(new[] { a, b }, Own.deck.GetCardList());

		// b back first, then a: a ends on top and is drawn
		Use(dream2);
		TapButton(Text(CardStrings.ID.夢占いの選択文_山札へ戻す));
		TapButton(Text(CardStrings.ID.夢占いの選択文_山札へ戻す));
		Assert.True(Own.hand.IsExistCard(a));
		Assert.Equal(new[] { b }, Own.deck.GetCardList());
		// No card is left in deckTmp once the effect has ended.
		Assert.Equal(0, Own.deckTmp.GetCardNum());
		Assert.True(MainButtonsShown());
	}

	[Fact]
	public void PayAddChargesTheExtraManaAndAppliesTheEffectOnlyOnYes()
	{
		OwnMainPhase();
		Card troll1 = Add(Card.ID.Troll, Own, Own.hand.AddCard);
		Card troll2 = Add(Card.ID.Troll, Own, Own.hand.AddCard);
		Card neck = Add(Card.ID.NeckOfTheFireDragon, Own, Own.hand.AddCard);
		Own.mana = 12;

		Use(troll1);
		Assert.Contains(string.Format(Text(CardStrings.ID.を使用しますか), Card.GetSkillText(troll1.skillList[1])), Player.Screen());
		Assert.False(MainButtonsShown());
		TapButton(Text(CardStrings.ID.はい));
		// 12 - 3 - 2: the Troll's cost of 3 plus the extra 2 paid on yes, which raises its
		// strength and HP to 5.
		Assert.Equal(12 - 3 - 2, Own.mana);
		Assert.True(Own.field.IsExistCard(troll1));
		Assert.Equal(5, troll1.totalSt);
		Assert.Equal(5, troll1.totalHp);
		Assert.True(MainButtonsShown());

		Use(troll2);
		TapButton(Text(CardStrings.ID.いいえ));
		// 7 - 3: on no only the cost is paid, and strength stays at 3.
		Assert.Equal(7 - 3, Own.mana);
		Assert.True(Own.field.IsExistCard(troll2));
		Assert.Equal(3, troll2.totalSt);

		// 飛び火: the extra is paid, then the target (the CPU) takes the damage
		int cpuLife = Cpu.life;
		Use(neck);
		TapButton(Text(CardStrings.ID.はい));
		// On yes the neck takes 3 of the 4 left, cost and extra together.
		Assert.Equal(4 - 2 - 1, Own.mana);
		// This tap chooses the target; afterwards the CPU has lost exactly 1 life.
		Player.Run("tap 1245 340");
		Assert.Equal(cpuLife - 1, Cpu.life);
		Assert.True(Own.field.IsExistCard(neck));
		Assert.True(MainButtonsShown());
	}

	[Fact]
	public void FlyingSparksAtAnAntiMagicFieldSpendsItAndStillSummonsTheDragon()
	{
		OwnMainPhase();
		Card minotaur = Add(Card.ID.Minotaur, Cpu, Cpu.field.AddCard);
		minotaur.AddSkill(new Card.Skill(Card.SkillID.AntiMagicField, 1));
		Card neck = Add(Card.ID.NeckOfTheFireDragon, Own, Own.hand.AddCard);
		// Exactly the 3 that the neck takes with its extra, so mana ends at 0.
		Own.mana = 3;
		int hp = minotaur.totalHp;

		Use(neck);
		TapButton(Text(CardStrings.ID.はい));
		Player.Run("wait 1");
		Tap(minotaur);
		Player.Run("wait 1");
		// The hit removes the AntiMagicField skill instead of dealing damage: HP is unchanged, the
		// minotaur stays, and the neck is still on the field.
		Assert.False(minotaur.IsExistSkill(Card.SkillID.AntiMagicField));
		Assert.Equal(hp, minotaur.totalHp);
		Assert.True(Cpu.field.IsExistCard(minotaur));
		Assert.Equal(0, Own.mana);
		Assert.True(Own.field.IsExistCard(neck));
		Assert.True(MainButtonsShown());
	}

	[Fact]
	public void AForcedEndOfTheTargetSelectorChoosesTheFirstSelectableCardAndEndsIt()
	{
		OwnMainPhase();
		Card minotaur = Add(Card.ID.Minotaur, Cpu, Cpu.field.AddCard);
		Card chosen = null;
		// A selector on the opponent's field only, with no player as a target.
		TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.Opponent);
		TargetSelector.onSelect = (selected, card) => chosen = card;

		// Forcing the end picks the first selectable card, here the only one, passes it to
		// onSelect, and gives control back to the hand.
		TargetSelector.ForceEndSelector();
		Assert.Same(minotaur, chosen);
		Assert.False(TargetSelector.isFocus);
		Assert.True(Own.hand.isControl);
		Assert.Equal(GlobalRPC.SubMode.Null, GlobalRPC.subModeOwn);
	}

	[Fact]
	public void BlueFireDemonSacrificesTheChosenFamiliarAndHurtsItsControllerWhenNoneIsLeft()
	{
		OwnMainPhase();
		// Two demons and one cat. At the end of the turn the demons ask for a sacrifice. Only the
		// cat is selectable; the other demon is not.
		Card demon1 = Add(Card.ID.BlueFireDemon, Own, Own.field.AddCard);
		Card demon2 = Add(Card.ID.BlueFireDemon, Own, Own.field.AddCard);
		Card cat = Add(Card.ID.BlackCat, Own, Own.field.AddCard);
		int life = Own.life;

		EndTurn();
		RunUntil(() => GameScreen.isSelectSacrifice);
		Assert.Contains(Text(CardStrings.ID.生贄にする使い魔を選んでください), Player.Screen());
		Assert.False(MainButtonsShown());
		Assert.True(cat.isSelector);
		Assert.False(demon2.isSelector);
		Tap(cat);

		// the second demon finds only demons: its controller takes 6
		Assert.False(Own.field.IsExistCard(cat));
		Assert.True(Own.garbageTmp.IsExistCard(cat));
		Assert.Equal(new[] { demon1, demon2 }, Own.field.GetCardList());
		// With the cat gone, the second demon finds no familiar and costs its controller its param
		// in life.
		Assert.Equal(life - demon2.param, Own.life);
		Assert.False(GameScreen.isSelectSacrifice);
		RunUntil(IsOwnMainPhase);
		Assert.True(MainButtonsShown());
	}

	[Fact]
	public void LeprechaunsTapTheChosenFamiliarsOneAfterTheOther()
	{
		OwnMainPhase();
		Add(Card.ID.Leprechaun, Own, Own.field.AddCard);
		Add(Card.ID.Leprechaun, Own, Own.field.AddCard);
		Card cat1 = Add(Card.ID.BlackCat, Own, Own.field.AddCard);
		Card cat2 = Add(Card.ID.BlackCat, Own, Own.field.AddCard);

		EndTurn();
		RunUntil(() => GameScreen.isSelectAGoodDream);
		string prompt = Text(CardStrings.ID.良い夢を_の対象を選んでください_残り体);
		// The prompt shows how many targets are left: 2, then 1 after the first tap.
		Assert.Contains(string.Format(prompt, 2), Player.Screen());
		Assert.False(MainButtonsShown());
		Tap(cat1);
		Assert.True(cat1.isTap);
		Assert.Contains(string.Format(prompt, 1), Player.Screen());
		Tap(cat2);
		Assert.True(cat2.isTap);
		// After the second tap no target is left, so the selection state ends.
		Assert.False(GameScreen.isSelectAGoodDream);
		RunUntil(IsOwnMainPhase);
		Assert.True(MainButtonsShown());
		Assert.True(cat1.isTap && cat2.isTap);
	}

	[Fact]
	public void TheCpusDemonSacrificesItsWeakestAndItsLeprechaunTapsTheStrongestFoe()
	{
		OwnMainPhase();
		Card demon = Add(Card.ID.BlueFireDemon, Cpu, Cpu.field.AddCard);
		Card weakest = Add(Card.ID.BlackCat, Cpu, Cpu.field.AddCard);
		Card grizzly = Add(Card.ID.Grizzly, Cpu, Cpu.field.AddCard);
		Card leprechaun = Add(Card.ID.Leprechaun, Cpu, Cpu.field.AddCard);
		Card cat = Add(Card.ID.BlackCat, Own, Own.field.AddCard);
		Card strongest = Add(Card.ID.Grizzly, Own, Own.field.AddCard);

		EndTurn();
		// Steps one frame at a time, up to 300, until the CPU's main phase, by which time its
		// demon and leprechaun have acted.
		for (int i = 0; i < 300 && GlobalRPC.modeOpponent != GlobalRPC.Mode.MainPhase; i++)
		{
			Player.Frames(1);
		}
		// The CPU's demon gives up the BlackCat, its weakest, and keeps the Grizzly. Its
		// leprechaun taps the player's Grizzly and leaves the cat, and no selection prompt opens
		// for the CPU.
		Assert.Equal(new[] { demon, grizzly, leprechaun }, Cpu.field.GetCardList());
		Assert.True(Cpu.garbageTmp.IsExistCard(weakest));
		Assert.True(strongest.isTap);
		Assert.False(cat.isTap);
		Assert.False(GameScreen.isSelectSacrifice || GameScreen.isSelectAGoodDream);
	}
}
