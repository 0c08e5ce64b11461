/*
 * Keeps one static, shared list of cards in which a card's list index is its slot number. Init and
 * Release both just empty the list. Cards are appended and can be removed by slot, by instance or
 * by guid. Lookups go by slot, by guid or by a screen point. A slash-separated guid string
 * converts to and from a list of cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CardManager
{
	/// <summary>
	/// Width of one card slot, used only by GetMargin.
	/// </summary>
	private const float SLOT_WIDTH = 128f;

	//========================================
	# region ■Static変数
	//========================================
	static List<Card> cardList = new List<Card>();

	#endregion ■Static変数

	//========================================
	# region ■公開メソッド static
	//========================================
	/// <summary>
	/// 初期化
	/// </summary>
	public static void Init()
	{
		Release();
	}

	/// <summary>
	/// 解放
	/// </summary>
	public static void Release()
	{
		RemoveAllCard();
	}

	/// <summary>
	/// カード追加
	/// </summary>
	/// <param name="card">追加するカード</param>
	public static void AddCard(Card card)
	{
		// Appending gives the new card a slot number equal to the previous count, and makes it the
		// first match for GetCard(x, y).
		cardList.Add(card);
	}

	/// <summary>
	/// カード削除
	/// </summary>
	/// <param name="slotNo">削除するスロット番号</param>
	public static void RemoveCard(int slotNo)
	{
		// Every card after the removed slot moves down one slot number.
		cardList.RemoveAt(slotNo);
	}

	/// <summary>
	/// カード削除
	/// </summary>
	/// <param name="_card">削除するカード</param>
	public static void RemoveCard(Card _card)
	{
		foreach(Card card in cardList) {
			// インスタンス比較
			if(card == _card) {
				cardList.Remove(card);
				// The break is required because removing from cardList inside its foreach would
				// make the next iteration throw; only the first match is removed.
				break;
			}
		}
	}

	/// <summary>
	/// カード削除
	/// </summary>
	/// <param name="guid">削除するカードのguid</param>
	public static void RemoveCard(string guid)
	{
		foreach(Card card in cardList) {
			if(card.guid == guid) {
				cardList.Remove(card);
				// Same early break as the instance overload; duplicate guids lose only their first
				// occurrence.
				break;
			}
		}
	}

	/// <summary>
	/// カード全削除
	/// </summary>
	public static void RemoveAllCard()
	{
		cardList.Clear();
	}

	/// <summary>
	/// カード数取得
	/// </summary>
	public static int GetCardNum()
	{
		return cardList.Count;
	}

	/// <summary>
	/// カード取得
	/// </summary>
	/// <param name="slotNo">スロット番号</param>
	public static Card GetCard(int slotNo)
	{
		return cardList[slotNo];
	}

	/// <summary>
	/// カード取得
	/// </summary>
	/// <param name="guid">探すカードのguid</param>
	/// <returns>見つからなかったらnull</returns>
	public static Card GetCard(string guid)
	{
		for (int slotNo = 0; slotNo < cardList.Count; slotNo++)
		{
			Card setCard = cardList [slotNo];
			if (setCard.guid == guid)
			{
				return setCard;
			}
		}

		return null;
	}

	/// <summary>
	/// カード取得
	/// </summary>
	/// <param name="x">X座標</param>
	/// <param name="y">Y座標</param>
	public static Card GetCard(float x, float y)
	{
		// Later cards win where cards overlap at the point, since the search runs from the newest
		// entry back to the oldest.
		for(int i = cardList.Count - 1; i >= 0; i--) {	// 後ろからサーチ
			Card card = cardList[i];
			if(card.IsCollisionToPoint(x, y)) {
				return card;
			}
		}
		
		return null;
	}

	/// <summary>
	/// カードリスト取得
	/// </summary>
	public static List<Card> GetCardList()
	{
		// Returns a new list, so callers can add or remove entries without changing cardList.
		return new List<Card>(cardList);
	}

	/// <summary>
	/// カードリスト取得
	/// </summary>
	/// <param name="strCardGuidList">カードのguidリスト(スラッシュ区切り)</param>
	public static List<Card> GetCardList(string strCardGuidList)
	{
		List<Card> setCardList = new List<Card>();
		// "a//b/" splits to ["a","b"]. An unknown guid adds a null entry, so the result has one
		// entry per non-empty segment.
		string[] strCardGuidArray = strCardGuidList.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
		foreach(string cardGuid in strCardGuidArray) {
			setCardList.Add(GetCard(cardGuid));
		}

		return setCardList;
	}

	/// <summary>
	/// カードguidリスト取得
	/// </summary>
	public static string GetStrCardGuidList(List<Card> _cardList)
	{
		string cardGuids = string.Empty;
		string delimiter = string.Empty;

		foreach(var card in _cardList)
		{
			// The delimiter is empty before the first guid, so [A,B,C] gives "A/B/C" and an empty
			// list gives an empty string, which GetCardList(string) turns back into the cards.
			cardGuids += delimiter + card.guid;
			delimiter = "/";
		}

		return cardGuids;
	}
	#endregion ■公開メソッド static

	//========================================
	# region ■プライベートメソッド static
	//========================================
	private static float GetMargin()
	{
		Rect scrnAreaRect = GUIHelper.GetScreenAreaRect();
		// Spacing that makes Count slots span the screen width. With 4 cards and width 448: -(512
		// - 448) / 3 ≈ -21.3, and a negative value means slots overlap.
		return -(cardList.Count * SLOT_WIDTH - scrnAreaRect.width) / (cardList.Count - 1);
	}
	#endregion ■プライベートメソッド static
}
