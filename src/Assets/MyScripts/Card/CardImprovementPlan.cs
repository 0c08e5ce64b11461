/*
 * Runs one card effect: it shows the top card of the owner's deck and offers two choices, return
 * it to the market and gain param mana, or deal it to the hand. StartEffect sets the focus and the
 * LookCard sub-mode. Update waits until no cards are being dealt, calls RefreshDeck, and ends the
 * effect if the deck is still empty; otherwise it records the top card. Draw shows that card with
 * the two buttons and calls End after either choice. The state lives in the one instance from
 * GetInstance.
 */
using UnityEngine;

/// <summary>
/// 改善案の効果（山札の一番上のカードをマーケットに戻すか手札に加えるか選ぶ）
/// </summary>
public class CardImprovementPlan
{
	private static CardImprovementPlan instance;

	public bool isFocus = false;

	private Card useCard = null;
	/// <summary>
	/// Null until Update picks the card, and Draw draws nothing until then.
	/// </summary>
	private Card topCard = null;

	public static CardImprovementPlan GetInstance()
	{
		if (instance == null)
		{
			instance = new CardImprovementPlan();
		}
		return instance;
	}

	public void Init()
	{
		isFocus = false;
		useCard = null;
		topCard = null;
	}

	/// <summary>
	/// 効果開始
	/// </summary>
	public void StartEffect(Card card)
	{
		useCard = card;
		topCard = null;
		isFocus = true;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);
	}

	public void Update()
	{
		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);

		if (topCard == null)
		{
			NetworkPlayerData owner = useCard.owner;

			//カードを引いている最中は待つ
			if (owner.numDealCardLeft > 0)
			{
				return;
			}

			//山札が無ければ捨て山から補充
			owner.RefreshDeck();
			int deckCardNum = owner.deck.GetCardNum();
			if (deckCardNum == 0)
			{
				// The deck is empty even after RefreshDeck, so the effect ends without showing a
				// choice.
				End();
				return;
			}
			// The top of the deck is the last index.
			topCard = owner.deck.GetCard(deckCardNum - 1);
		}
	}

	public void Draw()
	{
		if (!isFocus || topCard == null)
		{
			return;
		}

		Rect screenRect = GUIHelper.GetScreenAreaRect();
		//背景を暗くして、下のボタンを押させない
		GUIHelper.FillRect(screenRect, new Color(0, 0, 0, 0.5f));
		GUIHelper.Button(screenRect);

		GUIHelper.LabelOutline(new Vector2(screenRect.center.x, 60.0f), CardStrings.GetString(CardStrings.ID.改善案のガイド文, CardGlobal.langage), 30, Color.white, Color.black, GUIHelper.TextAlign.Center);

		//山札の一番上のカード
		float cardX = screenRect.center.x - CardImageManager.SETUMEI_SIZE_WIDTH - 20.0f;
		float cardY = 130.0f;
		CardImageManager.DrawSetumeiCard(topCard.imageType, topCard.id, cardX, cardY);

		float x = screenRect.center.x + 40.0f;
		float y = cardY + 140.0f;
		float width = 380.0f;
		float height = 120.0f;

		//マーケットに戻して魔力を得る
		if (GUIHelper.Button(new Rect(x, y, width, height), CardStrings.GetString(CardStrings.ID.改善案の効果選択_マーケットに戻して魔力を得る, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 24, 3.0f))
		{
			NetworkPlayerData owner = useCard.owner;
			owner.BackToMarket(topCard);
			owner.AddMana(useCard.param);
			SE.Play(SE.ID.Mana);
			End();
			// End has cleared useCard and topCard, so returning here keeps the second button from
			// being drawn or handled with null fields.
			return;
		}

		//手札に加える
		if (GUIHelper.Button(new Rect(x, y + height + 40.0f, width, height), CardStrings.GetString(CardStrings.ID.改善案の効果選択_手札に加える, CardGlobal.langage), CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, 24, 3.0f))
		{
			useCard.owner.DealCardDeckToHand();
			End();
			return;
		}
	}

	private void End()
	{
		isFocus = false;
		useCard = null;
		topCard = null;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);
	}
}
