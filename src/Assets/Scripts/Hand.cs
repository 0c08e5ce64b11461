/*
 * Lays out and drives one player's hand as a row of slots that overlap once there are more than
 * five cards. Each frame Update hit-tests the mouse, handles presses, releases and vertical
 * flings, and eases cards toward their slots; Draw then renders them. A press records the card
 * under the cursor. On release, a downward fling extracts mana, an upward fling uses the card, and
 * a plain release over the same card opens the shared CardViewer. Selector flags set by
 * HandSelector and others change what each gesture may do.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hand
{
    /// <summary>
    /// Five slots of 128 plus four margins of 5 give exactly HAND_WIDTH, 660.
    /// </summary>
    public const float	SLOT_WIDTH			= 128f;
    public const float	SLOT_HEIGHT			= 180f;
    public const float	SLOT_TO_SLOT_MARGIN	= 5f;
    public const float	SLOT_NUM			= 5f;
    
    public const float	HAND_WIDTH			= 660f;
    
    /// <summary>
    /// Vertical shift applied to the hovered card's target position.
    /// </summary>
    public const float	MOUSE_OVER_OFFSET_Y	= -20f;

    public const int	   SLOT_NO_NULL		= -1;

    public Vector2  pos;

    public bool     isControl;
    public bool     isOwn;
    /// <summary>
    /// isDiscardSelector through isBackToMarketSelector each make both fling gestures play the
    /// disabled sound and pick the CardViewer type on a plain click. isManaExtractionSelector
    /// instead makes a press toggle a card's selection and ignores releases.
    /// </summary>
    public bool     isDiscardSelector;
    public bool     isExcessManaExtractionSelector;
    public bool     isRemodelSelector;
    public bool     isBackToMarketSelector;
    public bool     isManaExtractionSelector;
    
	/// <summary>
	/// Card under the cursor at the last press; on release it is compared with the hovered card to
	/// tell a click from a release elsewhere.
	/// </summary>
	private Card            touchCard;
    
    private List<Card>	cardList = new List<Card>();
    
    /// <summary>
    /// Index of the hovered card, or SLOT_NO_NULL. It is recomputed each Update and cleared on
    /// every removal, so it never points past the end of the list.
    /// </summary>
    private int         mouseOverNo = SLOT_NO_NULL;

	private CardViewer	cardViewer = CardViewer.GetInstance();

	public Hand()
    {
        
    }

    public void AddCard(Card card)
    {
        if(card != null){
            // Cards entering the hand are untapped first.
            card.Untap();
            cardList.Add(card);
        }
    }

    public void RemoveCard(int slotNo)
    {
        mouseOverNo = SLOT_NO_NULL;
        cardList.RemoveAt(slotNo);
    }

    public void RemoveCard(Card _card)
    {
        mouseOverNo = SLOT_NO_NULL;
        foreach(Card card in cardList){
            if(card == _card){
                cardList.Remove(card);
                break;
            }
        }
    }

    public void RemoveCard(string guid)
    {
        mouseOverNo = SLOT_NO_NULL;
        foreach(Card card in cardList){
            if(card.guid == guid){
                cardList.Remove(card);
                break;
            }
        }
    }

    public void RemoveAllCard()
    {
        mouseOverNo = SLOT_NO_NULL;
        cardList.Clear();
    }

    public List<Card> GetCardList()
    {
        List<Card> rt = new List<Card>();
        foreach(Card card in cardList){
            rt.Add(card);
        }
        return(rt);
    }

    public int GetCardNum()
    {
        return(cardList.Count);
    }
    
    public void SetCard(int slotNo, Card card)
    {
        cardList[slotNo] = card;
    }

    public Card GetCard(int slotNo)
    {
        return(cardList[slotNo]);
    }
    
    public Card GetCard(string guid)
    {
        for(int i=0;i<cardList.Count;i++){
            Card card = cardList[i];
            if(card.guid == guid){
                return(card);
            }
        }
        return(null);
    }

    public Card GetCard(float x, float y)
    {
        for(int i=cardList.Count-1;i>=0;i--){
            Card card = cardList[i];
            if(card.IsCollisionToPoint(x,y) == true){
                return(card);
            }
        }
        return(null);
    }

    public bool IsExistCard(Card card)
    {
        for(int i=0;i<cardList.Count;i++){
            Card card2 = cardList[i];
            if(card == card2){
                return(true);
            }
        }
        return(false);
    }

    public int IsExistCardNum(Card.ID id)
    {
        int rt = 0;
        for(int i=0;i<cardList.Count;i++){
            Card card = cardList[i];
            if(card.id == id){
                rt++;
            }
        }
        return(rt);
    }
    
    /// <summary>
    /// Highest useCost in the hand, or 0 when it is empty.
    /// </summary>
    public int GetMaxUseCost()
    {
        int rt = 0;
        for(int i=0;i<cardList.Count;i++){
            Card card = cardList[i];
            if(rt < card.useCost){
                rt = card.useCost;
            }
        }
        return(rt);
    }

    public void Update()
    {
        Vector2 point = GUIHelper.GetMousePosition();
        
        // Cleared every frame, so hover is lost whenever isControl is false or the cursor leaves
        // the hand rectangle.
        mouseOverNo = SLOT_NO_NULL;
        if(isControl == true){
            if(RectHelper.IsCollisionToPoint(new Rect(pos.x,pos.y,HAND_WIDTH,SLOT_HEIGHT),point.x,point.y) == true){
                float innerMargin = GetMargin();
                
                // Starts at the rightmost card and walks left, because later cards are drawn over
                // earlier ones when slots overlap; the first hit is the card visible on top.
                float cardX = pos.x + (SLOT_WIDTH + innerMargin) * (cardList.Count - 1);
                float cardY = pos.y;
                for(int i=cardList.Count-1;i>=0;i--){
                    if(RectHelper.IsCollisionToPoint(new Rect(cardX,cardY,SLOT_WIDTH,SLOT_HEIGHT),point.x,point.y) == true){
                        mouseOverNo = i;
                        break;
                    }
                    cardX -= SLOT_WIDTH + innerMargin;
                }
            }

            if(Input.GetMouseButtonDown(0) == true){
                if(mouseOverNo != SLOT_NO_NULL){
                    Card card = cardList[mouseOverNo];
                    touchCard = card;
                    // In mana-extraction selection, a press toggles the card's selection if it
                    // holds mana, and the release branch below is skipped.
                    if(isManaExtractionSelector == true){
                        if(card.mana > 0){
                            SE.Play(SE.ID.Click);
                            card.isSelectInHand = !card.isSelectInHand;
                            card.isSelector = card.isSelectInHand;
                        }else{
                            SE.Play(SE.ID.MenuDisable);
                        }
                    }
                }else{
                    // Pressing outside any card clears touchCard, so the following release does
                    // nothing.
                    touchCard = null;
                }
            }

            if(Input.GetMouseButtonUp(0) == true && isManaExtractionSelector == false && touchCard != null){
                InputWrapper.FlingDirc flingDirc = InputWrapper.GetFlingDirc();
                // A downward fling extracts the card's mana only when the card holds mana, it is
                // the local player's main phase and no HandSelector is active. Every other case
                // plays the disabled sound.
                if(flingDirc == InputWrapper.FlingDirc.Down){ 
                    if(isDiscardSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(isExcessManaExtractionSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(isRemodelSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(isBackToMarketSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(touchCard.mana > 0 && 
                             GlobalRPC.IsOwnTurn() == true && 
                             HandSelector.isFocus == false &&
                             GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase){
                        CardGlobal.playerDataOwn.ManaExtraction(touchCard);
                    }else if(GlobalRPC.IsOpponentTurn() == true){
				    	SE.Play(SE.ID.MenuDisable);
                    }else{
                        SE.Play(SE.ID.MenuDisable);
                    }
                }else if(flingDirc == InputWrapper.FlingDirc.Up){
                    if(isDiscardSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(isExcessManaExtractionSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(isRemodelSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(isBackToMarketSelector == true){
                        SE.Play(SE.ID.MenuDisable);
                    }else if(CardUse.CanUseCard(CardGlobal.playerDataOwn,touchCard) == true && 
                             GlobalRPC.IsOwnTurn() == true && 
                             HandSelector.isFocus == false &&
                             GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase){
                        CardUse.UseCard(touchCard);
                    }else if(GlobalRPC.IsOpponentTurn() == true){
				    	SE.Play(SE.ID.MenuDisable);
                    }else{
                        SE.Play(SE.ID.MenuDisable);
                    }
                }else{
                    // Without a fling, the viewer opens only when the release lands on the same
                    // card that was pressed.
                    if(mouseOverNo != SLOT_NO_NULL){
                        Card card = cardList[mouseOverNo];
                        if(card == touchCard){
                            cardViewer.card = touchCard;
					        cardViewer.isOpen = true;
                            if(isDiscardSelector == true){
                                cardViewer.type = CardViewer.Type.Discard;
                            }else if(isExcessManaExtractionSelector == true){
                                cardViewer.type = CardViewer.Type.ExcessManaExtraction;
                            }else if(isRemodelSelector == true){
                                cardViewer.type = CardViewer.Type.Remodel;
                            }else if(isBackToMarketSelector == true){
                                cardViewer.type = CardViewer.Type.BackToMarket;
                            }else if(GlobalRPC.IsOwnTurn() == true && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase){
                                cardViewer.type = CardViewer.Type.InHandCard;
                                GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);
                            }else if(GlobalRPC.IsOpponentTurn() == true){
                                cardViewer.type = CardViewer.Type.Normal;
							    cardViewer.isOpen = true;
                            }else{
                                cardViewer.type = CardViewer.Type.Normal;
							    cardViewer.isOpen = false;
                            }
                            SE.Play(SE.ID.Click);
                        }
                    }
                }
            }
        }

        if(isManaExtractionSelector == true){
            // Selection mode turns itself off once the hand is empty.
            if(cardList.Count == 0){
                isManaExtractionSelector = false;
            }
        }

	    for(int i=0;i<cardList.Count;i++){
            Card card = cardList[i];
            // The local hand eases toward 0 degrees on Y, the other player's hand toward 180.
            if(isOwn == true){
                card.rotationY  = FloatHelper.Lerp(card.rotationY,MathHelper.DegreeToRadian(0),Time.deltaTime*10);
            }else{
                card.rotationY  = FloatHelper.Lerp(card.rotationY,MathHelper.DegreeToRadian(180),Time.deltaTime*10);
            }
            card.Update();
        }

        float x = pos.x;
        float y = pos.y;

        float margin = GetMargin();

        float slotX =  x;
	    for(int i=0;i<cardList.Count;i++){
            Card card = cardList[i];
            // The hovered card is skipped here and moved on its own below, so it has one lerp
            // target per frame.
            if(i != mouseOverNo){
                card.pos = Vector2.Lerp(card.pos,new Vector2(slotX,y),Time.deltaTime*10.0f);
			}
            
            slotX += SLOT_WIDTH + margin;
		}
        
        if(mouseOverNo != SLOT_NO_NULL){
            // Same slot x as in the loop above, shifted by MOUSE_OVER_OFFSET_Y.
            float cardX = x + (SLOT_WIDTH + margin) *  mouseOverNo;
            float cardY = y + MOUSE_OVER_OFFSET_Y;
            
            Card card = cardList[mouseOverNo];
            card.pos = Vector2.Lerp(card.pos,new Vector2(cardX,cardY),Time.deltaTime*10.0f);
        }
    }   

	public void Draw()
    {
		float x = pos.x;
        float y = pos.y;

        // Background box covering the whole hand area.
        GUIHelper.Box(new Rect(x,y,HAND_WIDTH,SLOT_HEIGHT),string.Empty);
	    for(int i=0;i<cardList.Count;i++){
            if(i != mouseOverNo){
                Card card = cardList[i];
                card.DrawHandCard();
           	}
		}
        
        // The hovered card is drawn last so it appears above its overlapping neighbours.
        if(mouseOverNo != SLOT_NO_NULL){
            Card mouseOverCard = cardList[mouseOverNo];
            mouseOverCard.DrawHandCard();
        }
	}

    /// <summary>
    /// Gap between slots: 5 for up to five cards, and negative above that so the row still spans
    /// HAND_WIDTH. With 6 cards the gap is -(6*128 - 660)/5 = -21.6, and 6*128 + 5*(-21.6) = 660.
    /// The division only runs with more than five cards, so count - 1 is never 0.
    /// </summary>
    private float GetMargin()
    {
        float rt = SLOT_TO_SLOT_MARGIN;

        if(cardList.Count > SLOT_NUM){
            rt = -(cardList.Count * SLOT_WIDTH - HAND_WIDTH) / (cardList.Count - 1);
        }
        return(rt);
    }

    /// <summary>
    /// True if any card in the hand has mana to extract.
    /// </summary>
    public bool CanMultiManaExtraction()
    {
        foreach(Card card in cardList){
            if(card.mana > 0){
                return true;
            }
        }
        return false;
    }
}
