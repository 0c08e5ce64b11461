/*
 * Keeps one static, shared table from each card to a list of other cards, with calls to register,
 * look up, remove and reorder entries. The table is a Hashtable with Card keys, so lookups by guid
 * scan all the keys. UpdateOrderCard moves one card to the end of its owner's list. That list's
 * order is the only ordering the class keeps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CombatDamageOrderManager {

	private static Hashtable cardTable = new Hashtable(); 

	public static Card selectCard;

	public static void AddCard(Card card, List<Card> orderList){
		// Overwrites any list already stored for this card.
		cardTable[card] = orderList;
	}

	public static void RemoveCard(Card card){
		cardTable.Remove(card);
	}

	public static void RemoveCard(string guid){
		// Removes only the first key with a matching guid; the break exits before the enumeration
		// resumes over a changed table.
		foreach(Card key in cardTable.Keys){
			if(key.guid == guid){
				cardTable.Remove(key);
				break;
			}
		}
	}

	public static void RemoveAllCard(){
		cardTable.Clear();
	}

	public static int GetCardNum(){
		return cardTable.Count;
	}

	public static Card GetCard(string guid){
		foreach(Card key in cardTable.Keys){
			if(key.guid == guid){
				return key;
			}
		}
		return null;
	}

	public static Hashtable GetCardTable(){
		return cardTable;
	}
	
	public static bool IsExistCard(Card card){
		// A missing key reads as null, so this is false both for unregistered cards and for cards
		// registered with a null list.
		return cardTable[card] != null;
	}

	public static void UpdateOrderCard(Card card, Card cardOrder){
		// Expects the card to be registered.
		List<Card> orderList = (List<Card>)cardTable[card];
		// Reorders only a card that is already in the list.
		if(orderList.IndexOf(cardOrder) == -1) return;
		orderList.Remove(cardOrder);
		orderList.Add(cardOrder);
	}
}
