/*
 * Keeps a static, ordered list of drawn cards, shared by all callers, with lookups by index, guid
 * or screen point.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------------------
// カードドロー履歴
//---------------------------------------------------------
public class CardDrawHistory
{
	static List<Card> cardList = new List<Card>();

	public static void AddCard(Card card)
	{
		cardList.Add(card);
	}

	/// <summary>
	/// slotNo must be in range, or RemoveAt throws; later cards shift down one slot.
	/// </summary>
	public static void RemoveCard(int slotNo)
	{
		cardList.RemoveAt(slotNo);
	}

	public static void RemoveAllCard()
	{
		cardList.Clear();
	}

	public static int GetCardNum()
	{
		return cardList.Count;
	}

	public static Card GetCard(int slotNo)
	{
		return cardList[slotNo];
	}
	
	public static Card GetCard(string guid)
	{
		for (int i = 0; i < cardList.Count; i++)
		{
			Card card = cardList[i];
			if (card.guid == guid)
			{
				return card;
			}
		}
		return null;
	}
	
	public static Card GetCard(float x, float y)
	{
		// Scans from the end so the most recently added card wins where several contain the point;
		// returns null if none does.
		for (int i = cardList.Count - 1; i >= 0; i--)
		{
			Card card = cardList[i];
			if (card.IsCollisionToPoint(x, y))
			{
				return card;
			}
		}
		return null;
	}
}
