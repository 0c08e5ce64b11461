/*
 * Keeps one static, ordered list of cards shared by all callers, where list position acts as the
 * slot number. Cards are looked up or removed by slot, by reference or by guid.
 * OnFinishSelectAttackerStep passes the step-end call to each held card.
 */
using System.Collections.Generic;
public class AttackerManager
{
		private static List<Card> cardList = new List<Card> ();
		public static void AddCard (Card card)
		{
				cardList.Add (card);
		}
		public static void RemoveCard (int slotNo)
		{
				// Later cards shift down one slot, so slot numbers kept by callers go stale after
				// a removal.
				cardList.RemoveAt (slotNo);
		}
		public static void RemoveCard (Card _card)
		{
				foreach (Card card in cardList) {
						if (card == _card) {
								// Breaking right after Remove is required, because continuing the
								// foreach over a changed list would throw.
								cardList.Remove (card);
								break;
						}
				}
		}
		public static void RemoveCard (string guid)
		{
				foreach (Card card in cardList) {
						if (card.guid == guid) {
								cardList.Remove (card);
								break;
						}
				}
		}
		public static void RemoveAllCard ()
		{
				cardList.Clear ();
		}
		public static int GetCardNum ()
		{
				return cardList.Count;
		}
		public static Card GetCard (int slotNo)
		{
				return cardList [slotNo];
		}
		public static Card GetCard (string guid)
		{
				for (int i = 0; i < cardList.Count; i++) {
						Card card = cardList [i];
						if (card.guid == guid) {
								return card;
				
						}
				}
				return null;
		}
	public static Card GetCard (float x, float y)
	{
		// Scanning from the end returns the latest-added card when several contain the point, e.g.
		// hits at slots 0 and 2 return slot 2.
		for (int i = cardList.Count -1 ; 0 <= i ; i--) {
			Card card = cardList[i];
			if (card.IsCollisionToPoint(x, y)) {
				return card;
			}
		}
		return null;
	}
		public static List<Card> GetCardList ()
		{
				// A copy lets callers iterate while cards are added or removed.
				return new List<Card>(cardList);
		}
		public static bool IsExistCard (Card card)
		{
				for (int i=0; i<cardList.Count; i++) {
						Card c = cardList [i];
						if (card == c) {
								return true;
						}
				}
				return false;
		}
		public static void OnFinishSelectAttackerStep ()
		{		
				for (int i=0; i<cardList.Count; i++) {
						Card c = cardList [i];
						c.OnFinishSelectAttackerStep ();
				}
		}
}
