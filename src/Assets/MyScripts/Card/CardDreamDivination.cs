/*
 * Runs one card effect: it shows the owner the top param cards of their deck, lets each one be
 * sent to the discard pile or put back on the deck, then deals param2 cards. StartEffect resets
 * the state and enters the LookCard sub-mode. Update waits until no cards are still being dealt,
 * calls InsertShuffledGarbageToDeck if the deck holds fewer than param cards, and takes the top
 * cards once. Draw shows nothing until that list exists, then handles the choices. Finish runs
 * when every card has been chosen, or at once if no card could be taken, and the one instance from
 * GetInstance keeps this state between calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 夢占いの効果（山札の上から数枚を捨て山へ送るか山札へ戻すか選び、カードを引く）
/// </summary>
public class CardDreamDivination
{
	private static CardDreamDivination instance;

	public bool isFocus = false;

	private Card useCard = null;
	/// <summary>
	/// Null until Update takes the top cards, and Draw returns early while it is null; once filled,
	/// Update does not take the cards again.
	/// </summary>
	private List<Card> lookCardList = null;
	private List<Card> garbageCardList = new List<Card>();
	/// <summary>
	/// The order of this list is the order the cards were put back, and Draw shows each card's
	/// position in it as 1, 2, 3.
	/// </summary>
	private List<Card> deckCardList = new List<Card>();

	public static CardDreamDivination GetInstance()
	{
		if (instance == null)
		{
			instance = new CardDreamDivination();
		}
		return instance;
	}

	public void Init()
	{
		isFocus = false;
		useCard = null;
		lookCardList = null;
		garbageCardList.Clear();
		deckCardList.Clear();
	}

	/// <summary>
	/// 効果開始
	/// </summary>
	public void StartEffect(Card card)
	{
		Init();
		useCard = card;
		isFocus = true;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);
	}

	public void Update()
	{
		// This is set again on every Update, so the sub-mode stays LookCard until Finish sets it
		// to Null.
		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);

		if (lookCardList == null)
		{
			NetworkPlayerData owner = useCard.owner;

			//カードを引いている最中は待つ
			if (owner.numDealCardLeft > 0)
			{
				return;
			}

			//足りない分は捨て山をシャッフルして山札の下へ
			if (owner.deck.GetCardNum() < useCard.param)
			{
				owner.InsertShuffledGarbageToDeck();
			}

			//山札の上から見る
			lookCardList = new List<Card>();
			int deckCardNum = owner.deck.GetCardNum();
			// The top of the deck is the last index. For example, with 5 cards and param 3 it
			// reads indices 4, 3 and 2. If the deck is still short after the reshuffle, it takes
			// only what is there.
			for (int i = 0; i < useCard.param && i < deckCardNum; i++)
			{
				lookCardList.Add(owner.deck.GetCard(deckCardNum - 1 - i));
			}

			// If both the deck and the discard pile were empty, nothing is shown, but Finish still
			// deals param2 cards.
			if (lookCardList.Count == 0)
			{
				Finish();
			}
		}
	}

	public void Draw()
	{
		if (!isFocus || lookCardList == null)
		{
			return;
		}

		Rect screenRect = GUIHelper.GetScreenAreaRect();
		//背景を暗くして、下のボタンを押させない
		GUIHelper.FillRect(screenRect, new Color(0, 0, 0, 0.5f));
		GUIHelper.Button(screenRect);

		//ガイド文が無い言語はカードの説明文
		string guide = string.Format(CardStrings.GetString(CardStrings.ID.夢占いのガイド文, CardGlobal.langage), lookCardList.Count);
		// The guide text's format placeholder receives the number of cards shown.
		int guideFontSize = 26;
		if (guide == string.Empty)
		{
			guide = useCard.comment;
			guideFontSize = 18;
		}
		GUIHelper.LabelOutline(new Vector2(screenRect.center.x, 55.0f), guide, guideFontSize, Color.white, Color.black, GUIHelper.TextAlign.Center);

		float margin = 60.0f;
		float cardWidth = CardImageManager.SETUMEI_SIZE_WIDTH;
		// This centres the row, whose width is count*cardWidth + (count-1)*60. For 3 cards the
		// left edge is center - (3*cardWidth + 120)/2.
		float cardX = screenRect.center.x - (cardWidth * lookCardList.Count + margin * (lookCardList.Count - 1)) / 2.0f;
		float cardY = 110.0f;
		float buttonWidth = (cardWidth - 10.0f) / 2.0f;
		float buttonHeight = 100.0f;
		float buttonY = cardY + CardImageManager.SETUMEI_SIZE_HEIGHT + 15.0f;

		foreach (Card card in lookCardList)
		{
			CardImageManager.DrawSetumeiCard(card.imageType, card.id, cardX, cardY);

			Vector2 center = new Vector2(cardX + cardWidth / 2.0f, cardY + CardImageManager.SETUMEI_SIZE_HEIGHT / 2.0f);
			if (garbageCardList.Contains(card))
			{
				GUIHelper.LabelOutline(center, CardStrings.GetString(CardStrings.ID.夢占いの選択文_捨て山へ送る, CardGlobal.langage), 40, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else if (deckCardList.Contains(card))
			{
				//山札へ戻した順番
				GUIHelper.LabelOutline(center, string.Empty + (deckCardList.IndexOf(card) + 1), 120, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else
			{
				//捨て山へ送る
				if (GUIHelper.Button(new Rect(cardX, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.夢占いの選択文_捨て山へ送る, CardGlobal.langage), CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, 22, 3.0f))
				{
					SE.Play(SE.ID.Deal);
					// The card moves at once, and its buttons disappear on the next Draw because
					// it is now in garbageCardList.
					useCard.owner.TranslateCardDeckToGarbage(card.guid);
					garbageCardList.Add(card);
				}

				//山札へ戻す
				if (GUIHelper.Button(new Rect(cardX + buttonWidth + 10.0f, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.夢占いの選択文_山札へ戻す, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 22, 3.0f))
				{
					SE.Play(SE.ID.Click);
					// Cards put back are held apart by TranslateCardDeckToTmp until every card has
					// been chosen.
					useCard.owner.TranslateCardDeckToTmp(card.guid);
					deckCardList.Add(card);
				}
			}

			cardX += cardWidth + margin;
		}

		//全て選び終えた
		if (garbageCardList.Count + deckCardList.Count >= lookCardList.Count)
		{
			useCard.owner.TranslateCardAllTmpToDeck();
			Finish();
		}
	}

	private void Finish()
	{
		// The owner and param2 must be read before Init clears useCard.
		NetworkPlayerData owner = useCard.owner;
		int drawNum = useCard.param2;

		Init();
		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);

		owner.DealCardDeckToHand(drawNum);
	}
}
