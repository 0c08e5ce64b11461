/*
 * Plays the opponent side in offline matches as two timed state machines driven by Update each
 * frame. UpdateCpuTurn walks the CPU's own turn through planning, mana extraction, summoning,
 * attacking, damage order and buying to ending the turn. UpdateOwnTurn picks blockers and discards
 * during the human's turn. Each step sets a mode and a delay, and the next step runs only after
 * the delay counts down. The card lists are plans made once and consumed one entry per step, with
 * each entry checked again before use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// オフライン対戦のCPU（playerDataOpponent を操作する）
/// </summary>
public class CardCPU
{
	public enum CpuTurnMode
	{
		None,
		TurnStart,
		ManaExtraction,
		Summon,
		StartAttack,
		SelectAttacker,
		WaitCombat,
		SelectDamageOrder,
		EndSelectDamageOrder,
		WaitDiscard,
		Buy,
		EndTurn,
		SelectBlocker,
		Discard,
	}

	/// <summary>
	/// CPUのターンの状態
	/// </summary>
	public static CpuTurnMode cpuTurnMode = CpuTurnMode.None;
	/// <summary>
	/// 自分（プレイヤー）のターン中のCPUの状態
	/// </summary>
	public static CpuTurnMode ownTurnMode = CpuTurnMode.None;

	private static float cpuWait = 0.0f;
	private static float ownWait = 0.0f;
	/// <summary>
	/// Set by StartDiscardSelector and consumed one card per step in UpdateOwnTurn.
	/// </summary>
	private static int discardNum = 0;
	private static List<Card> summonList = new List<Card>();
	private static List<Card> extractionList = new List<Card>();
	private static List<Card> attackerList = new List<Card>();
	private static List<KeyValuePair<Card, Card>> blockerList = new List<KeyValuePair<Card, Card>>();

	public static void Init()
	{
		cpuTurnMode = CpuTurnMode.None;
		ownTurnMode = CpuTurnMode.None;
		cpuWait = 0.0f;
		ownWait = 0.0f;
		discardNum = 0;
		summonList.Clear();
		extractionList.Clear();
		attackerList.Clear();
		blockerList.Clear();
	}

	public static void SetCpuTurnMode(CpuTurnMode mode, float wait)
	{
		cpuTurnMode = mode;
		cpuWait = wait;
	}

	private static void SetOwnTurnMode(CpuTurnMode mode, float wait)
	{
		ownTurnMode = mode;
		ownWait = wait;
	}

	/// <summary>
	/// 手札を捨てる（民兵、焚書）
	/// </summary>
	public static void StartDiscardSelector(int n)
	{
		// Only records the count; UpdateOwnTurn starts discarding once it is idle and no block
		// choice is pending.
		discardNum = n;
	}

	public static void Update()
	{
		//ゲーム終了後は何もしない
		if ((GlobalRPC.modeOwn >= GlobalRPC.Mode.EndGame) || (GlobalRPC.modeOpponent >= GlobalRPC.Mode.EndGame))
		{
			return;
		}

		UpdateOwnTurn();
		UpdateCpuTurn();
	}

	/// <summary>
	/// CPUのメインフェイズか
	/// </summary>
	private static bool IsCpuMainPhase()
	{
		// True only while the CPU holds the turn and sits in its main phase, and the human side is
		// waiting for that turn to end.
		return GlobalRPC.IsOpponentTurn() && (GlobalRPC.modeOpponent == GlobalRPC.Mode.MainPhase) && (GlobalRPC.modeOwn == GlobalRPC.Mode.WaitOpponentEndTurn);
	}

	/// <summary>
	/// CPUのターン
	/// </summary>
	private static void UpdateCpuTurn()
	{
		if (!GlobalRPC.IsOpponentTurn())
		{
			return;
		}

		//ターン開始
		if ((cpuTurnMode != CpuTurnMode.TurnStart) && 
			((GlobalRPC.modeOpponent == GlobalRPC.Mode.StartTurn) || (GlobalRPC.modeOpponent == GlobalRPC.Mode.UntapStep) || (GlobalRPC.modeOpponent == GlobalRPC.Mode.UpkeepStep)))
		{
			SetCpuTurnMode(CpuTurnMode.TurnStart, 1.0f);
			return;
		}

		if (cpuWait > 0.0f)
		{
			// The delay only counts down; the step below runs in the same frame it reaches zero or
			// less.
			cpuWait -= Time.deltaTime;
			if (cpuWait > 0.0f)
			{
				return;
			}
		}

		NetworkPlayerData cpu = CardGlobal.playerDataOpponent;

		switch (cpuTurnMode)
		{
		case CpuTurnMode.TurnStart:
			//手札が配り終わって、捨て札も済んでから考える
			if (IsCpuMainPhase() && (cpu.numDealCardLeft == 0) && (ownTurnMode == CpuTurnMode.None))
			{
				PlanMainPhase();
				SetCpuTurnMode(CpuTurnMode.ManaExtraction, 0.3f);
			}
			break;
		case CpuTurnMode.ManaExtraction:
			if (IsCpuMainPhase())
			{
				Card card = PopHandCard(extractionList);
				if (card != null)
				{
					cpu.ManaExtraction(card);
					SetCpuTurnMode(CpuTurnMode.ManaExtraction, 0.3f);
				}
				else
				{
					SetCpuTurnMode(CpuTurnMode.Summon, 0.3f);
				}
			}
			break;
		case CpuTurnMode.Summon:
			if (IsCpuMainPhase())
			{
				Card card = GetSummonCard();
				if (card != null)
				{
					bool isCopy = card.IsExistSkill(Card.SkillID.Copy);
					CardUse.UseCard(card);
					SetCpuTurnMode(CpuTurnMode.Summon, isCopy ? 2.5f : 0.8f);
				}
				else
				{
					SetCpuTurnMode(CpuTurnMode.StartAttack, 0.5f);
				}
			}
			break;
		case CpuTurnMode.StartAttack:
			if (IsCpuMainPhase())
			{
				// Attackers are chosen once here; an empty choice skips combat and goes straight
				// to buying.
				attackerList = cpu.CanAttackOpponent() ? SelectAttackers() : new List<Card>();
				if (attackerList.Count > 0)
				{
					GlobalRPC.SetModeOpponent(GlobalRPC.Mode.StartAttackPhase);
					SetCpuTurnMode(CpuTurnMode.SelectAttacker, 1.0f);
				}
				else
				{
					SetCpuTurnMode(CpuTurnMode.Buy, 0.5f);
				}
			}
			break;
		case CpuTurnMode.SelectAttacker:
			if (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartSelectAttackerStep)
			{
				Card card = null;
				while ((card == null) && (attackerList.Count > 0))
				{
					card = attackerList[0];
					attackerList.RemoveAt(0);
					// Entries that left the field, can no longer attack or were already added are
					// dropped, so each step adds at most one valid attacker.
					if (!cpu.field.IsExistCard(card) || !card.CanAttack() || AttackerManager.IsExistCard(card))
					{
						card = null;
					}
				}

				if (card != null)
				{
					//PlayerFieldのアタッカー選択と同じ
					card.Tap();
					card.SetIsSelector(true);
					AttackerManager.AddCard(card);
					GlobalRPC.AddCardAttackerManagerRPC(card.guid);
					SetCpuTurnMode(CpuTurnMode.SelectAttacker, 0.5f);
				}
				else
				{
					cpu.field.EndAttackerSelector();
					SetCpuTurnMode(CpuTurnMode.WaitCombat, 0.0f);
				}
			}
			break;
		case CpuTurnMode.WaitCombat:
			if (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartSelectCombatDamageOrderStep)
			{
				SetCpuTurnMode(CpuTurnMode.SelectDamageOrder, 0.5f);
			}
			else if (IsCpuMainPhase())
			{
				SetCpuTurnMode(CpuTurnMode.Buy, 0.8f);
			}
			break;
		case CpuTurnMode.SelectDamageOrder:
			if (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartSelectCombatDamageOrderStep)
			{
				// Reordering happens once; EndSelectDamageOrder then waits 1 s and confirms only
				// if that step is still active.
				SortCombatDamageOrder();
				SetCpuTurnMode(CpuTurnMode.EndSelectDamageOrder, 1.0f);
			}
			else
			{
				SetCpuTurnMode(CpuTurnMode.WaitCombat, 0.0f);
			}
			break;
		case CpuTurnMode.EndSelectDamageOrder:
			if (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartSelectCombatDamageOrderStep)
			{
				cpu.field.EndCombatDamageOrderSelector();
			}
			SetCpuTurnMode(CpuTurnMode.WaitCombat, 0.0f);
			break;
		case CpuTurnMode.WaitDiscard:
			//プレイヤーが捨て終わるのを待つ
			if (!DiscardSelector.isFocus && (GlobalRPC.modeOwn != GlobalRPC.Mode.DiscardSelector))
			{
				SetCpuTurnMode(CpuTurnMode.Buy, 0.8f);
			}
			break;
		case CpuTurnMode.Buy:
			if (IsCpuMainPhase())
			{
				Card.ID id = cpu.CanGetSupplyOpponent() ? SelectSupplyCard() : Card.ID.Null;
				if (id != Card.ID.Null)
				{
					GlobalRPC.SlideCardRPC(id, SlideTextureManager.TYPE.BOTTOM_TO_TOP, false);
					cpu.GetSupply(id);
					SetCpuTurnMode(CpuTurnMode.Buy, 1.5f);
				}
				else
				{
					SetCpuTurnMode(CpuTurnMode.EndTurn, 0.5f);
				}
			}
			break;
		case CpuTurnMode.EndTurn:
			if (IsCpuMainPhase())
			{
				// The mode is reset before ChangeTurn so that the next opponent turn starts again
				// from the TurnStart check.
				SetCpuTurnMode(CpuTurnMode.None, 0.0f);
				GlobalRPC.ChangeTurn();
			}
			break;
		}
	}

	/// <summary>
	/// 自分（プレイヤー）のターン中の処理（ブロック、捨て札）
	/// </summary>
	private static void UpdateOwnTurn()
	{
		if (ownWait > 0.0f)
		{
			ownWait -= Time.deltaTime;
			if (ownWait > 0.0f)
			{
				return;
			}
		}

		NetworkPlayerData cpu = CardGlobal.playerDataOpponent;

		switch (ownTurnMode)
		{
		case CpuTurnMode.None:
			// Blockers are chosen once, when the CPU side enters its blocker step during the human
			// turn; a pending discard waits until that is not the case.
			if (GlobalRPC.IsOwnTurn() && (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartSelectBlockerStep))
			{
				blockerList = SelectBlockers();
				SetOwnTurnMode(CpuTurnMode.SelectBlocker, 1.0f);
			}
			else if (discardNum > 0)
			{
				SetOwnTurnMode(CpuTurnMode.Discard, 0.5f);
			}
			break;
		case CpuTurnMode.SelectBlocker:
			if (GlobalRPC.modeOpponent != GlobalRPC.Mode.StartSelectBlockerStep)
			{
				SetOwnTurnMode(CpuTurnMode.None, 0.0f);
				break;
			}

			KeyValuePair<Card, Card> pair = new KeyValuePair<Card, Card>();
			// Pairs are popped until one still fits: the blocker is on the CPU field and not yet
			// blocking, the attacker is still attacking, and the block is allowed. A default
			// KeyValuePair has a null Key, which marks no pick.
			while ((pair.Key == null) && (blockerList.Count > 0))
			{
				pair = blockerList[0];
				blockerList.RemoveAt(0);
				if (!cpu.field.IsExistCard(pair.Key) || BlockerManager.IsExistCard(pair.Key) || 
					!AttackerManager.IsExistCard(pair.Value) || !pair.Key.CanBlock(pair.Value))
				{
					pair = new KeyValuePair<Card, Card>();
				}
			}

			if (pair.Key != null)
			{
				//PlayerFieldのブロッカー選択と同じ
				pair.Key.SetIsSelector(true);
				BlockerManager.AddCard(pair.Key, pair.Value);
				GlobalRPC.AddCardBlockerManagerRPC(pair.Key.guid, pair.Value.guid);
				SE.Play(SE.ID.Click);
				// Setting only the wait keeps the SelectBlocker mode, so one block is added every
				// 0.5 s until the list runs out; then the selector is ended.
				ownWait = 0.5f;
			}
			else
			{
				cpu.field.EndBlockerSelector();
				SetOwnTurnMode(CpuTurnMode.None, 0.0f);
			}
			break;
		case CpuTurnMode.Discard:
			//手札を配っている最中は待つ
			if (cpu.numDealCardLeft > 0)
			{
				break;
			}

			Card card = GetDiscardCard();
			if ((card != null) && (discardNum > 0))
			{
				SE.Play(SE.ID.Deal);
				cpu.TranslateCardHandToGarbage(card.guid);
				discardNum--;
			}

			// Discarding ends once the count is met or the hand is empty; any remaining count is
			// dropped.
			if ((discardNum > 0) && (cpu.hand.GetCardNum() > 0))
			{
				ownWait = 0.5f;
			}
			else
			{
				discardNum = 0;
				SetOwnTurnMode(CpuTurnMode.None, 0.0f);
			}
			break;
		}
	}

	/// <summary>
	/// 使わないカード（開始時効果、維持費）
	/// </summary>
	private static bool IsSkipCard(Card.ID id)
	{
		return (id == Card.ID.BlueFireDemon) || (id == Card.ID.Leprechaun) || (id == Card.ID.Magatsukami);
	}

	/// <summary>
	/// 並び順：使用コストの高い順、同じなら強い順
	/// </summary>
	private static int CompareSummon(Card a, Card b)
	{
		if (a.useCost != b.useCost)
		{
			// Highest useCost first, then the larger totalSt + totalHp; with use costs 2 and 5,
			// the card costing 5 sorts first.
			return b.useCost - a.useCost;
		}
		return (b.totalSt + b.totalHp) - (a.totalSt + a.totalHp);
	}

	/// <summary>
	/// 召喚するカードと魔力抽出するカードを決める
	/// </summary>
	private static void PlanMainPhase()
	{
		NetworkPlayerData cpu = CardGlobal.playerDataOpponent;
		List<Card> handList = cpu.hand.GetCardList();
		bool isExistFieldCard = (cpu.field.GetCardNum() > 0) || (CardGlobal.playerDataOwn.field.GetCardNum() > 0);

		// The budget is the current mana plus all the mana the hand could give by extraction.
		int manaTotal = cpu.mana;
		foreach (Card card in handList)
		{
			manaTotal += card.mana;
		}

		List<Card> creatureList = new List<Card>();
		foreach (Card card in handList)
		{
			//コピーは場にカードが無いと使えない
			if (card.IsCreature() && !IsSkipCard(card.id) && (isExistFieldCard || !card.IsExistSkill(Card.SkillID.Copy)))
			{
				creatureList.Add(card);
			}
		}
		creatureList.Sort(CompareSummon);

		summonList.Clear();
		foreach (Card card in creatureList)
		{
			// A summoned card cannot also be extracted, so its own mana is left out. Example: with
			// 2 mana, a creature worth 1 mana costing 3, and a spell worth 2, the budget is 5; 5 −
			// 1 = 4 ≥ 3 plans the creature and leaves 1, and the spell goes to extraction.
			if (manaTotal - card.mana >= card.useCost)
			{
				summonList.Add(card);
				manaTotal -= card.useCost + card.mana;
			}
		}

		extractionList.Clear();
		foreach (Card card in handList)
		{
			// Every unplanned card with mana is extracted, including creatures that did not fit
			// the budget.
			if ((card.mana > 0) && !summonList.Contains(card))
			{
				extractionList.Add(card);
			}
		}
	}

	/// <summary>
	/// リストの先頭から、まだ手札にあるカードを取り出す
	/// </summary>
	private static Card PopHandCard(List<Card> list)
	{
		while (list.Count > 0)
		{
			Card card = list[0];
			list.RemoveAt(0);
			// Entries no longer in the hand are thrown away, so each call on a non-empty list
			// removes at least one entry.
			if (CardGlobal.playerDataOpponent.hand.IsExistCard(card))
			{
				return card;
			}
		}
		return null;
	}

	/// <summary>
	/// 次に召喚するカード（予定のカード、無ければ払える使い魔）
	/// </summary>
	private static Card GetSummonCard()
	{
		NetworkPlayerData cpu = CardGlobal.playerDataOpponent;

		// Planned cards come first, then the whole hand in summon order. A creature left out of
		// the plan can still be summoned if CardUse allows it with the real mana at that moment.
		List<Card> list = new List<Card>(summonList);
		List<Card> handList = cpu.hand.GetCardList();
		handList.Sort(CompareSummon);
		list.AddRange(handList);

		foreach (Card card in list)
		{
			if (cpu.hand.IsExistCard(card) && card.IsCreature() && !IsSkipCard(card.id) && 
				(card.mode == Card.Mode.Normal) && CardUse.CanUseCard(cpu, card))
			{
				summonList.Remove(card);
				return card;
			}
		}
		return null;
	}

	/// <summary>
	/// 戦闘で先に攻撃する順（先制 0、通常 1、後手 2）
	/// </summary>
	private static int GetStrikeStep(Card card)
	{
		bool isFirst = card.IsExistSkill(Card.SkillID.FirstStrike);
		bool isSecond = card.IsExistSkill(Card.SkillID.SecondStrike);
		if (isFirst && !isSecond)
		{
			return 0;
		}
		if (isSecond && !isFirst)
		{
			return 2;
		}
		return 1;
	}

	/// <summary>
	/// card が target を倒すか（target に先に倒されるなら倒せない）
	/// </summary>
	private static bool IsKill(Card card, Card target)
	{
		if (card.totalSt < target.totalHp)
		{
			return false;
		}
		// Enough strength is not enough when the target strikes in an earlier step and its
		// strength alone destroys card first. Example: st 3 against hp 3 kills, unless the target
		// has first strike against a normal card and st at least card's hp.
		return !((GetStrikeStep(target) < GetStrikeStep(card)) && (target.totalSt >= card.totalHp));
	}

	/// <summary>
	/// アタッカーを決める
	/// </summary>
	private static List<Card> SelectAttackers()
	{
		NetworkPlayerData cpu = CardGlobal.playerDataOpponent;
		NetworkPlayerData human = CardGlobal.playerDataOwn;
		List<Card> humanList = human.field.GetCardList();

		List<Card> canAttackList = new List<Card>();
		foreach (Card card in cpu.field.GetCardList())
		{
			if (card.CanAttack())
			{
				canAttackList.Add(card);
			}
		}

		//ブロックされない打点で倒せるなら全員で攻撃
		int unblockableSt = 0;
		foreach (Card card in canAttackList)
		{
			bool isBlockable = false;
			foreach (Card h in humanList)
			{
				if (h.CanBlock(card))
				{
					isBlockable = true;
					break;
				}
			}
			if (!isBlockable)
			{
				unblockableSt += card.totalSt;
			}
		}
		// Every attacker goes when the ones no human card can block already reach the human's
		// life: unblockable st 2 and 3 against life 5 is lethal.
		if (unblockableSt >= human.life)
		{
			return canAttackList;
		}

		//ブロックされても倒されないものだけ攻撃
		List<Card> list = new List<Card>();
		foreach (Card card in canAttackList)
		{
			if (card.totalSt <= 0)
			{
				continue;
			}

			bool isSafe = true;
			foreach (Card h in humanList)
			{
				if (h.CanBlock(card) && IsKill(h, card))
				{
					isSafe = false;
					break;
				}
			}
			if (isSafe)
			{
				list.Add(card);
			}
		}

		//相手の総攻撃でやられそうなら、一番硬いものを守りに残す
		int humanSt = 0;
		foreach (Card h in humanList)
		{
			humanSt += h.totalSt;
		}
		// If the human field's total strength can reach the CPU's life, the toughest CPU field
		// card (highest totalHp, then totalSt) is held back; if it was not an attacker, nothing
		// changes.
		if (humanSt >= cpu.life)
		{
			Card guard = null;
			foreach (Card card in cpu.field.GetCardList())
			{
				if ((guard == null) || (card.totalHp > guard.totalHp) || ((card.totalHp == guard.totalHp) && (card.totalSt > guard.totalSt)))
				{
					guard = card;
				}
			}
			list.Remove(guard);
		}

		return list;
	}

	/// <summary>
	/// 安いブロッカー順
	/// </summary>
	private static int CompareBlocker(Card a, Card b)
	{
		if (a.getCost != b.getCost)
		{
			return a.getCost - b.getCost;
		}
		return (a.totalSt + a.totalHp) - (b.totalSt + b.totalHp);
	}

	/// <summary>
	/// ブロックの結果、アタッカーからCPUが受けるダメージ
	/// </summary>
	private static int GetDamage(Card attacker, Hashtable table)
	{
		int hpTotal = 0;
		bool isBlocked = false;
		foreach (DictionaryEntry entry in table)
		{
			if ((Card)entry.Value == attacker)
			{
				isBlocked = true;
				hpTotal += ((Card)entry.Key).totalHp;
			}
		}

		if (!isBlocked)
		{
			return attacker.totalSt;
		}
		if (attacker.IsExistSkill(Card.SkillID.OverAttack) && (attacker.totalSt > hpTotal))
		{
			// OverAttack passes the excess through: st 5 blocked by hp 2 deals 3. Without it, any
			// block stops all damage.
			return attacker.totalSt - hpTotal;
		}
		return 0;
	}

	/// <summary>
	/// ブロッカーを決める（ブロッカー、アタッカーの組）
	/// </summary>
	private static List<KeyValuePair<Card, Card>> SelectBlockers()
	{
		NetworkPlayerData cpu = CardGlobal.playerDataOpponent;
		List<KeyValuePair<Card, Card>> list = new List<KeyValuePair<Card, Card>>();

		//おとりで決まっているブロックも含める
		Hashtable table = new Hashtable(BlockerManager.GetCardTable());

		List<Card> freeList = new List<Card>();
		foreach (Card card in cpu.field.GetCardList())
		{
			if (table[card] == null)
			{
				freeList.Add(card);
			}
		}
		freeList.Sort(CompareBlocker);

		List<Card> attackers = AttackerManager.GetCardList();
		attackers.Sort(delegate(Card a, Card b) { return b.totalSt - a.totalSt; });

		//倒して生き残る > 生き残る > 相打ち（同じ価値以下）
		foreach (Card a in attackers)
		{
			Card blocker = null;
			for (int rank = 0; (rank < 3) && (blocker == null); rank++)
			{
				foreach (Card b in freeList)
				{
					if (!b.CanBlock(a))
					{
						continue;
					}

					bool isKill = IsKill(b, a);
					bool isSurvive = !IsKill(a, b);
					// Rank 0 wants a blocker that kills and survives, rank 1 one that survives,
					// and rank 2 one that kills for no more getCost than the attacker; the
					// cheapest blocker at the best rank is taken.
					if (((rank == 0) && isKill && isSurvive) || 
						((rank == 1) && isSurvive) || 
						((rank == 2) && isKill && (b.getCost <= a.getCost)))
					{
						blocker = b;
						break;
					}
				}
			}

			if (blocker != null)
			{
				freeList.Remove(blocker);
				table[blocker] = a;
				list.Add(new KeyValuePair<Card, Card>(blocker, a));
			}
		}

		//致命傷なら大きいアタッカーから安いブロッカーで止める
		while (true)
		{
			int damage = 0;
			foreach (Card a in attackers)
			{
				damage += GetDamage(a, table);
			}
			// Extra blocks are added one per pass, only while the expected damage still reaches
			// the CPU's life.
			if (damage < cpu.life)
			{
				break;
			}

			Card blocker = null;
			foreach (Card a in attackers)
			{
				// Attackers already stopped are skipped; the first damaging attacker, strongest
				// first, that any free card can block gets the cheapest such blocker.
				if (GetDamage(a, table) <= 0)
				{
					continue;
				}

				foreach (Card b in freeList)
				{
					if (b.CanBlock(a))
					{
						blocker = b;
						break;
					}
				}

				if (blocker != null)
				{
					freeList.Remove(blocker);
					table[blocker] = a;
					list.Add(new KeyValuePair<Card, Card>(blocker, a));
					break;
				}
			}

			if (blocker == null)
			{
				// No free card can block any damaging attacker, so the loop ends even if the
				// damage is still lethal.
				break;
			}
		}

		return list;
	}

	/// <summary>
	/// ダメージを受ける順をHPの低い順にする（多く倒す）
	/// </summary>
	private static void SortCombatDamageOrder()
	{
		Hashtable table = CombatDamageOrderManager.GetCardTable();
		foreach (DictionaryEntry entry in table)
		{
			Card attacker = (Card)entry.Key;
			// Sorted on a copy; the new order reaches the manager only through UpdateOrderCard
			// calls, one per card in ascending hp, each also sent by RPC.
			List<Card> orderList = new List<Card>((List<Card>)entry.Value);
			if (orderList.Count < 2)
			{
				continue;
			}

			// hp 4, 1, 3 becomes 1, 3, 4.
			orderList.Sort(delegate(Card a, Card b) { return a.totalHp - b.totalHp; });
			foreach (Card card in orderList)
			{
				CombatDamageOrderManager.UpdateOrderCard(attacker, card);
				GlobalRPC.UpdateOrderCardCombatDamageOrderManagerRPC(attacker.guid, card.guid);
			}
		}
	}

	/// <summary>
	/// 買うカード（買える中で一番高いもの。ウィッチクラフトはCPUが使えないので買わない）
	/// </summary>
	private static Card.ID SelectSupplyCard()
	{
		int mana = CardGlobal.playerDataOpponent.mana;
		Card best = null;

		foreach (KeyValuePair<Card.ID, int> cardIDAndNum in SupplySelector.GetCardIdList())
		{
			if ((cardIDAndNum.Value <= 0) || IsSkipCard(cardIDAndNum.Key))
			{
				continue;
			}

			Card card = CardFactory.CreateCard(cardIDAndNum.Key, CardGlobal.langage, null, null, false);
			// Affordability uses totalGetCost, while the ranking below uses getCost.
			if ((card.type == Card.Type.Witchcraft) || (card.totalGetCost > mana))
			{
				continue;
			}

			// Higher getCost wins; on a tie a creature beats a non-creature, and between creatures
			// the larger base st + hp wins.
			if ((best == null) || (card.getCost > best.getCost) || 
				((card.getCost == best.getCost) && card.IsCreature() && 
				 (!best.IsCreature() || (card.st + card.hp > best.st + best.hp))))
			{
				best = card;
			}
		}

		return (best != null) ? best.id : Card.ID.Null;
	}

	/// <summary>
	/// 捨てるカード（価値の低いもの：魔力の少ない呪文、安い使い魔）
	/// </summary>
	private static Card GetDiscardCard()
	{
		Card discard = null;
		int discardValue = 0;

		foreach (Card card in CardGlobal.playerDataOpponent.hand.GetCardList())
		{
			// A creature is valued at its getCost when that exceeds its mana, and every other card
			// at its mana: a creature with getCost 4 and mana 1 scores 4.
			int value = (card.IsCreature() && (card.getCost > card.mana)) ? card.getCost : card.mana;
			// The lowest value is discarded; on a tie, a non-creature replaces a creature.
			if ((discard == null) || (value < discardValue) || ((value == discardValue) && discard.IsCreature() && !card.IsCreature()))
			{
				discard = card;
				discardValue = value;
			}
		}

		return discard;
	}
}
