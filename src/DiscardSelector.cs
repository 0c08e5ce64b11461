/*
 * Runs the "discard down to N cards" step for the local player. StartSelector marks the hand cards
 * selectable, saves the current mode and switches to the discard mode. Update, called each frame,
 * ends the step once no discards remain. In a timed online game it also counts down the clocks.
 * When the local clock expires, it discards from the front of the hand itself. EndSelector
 * restores the saved mode. Draw shows the remaining count and whichever clock is running.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiscardSelector {
	/// <summary>
	/// Seconds on each clock at the start of every selection.
	/// </summary>
	private const float InitRestOwnTime = 20;

	private static float restOwnTime = InitRestOwnTime;
	private static float restOpponentTime = InitRestOwnTime;

	public static bool isFocus;
	public static int discardLeft;

	private static GlobalRPC.Mode resumeMode;

	/// <summary>
	/// The per-selection time-limit flag; a clock runs only if both this and GlobalRPC.isTimeLimit
	/// are set.
	/// </summary>
	private static bool isTimeLimit;

	public static void StartSelector(int _discardLeft, bool _isTimeLimit){
		isFocus = true;
		isTimeLimit = _isTimeLimit;

		// Clamps the request to the hand size, e.g. 3 asked with 2 in hand gives 2, so the step
		// can finish.
		if(_discardLeft > CardGlobal.playerDataOwn.hand.GetCardNum()){
			_discardLeft = CardGlobal.playerDataOwn.hand.GetCardNum();
		}
		discardLeft = _discardLeft;

		CardGlobal.playerDataOwn.hand.isDiscardSelector = true;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.SelectDiscard);

		List<Card> cardList = CardGlobal.playerDataOwn.hand.GetCardList();
		foreach(Card card in cardList){
			card.isSelector = true;
		}

		// The current mode is saved before switching, so EndSelector restores it rather than
		// DiscardSelector.
		resumeMode = GlobalRPC.modeOwn;
		GlobalRPC.SetModeOwn(GlobalRPC.Mode.DiscardSelector);

		restOwnTime = InitRestOwnTime;
		restOpponentTime = InitRestOwnTime;
	}

	public static void EndSelector(){
		// The isFocus guard makes repeat calls, such as both from Update in one frame, do nothing.
		if(!isFocus) return;
		isFocus = false;

		CardGlobal.playerDataOwn.hand.isDiscardSelector = false;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);

		// Clears the flag on every card CardManager returns, not only the hand.
		List<Card> cardList = CardManager.GetCardList();
		foreach(Card card in cardList){
			card.isSelector = false;
		}

		GlobalRPC.SetModeOwn(resumeMode);
	}

	public static void Update(){
		if(discardLeft <= 0){
			EndSelector();
		}
		if(IsAdvanceOwnTime()){
			restOwnTime -= Time.deltaTime;
			if(restOwnTime <= 0.0f){
				// Discards hand card 0 until none remain. The loop ends only when discardLeft
				// reaches 0, so each onButtonDiscard call must lower it.
				while(discardLeft > 0){
					CardViewer.GetInstance().onButtonDiscard(CardGlobal.playerDataOwn.hand.GetCard(0));
				}
				EndSelector();
			}
		}
		if(IsAdvanceOpponentTime()){
			restOpponentTime -= Time.deltaTime;
			if(restOpponentTime <= 0.0f){
				// The opponent's clock is display-only here; it stops at 0 and nothing else
				// happens.
				restOpponentTime = 0;
			}
		}
	}
	
	public static void Draw(){
		Rect screenRect = GUIHelper.GetScreenAreaRect();
		float w = 240, h = 40;
		// A 240×40 box whose top edge sits 190 pixels above the bottom of the screen area.
		float x = 20, y = screenRect.height - 180 - 10;
		Rect r = new Rect(x,y,w,h);
		GUIHelper.FillRect(r, ColorHelper.RGBA2Color(228, 200, 129, 255));
		GUIHelper.DrawRect(r, Color.black,2.0f);
		string text = string.Format(CardStrings.GetString(CardStrings.ID.残り枚捨てる, CardGlobal.langage), discardLeft);
		float textX = x + w / 2;
		float textY = y + h / 2;
		GUIHelper.Label(new Vector2(textX, textY), text, 30, Color.black, GUIHelper.TextAlign.Center);
		if(IsAdvanceOwnTime()){
			bool showTime = true;
			if(showTime){
				Color col = CardConsts.ColorRestTimeNormal;
				// Under 6 s uses the second warning colour, under 11 s the first; e.g. 8.7 s shows
				// "8" in the first warning colour. The int cast truncates.
				if(restOwnTime < 6) col = CardConsts.ColorRestTimeWarning2;
				else if(restOwnTime < 11) col = CardConsts.ColorRestTimeWarning;
				GUIHelper.LabelOutline(new Vector2(120, screenRect.center.y + 5),string.Empty + (int)restOwnTime + CardStrings.GetString(CardStrings.ID.秒, CardGlobal.langage), 60, col, Color.black, GUIHelper.TextAlign.HCenter, false, false);
			}
		}
		if(IsAdvanceOpponentTime()){
			bool showTime = true;
			if(showTime){
				Color col = CardConsts.ColorRestTimeNormal;
				if(restOpponentTime < 6) col = CardConsts.ColorRestTimeWarning2;
				else if(restOpponentTime < 11) col = CardConsts.ColorRestTimeWarning;
				GUIHelper.LabelOutline(new Vector2(120, screenRect.center.y - 100),string.Empty + (int)restOpponentTime + CardStrings.GetString(CardStrings.ID.秒, CardGlobal.langage), 60, col, Color.black, GUIHelper.TextAlign.VCenter | GUIHelper.TextAlign.HCenter, false, false);
			}
		}
	}

	private static bool IsAdvanceOwnTime(){
		// The local clock runs while GlobalRPC reports the opponent's turn, and only online.
		return GlobalRPC.isTimeLimit && isTimeLimit && GlobalRPC.IsOpponentTurn() && GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online;
	}

	private static bool IsAdvanceOpponentTime(){
		return GlobalRPC.isTimeLimit && isTimeLimit && GlobalRPC.IsOwnTurn() && GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online;
	}

}
