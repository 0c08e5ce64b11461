using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Maps each blocker card to the card it blocks in a static Hashtable shared by all callers.
/// Assigning a blocker again replaces its earlier target.
/// </summary>
public class BlockerManager {
	private static Hashtable cardTable = new Hashtable();
	
	public static void AddCard(Card card, Card cardTarget) {
		cardTable[card] = cardTarget;
	}

	public static void RemoveCard(Card card) {
		cardTable.Remove(card);
	}
	
	public static void RemoveCard(string guid) {
		foreach(Card card in cardTable.Keys) {
			if(card.guid == guid) {
				cardTable.Remove(card);
				break;
			}
		}
	}
	
	public static void RemoveAllCard() {
		cardTable.Clear();
	}

	public static int GetCardNum() {
		return cardTable.Count;
	}
	
	public static Card GetCard(string guid) {
		foreach(Card card in cardTable.Keys) {
			if(card.guid == guid) {
				return card;
			}
		}

		return null;
	}
	
	public static Hashtable GetCardTable() {
		// Unlike the copy in AttackerManager, this returns the live table, so caller edits change
		// the shared state.
		return cardTable;
	}
	
	public static bool IsExistCard(Card card) {
		// The Hashtable indexer yields null for a missing key, so unregistered cards give false.
		return cardTable[card] != null;
	}

	public static bool IsExistCard(Card card, Card cardTarget) {
		return cardTable[card] == cardTarget;
	}

	/// <summary>
	/// Inverts the mapping by scanning every entry, collecting all blockers assigned to the given
	/// card.
	/// </summary>
	public static List<Card> GetTargetCardBlockerList(Card _cardTarget) {
		List<Card> list = new List<Card>();
		
		foreach(Card card in cardTable.Keys) {
			Card cardTarget = (Card)cardTable[card];
			if(cardTarget == _cardTarget) {
				list.Add(card);
			}
		}
		
		return list;
	}

}
