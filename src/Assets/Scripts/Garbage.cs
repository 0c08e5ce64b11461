/*
 * Holds an ordered pile of cards for one owner, and lets callers add, remove, look up and shuffle
 * them. Each frame it eases every card toward the pile's position and draws it there. Cards stack
 * in list order, so the last card is drawn on top and hit tests return it first. When a card is
 * touched, Draw fills the shared GarbageViewer with the pile's name and list and opens it. Draw
 * also labels the pile with its card count.
 */
using UnityEngine;
using System.Collections.Generic;

public class Garbage
{
    public NetworkPlayerData	owner;

    public Vector2			pos;
    
    public string			name;

    /// <summary>
    /// Index 0 is the bottom of the pile; later cards are drawn over earlier ones.
    /// </summary>
    private List<Card>	cardList = new List<Card>();

    private GarbageViewer	garbageViewer = GarbageViewer.GetInstance();

    public Garbage()
    {
        
    }

    public void AddCard(Card card)
    {
        // Null cards are ignored, so the lookups below can dereference every entry.
        if(card != null){
            cardList.Add(card);
        }
    }

    public void RemoveCard(int slotNo)
    {
        cardList.RemoveAt(slotNo);
    }

    public void RemoveCard(Card _card)
    {
        // Breaking right after Remove stops the foreach before it steps the changed list again;
        // only the first match is removed.
        foreach(Card card in cardList){
            if(card == _card){
                cardList.Remove(card);
                break;
            }
        }
    }

    public void RemoveCard(string guid)
    {
        foreach(Card card in cardList){
            if(card.guid == guid){
                cardList.Remove(card);
                break;
            }
        }
    }

    public void RemoveAllCard()
    {
        cardList.Clear();
    }

    /// <summary>
    /// Swaps random pairs of positions a fixed 20000 times. With zero or one card, both indices are
    /// always 0, so each pass is skipped and nothing is indexed.
    /// </summary>
    public void Shuffle()
    {
        for(int i=0;i<20000;i++){
            int slot0 = Random.Range(0,cardList.Count);
            int slot1 = Random.Range(0,cardList.Count);
            if(slot0 == slot1){
                continue;
            }
            
            Card card = GetCard(slot0);
            SetCard(slot0,GetCard(slot1));
            SetCard(slot1,card);
        }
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
        // Searches from the end so that, with the cards stacked, the topmost drawn card is the one
        // found.
        for(int i=cardList.Count-1;i>=0;i--){
            Card card = cardList[i];
            if(card.IsCollisionToPoint(x,y) == true){
                return(card);
            }
        }
        return(null);
    }

    public List<Card> GetCardList()
    {
        // Returns a new list, so callers can change it without altering the pile; the Card objects
        // themselves are shared.
        return(new List<Card>(cardList));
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

	public void Update()
    {
	    for(int i=0;i<cardList.Count;i++){
            Card card = cardList[i];
            card.Update();
        }
    }

    public void Draw()
    {
		float x = pos.x;
        float y = pos.y;
        
        bool isTouch = false;
        for(int i=0;i<cardList.Count;i++){
            Card card = cardList[i];
            // A factor of deltaTime*10 moves each card about a sixth of the remaining distance per
            // frame at 60 fps. All cards converge on the pile position and settle at rotation 0.
            card.pos        = Vector2.Lerp(card.pos,new Vector2(x,y),Time.deltaTime*10.0f);
            card.rotationY  = FloatHelper.Lerp(card.rotationY,MathHelper.DegreeToRadian(0),Time.deltaTime*10);
            if(card.DrawGameCard(false) == true){
                isTouch = true;
            }
        }
        
        if(isTouch == true){
            // The viewer opens only for the local player's own pile, or for any pile during the
            // local player's turn.
            if(owner == CardGlobal.playerDataOwn || GlobalRPC.IsOwnTurn() == true){
                garbageViewer.Init(name,cardList);
                garbageViewer.Open(null,false,null);
            }
        }

        if(cardList.Count > 0){
            string text = "" + cardList.Count;
            int fontSize = 40;
            Vector2 size = GUIHelper.GetLabelSize(text,fontSize);
            // The count is centred on one card's game size, which is where the stacked cards
            // settle.
            float rectTextX = x + (CardImageManager.GAME_SIZE_WIDTH - size.x) / 2;
            float rectTextY = y + (CardImageManager.GAME_SIZE_HEIGHT - size.y) / 2;
            GUIHelper.LabelOutline(new Vector2(rectTextX,rectTextY),text,fontSize,Color.white,Color.black);
        
        }
    }
}
