/*
 * Holds one player's pile of cards as an ordered list and draws it as a stack on screen. Setup
 * fills it with ten starting cards. Shuffle randomizes the order with random pairwise swaps.
 * Update and Draw are per-frame calls. Draw eases each card toward its slot and squeezes the slots
 * so an open pile fits a fixed height. Cards can be found by index, by guid, or by a screen point,
 * and GetCardList hands out a copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Deck {
	public const float SLOT_WIDTH = 128;
	public const float SLOT_HEIGHT = 180;
	public const float SLOT_TO_SLOT_MARGIN = 5;
	public const float SLOT_NUM = 2;
	/// <summary>
	/// Total vertical space an open pile may fill once it holds more than SLOT_NUM cards.
	/// </summary>
	public const float DRAW_HEIGHT = 365;

	private List<Card> cardList = new List<Card>();
	public Vector2 pos;

	public string tmpDeckCardListString;

	public bool isOpen;

	public NetworkPlayerData owner;

	public Deck(NetworkPlayerData owner){
		this.owner = owner;
	}

	public void AddCard(Card card){
		if(card != null) cardList.Add(card);
	}

	public void InsertCard(Card card){
		// Puts the card at index 0, the front of the list, ahead of any card AddCard appended.
		if(card != null) cardList.Insert(0, card);
	}

	public void RemoveCard(int slotNo){
		// An out-of-range slot throws, as List.RemoveAt does.
		cardList.RemoveAt(slotNo);
	}

	public void RemoveCard(Card _card){
		// Removes only the first match; the break stops the foreach before it resumes over the
		// changed list.
		foreach(Card card in cardList){
			if(card == _card){
				cardList.Remove(card);
				break;
			}
		}
	}

	public void RemoveCard(string guid){
		foreach(Card card in cardList){
			if(card.guid == guid){
				cardList.Remove(card);
				break;
			}
		}
	}

	public void RemoveAllCard(){
		cardList.Clear();
	}

	public int GetCardNum(){
		return cardList.Count;
	}

	public void SetCard(int slotNo, Card card){
		cardList[slotNo] = card;
	}

	public Card GetCard(int slotNo){
		return cardList[slotNo];
	}

	public Card GetCard(string guid){
		for(int i=0; i<cardList.Count; i++){
			Card card = cardList[i];
			if(card.guid == guid){
				return card;
			}
		}
		return null;
	}

	public Card GetCard(float x, float y){
		// Scans from the last card back because later cards are drawn over earlier ones, so the
		// topmost card under the point wins.
		for(int i=cardList.Count-1; i>=0; i--){
			Card card = cardList[i];
			if(card.IsCollisionToPoint(x, y)){
				return card;
			}
		}
		return null;
	}

	public List<Card> GetCardList(){
		// A copy, so callers may change it without touching the deck.
		return new List<Card>(cardList);
	}

	public bool IsExistCard(Card card){
		for(int i=0; i<cardList.Count; i++){
			Card tmpCard = cardList[i];
			if(card == tmpCard){
				return true;
			}
		}
		return false;
	}

	public int IsExistCardNum(Card.ID id){
		int ret = 0;
		for(int i=0; i<cardList.Count; i++){
			Card targetCard = cardList[i];
			if(targetCard.id == id){
				ret++;
			}
		}
		return ret;
	}

	public void Shuffle(){
		// 20000 random pair swaps. With zero or one card, Range returns 0 for both, so every pass
		// is skipped.
		for(int i=0; i<20000; i++){
			int n = Random.Range(0, cardList.Count);
			int m = Random.Range(0, cardList.Count);
			if(n == m) continue;
			Card tmp = GetCard(n);
			SetCard(n, GetCard(m));
			SetCard(m, tmp);
		}
	}

	public void Update(){
		for(int i=0; i<cardList.Count; i++){
			cardList[i].Update();
		}
	}

	public void Draw(){
		float x = pos.x;
		float y = pos.y;
		float margin = GetMargin();

		float lerpX = x;
		float lerpY = y;

		// カードの描画
		for(int i=0; i<cardList.Count; i++){
			Card card = cardList[i];

			// カードの位置を更新
			card.pos = Vector2.Lerp(card.pos, new Vector2(lerpX, lerpY), Time.deltaTime * 10);

			// 閉じているとき
			if(!isOpen){
				// A closed pile shows every card turned 180 degrees.
				card.rotationY = MathHelper.DegreeToRadian(180);
			}

			card.DrawGameCard(false);

			// 開いているとき
			if(isOpen){
				// Only an open pile steps down per card; a closed one leaves every card at pos.
				lerpY += SLOT_HEIGHT + margin;
			}
		}

		// 枚数表示
		if(cardList.Count > 0){
			string text = string.Empty + cardList.Count;
			int fontSize = 60;
			// The count is centred on the first slot.
			float textX = x + Deck.SLOT_WIDTH / 2;
			float textY = y + Deck.SLOT_HEIGHT / 2;

			GUIHelper.LabelOutline(new Vector2(textX, textY), text, fontSize, Color.white, Color.black, GUIHelper.TextAlign.Center, false, false);
		}
	}

	private float GetMargin(){
		float margin = SLOT_TO_SLOT_MARGIN;
		if(cardList.Count > SLOT_NUM){
			// A negative margin overlaps the cards so the pile spans exactly DRAW_HEIGHT. With 10
			// cards: -(1800-365)/9 ≈ -159.4, and 10*180 + 9*(-159.4) = 365. With 3 cards:
			// -(540-365)/2 = -87.5.
			margin = -(cardList.Count * SLOT_HEIGHT - DRAW_HEIGHT) / (cardList.Count - 1);
		}
		return margin;
	}

	public void Setup(){
		RemoveAllCard();

		// The tutorial deck keeps this fixed order and is not shuffled. Both decks hold 7 ManaSeed
		// and 3 BlackCat.
		if(GameTutorialSystem.isTutorialNow){
			AddCard(CardFactory.CreateCard(Card.ID.BlackCat, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.BlackCat, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.BlackCat, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
		}else{
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.ManaSeed, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.BlackCat, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.BlackCat, CardGlobal.langage, owner));
			AddCard(CardFactory.CreateCard(Card.ID.BlackCat, CardGlobal.langage, owner));
			Shuffle();
		}
	}
}
