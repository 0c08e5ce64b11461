/*
 * Runs one hand-selection step for the local player through static state. StartSelector sets the
 * focus, the number of cards left to pick, the sub mode and the matching flag on the local hand.
 * Update ends the step once nothing is left to pick, and Draw shows the remaining count with an
 * optional button to finish early. EndSelector undoes what StartSelector set, using the stored
 * type to clear the right hand flag.
 */
using UnityEngine;

public class HandSelector
{
    public enum Type
    {
        ExcessManaExtraction,
        Remodel,
        BackToMarket,
    }

    /// <summary>
    /// Remembered so EndSelector clears the same hand flag that StartSelector set.
    /// </summary>
    private static Type	type = Type.ExcessManaExtraction;

    /// <summary>
    /// Read by Hand to block the mana-extraction and use-card flings while a selection is running.
    /// </summary>
    public static bool	isFocus;
    
    public static int	selectLeft;

    private static bool	isCanCancel;

    public HandSelector()
    {
        
    }

    public static void StartSelector(Type _type,int selectNum, bool _isCanCancel)
    {
        isFocus = true;
        selectLeft = selectNum;
        // Clamped to the hand size: asking for 3 with 2 cards in hand leaves 2, and an empty hand
        // gives 0, which the next Update ends at once.
        if(selectLeft > CardGlobal.playerDataOwn.hand.GetCardNum()){
            selectLeft = CardGlobal.playerDataOwn.hand.GetCardNum();
        }
        isCanCancel = _isCanCancel;

        GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.SelectHand);
        type = _type;
        if(type == Type.ExcessManaExtraction){
            CardGlobal.playerDataOwn.hand.isExcessManaExtractionSelector = true;
        }else if(type == Type.Remodel){
            CardGlobal.playerDataOwn.hand.isRemodelSelector = true;
        }else if(type == Type.BackToMarket){
            CardGlobal.playerDataOwn.hand.isBackToMarketSelector = true;
        }

        System.Collections.Generic.List<Card> cardList = CardGlobal.playerDataOwn.hand.GetCardList();
        // Marks every card currently in the hand as selectable.
        foreach(Card card in cardList){
            card.isSelector = true;
        }
    }

    public static void EndSelector()
    {
        // Returns early so a second call, such as from Update and the button in the same frame,
        // does nothing.
        if(isFocus == false){
            return;
        }

        isFocus = false;
        GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);
        if(type == Type.ExcessManaExtraction){
            CardGlobal.playerDataOwn.hand.isExcessManaExtractionSelector = false;
        }else if(type == Type.Remodel){
            CardGlobal.playerDataOwn.hand.isRemodelSelector = false;
        }else if(type == Type.BackToMarket){
            CardGlobal.playerDataOwn.hand.isBackToMarketSelector = false;
        }

        // Clears isSelector on all cards from CardManager, not only on the hand, so it also covers
        // cards no longer in the hand.
        System.Collections.Generic.List<Card> cardList = CardManager.GetCardList();
        foreach(Card card in cardList){
            card.isSelector = false;
        }
    }

	public static void Update()
    {
        // Ends selection once selectLeft reaches zero or less.
        if(isFocus == true && selectLeft <= 0){
            EndSelector();
        }
    }

    public static void Draw()
    {
        if(isFocus == true){
            Rect screenAreaRect = GUIHelper.GetScreenAreaRect();
            float width     = 240;
            float height    = 40;
            float x         = 20;
            // The panel sits at the left, 190 units above the bottom of the screen area, with the
            // optional button 10 units below it.
            float y         = screenAreaRect.height - 180 - 10;
            Rect rect = new Rect(x,y,width,height);
            GUIHelper.FillRect(rect,ColorHelper.RGBA2Color(228,200,129,255));
            GUIHelper.DrawRect(rect,Color.black,2);
            string text = string.Format(CardStrings.GetString(CardStrings.ID.残り枚選ぶ,CardGlobal.langage),selectLeft);
            float tX = (x + width / 2);
            float tY = (y + height / 2);
            GUIHelper.Label(new Vector2(tX,tY),text,30,Color.black,GUIHelper.TextAlign.Center);

            if(isCanCancel == true){
                float buttonWidth    = width;
                float buttonHeight   = 50;
                float buttonX        = x;
                float buttonY        = y + height + 10;
                // The cancel button ends selection even with picks still left.
                if(GUIHelper.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight),CardStrings.GetString(CardStrings.ID.選択終了,CardGlobal.langage),CardConsts.ColorButtonBack,CardConsts.ColorButtonText) == true){
                    EndSelector();
                }
            }
        }
    }
}
