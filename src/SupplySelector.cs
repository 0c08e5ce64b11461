/*
 * Runs a modal, static card-picking screen over the game. StartSelector builds cardList from the
 * sorted IDs and the counts in cardIdList. Update and Draw must then be called each frame while
 * isFocus is true. Draw lays the cards out in a scrollable grid with their counts, and clicking a
 * card whose count is above zero opens the shared CardViewer. The current type decides what the
 * viewer's confirm button does. Every confirm path and the cancel button go through EndSelector,
 * which restores the GUI and reopens the screen while loop is still positive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SupplySelector {
	public enum Type {
		Normal,
		Remodel,
		LookOnly,
		PresentForYou,
	}

	private const int COLUMN_NUM = 6;
	private const float CARD_TO_CARD_MARGIN_X = 5.0f;
	private const float CARD_TO_CARD_MARGIN_Y = 5.0f;

	/// <summary>
	/// Number of openings in a row: StartSelector decrements it and EndSelector reopens while it
	/// stays positive. Set to 2, it opens, drops to 1, reopens on end, drops to 0 and stops, so two
	/// openings; 0 and 1 both give one.
	/// </summary>
	public static int loop = 0;

	/// <summary>
	/// Read by CanGet and openCardViewer, so it must be set before StartSelector; it decides which
	/// cards get isSelector and which handler the viewer's button calls.
	/// </summary>
	public static Type type;
	/// <summary>
	/// Limit compared against each card's totalGetCost in Normal and Remodel modes; when this is 4,
	/// a card costing 5 is not marked selectable.
	/// </summary>
	public static int getMax;

	public static bool isFocus;

	private static List<Card> cardList = new List<Card>();

	private static float sbarValue = 0.0f;

	private static CardViewer cardViewer = new CardViewer();

	/// <summary>
	/// Count per card ID. Draw looks every shown card up here, so cardList must be built only from
	/// IDs that are keys of this map.
	/// </summary>
	private static Dictionary<Card.ID, int> cardIdList = new Dictionary<Card.ID, int>();
	private static List<Card.ID> cardIdListSorted = new List<Card.ID>();

	public static void StartSelector() {
		if (loop > 0) {
			loop--;
		}

		isFocus = true;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookSupply);

		GameObject clientGUI = GameObject.Find("ConnectGUI Master");
		if (clientGUI != null) {
			var npm = clientGUI.GetComponent<NetworkPlayerManager>();
			npm.isDisplayGUI = false;
		}

		// カード一覧描画の準備
		InitCardIdList(cardIdList, cardIdListSorted);

		GameTutorialSystem.StartTutorial_StartSelector();
	}

	public static void EndSelector() {
		// The guard makes repeat calls do nothing, so the reopen below runs at most once per
		// session.
		if (!isFocus) return;

		isFocus = false;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);

		GameObject clientGUI = GameObject.Find("ConnectGUI Master");
		if (clientGUI != null) {
			var npm = clientGUI.GetComponent<NetworkPlayerManager>();
			npm.isDisplayGUI = true;
		}

		// Closes the viewer so it is not shown open the next time the screen starts.
		cardViewer.isOpen = false;

		// StartSelector rebuilds the card list from the counts as they are now.
		if (loop > 0) {
			StartSelector();
		}
	}

	public static void Update() {
		if (!isFocus) return;

		// While the viewer is open only it gets updates, so the cards under it don't react to
		// input.
		if (cardViewer.isOpen) {
			cardViewer.Update();
		}
		else {
			foreach (var card in cardList) {
				card.Update();
			}
		}
	}

	/// <summary>
	/// Runs as a coroutine on the active screen and waits 0.1 seconds before setting up the viewer,
	/// so the viewer opens on a later frame than the click that chose the card.
	/// </summary>
	static IEnumerator openCardViewer(Card card) {
		yield return new WaitForSeconds(0.1f);

		cardViewer.type = CardViewer.Type.GetSupply;
		if (type == Type.Normal) {
			cardViewer.onButtonGetSupply = OnButtonGetSupply;
		}
		else if (type == Type.Remodel) {
			cardViewer.onButtonGetSupply = OnButtonGetRemodel;
		}
		else if (type == Type.LookOnly) {
			// LookOnly switches the viewer to view-only mode with no handler; the other types keep
			// GetSupply mode and differ only in the handler.
			cardViewer.type = CardViewer.Type.ViewSupply;
			cardViewer.onButtonGetSupply = null;
		}
		else if (type == Type.PresentForYou) {
			cardViewer.onButtonGetSupply = OnButtonPresentForYou;
		}
		cardViewer.card = card;

		cardViewer.isOpen = true;
	}

	public static void Draw() {
		if (!isFocus) return;

		// 背景を塗りつぶす
		var srect = GUIHelper.GetScreenAreaRect();
		GUIHelper.FillRect(srect, new Color(0, 0, 0, 0.5f));

		var currentX = 10.0f;
		var currentY = 10.0f;

		// カード一覧の描画
		var row = (cardList.Count - 1) / COLUMN_NUM + 1;
		var ty = 0.0f;
		int idx = 0;

		for (int j=0; j<row; ++j) {
			var cx = currentX;
			// Subtracting the scrollbar value moves the whole grid up; ty grows by one card height
			// plus margin per row.
			var cy = currentY - sbarValue + ty;
			for (int i=0; i<COLUMN_NUM; ++i) {
				if (idx >= cardList.Count) continue;
				var card = cardList[idx];

				card.pos = new Vector2(cx, cy);
				if (card.DrawSupplyCard()) {
					// Only cards with a count above zero open the viewer; empty ones play the
					// disabled sound.
					if (cardIdList[card.id] > 0) {
						SE.Play(SE.ID.Click);
						BaseScreen.GetActiveScreen().StartCoroutine(openCardViewer(card));
					}
					else {
						SE.Play(SE.ID.MenuDisable);
					}
				}

				GUIHelper.LabelOutline(card.pos + new Vector2(90, 126), string.Empty + cardIdList[card.id] + CardStrings.GetString(CardStrings.ID.枚, CardGlobal.langage), 50, Color.white, Color.black, GUIHelper.TextAlign.Center, false, false);

				++idx;
				cx += CardImageManager.SUPPLY_SIZE_WIDTH + CARD_TO_CARD_MARGIN_X;

			}

			ty += CardImageManager.SUPPLY_SIZE_HEIGHT + CARD_TO_CARD_MARGIN_Y;
		}

		var sby = 0.0f;
		var sbh = ty;
		// The visible height keeps the 10-pixel margin at top and bottom. The scrollbar appears
		// only when the grid is taller than this; otherwise sbarValue keeps its last value.
		var scrh = srect.height - (currentY * 2.0f);

		// 画面サイズ以上はスクロールバーを表示
		if (scrh < sbh) {
			sbarValue = GUIHelper.VerticalScrollbar(new Rect(currentX + CardImageManager.SUPPLY_SIZE_WIDTH*COLUMN_NUM + CARD_TO_CARD_MARGIN_X*COLUMN_NUM + 10, currentY, 100, scrh), sbarValue, scrh, sby, sbh);
		}

		if (cardViewer.isOpen) {
			cardViewer.Draw();
		}
		else {
			var width = 150.0f;
			var height = 100.0f;
			var margin = 10.0f;

			var buttonNum = 1.0f;
			var bx = srect.width - margin - width;
			var by = srect.height - (height + margin) * buttonNum;

			// キャンセルボタン
			if (type == Type.Normal || type == Type.LookOnly) {
				if (GUIHelper.Button(new Rect(bx, by, width, height), CardStrings.GetString(CardStrings.ID.キャンセル, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 25, 3.0f)) {
					SE.Play(SE.ID.MenuDisable);
					EndSelector();
				}
			}

			by += height + margin;
		}
	}

	/// <summary>
	/// Writes alternating ID and count in the dictionary's enumeration order, e.g. {3:2, 7:1} gives
	/// 3,2,7,1; a null or empty map gives an empty string.
	/// </summary>
	public static string GetTextFromCardIdList(Dictionary<Card.ID, int> cardIdList) {
		if (cardIdList == null)
			return string.Empty;
		if (cardIdList.Count <= 0)
			return string.Empty;
		var text = string.Empty;
		var separator = string.Empty;
		foreach (var key in cardIdList.Keys) {
			text += separator + (int)key;
			separator = ",";
			text += separator + cardIdList[key];
		}

		return text;
	}

	/// <summary>
	/// Reverses GetTextFromCardIdList and replaces all counts. A trailing unpaired token is skipped
	/// by the i+1 bound, and an empty string leaves the map empty. A non-numeric token makes
	/// int.Parse throw, and a repeated ID makes Add throw; both happen after the map has been
	/// cleared.
	/// </summary>
	public static void SetCardListText(string text) {
		var cardListStr = text.Split(',');
		cardIdList.Clear();
		for (int i=0; i+1<cardListStr.Length; i+=2) {
			var key = cardListStr[i];
			var value = cardListStr[i+1];
			cardIdList.Add((Card.ID)int.Parse(key), int.Parse(value));
		}
		// Display order sorted by the enum's numeric value; StartSelector draws cards in this
		// order.
		cardIdListSorted = new List<Card.ID>(cardIdList.Keys);
		cardIdListSorted.Sort();
	}

	/// <summary>
	/// Returns copies, so callers cannot change the selector's state through them.
	/// </summary>
	public static Dictionary<Card.ID, int> GetCardIdList() {
		return new Dictionary<Card.ID, int>(cardIdList);
	}

	public static List<Card.ID> GetCardIdListSorted() {
		return new List<Card.ID>(cardIdListSorted);
	}

	/// <summary>
	/// Recreates every card object and resets the scroll to the top. Cards that pass CanGet are
	/// flagged selectable; the others are still listed.
	/// </summary>
	public static void InitCardIdList(Dictionary<Card.ID, int> cardIdList, List<Card.ID> cardIdListSorted) {
		sbarValue = 0.0f;

		cardList.Clear();
		foreach (var id in cardIdListSorted) {
			var card = CardFactory.CreateCard(id, CardGlobal.langage, null, null);
			if (CanGet(card)) {
				card.isSelector = true;
			}
			cardList.Add(card);
		}
	}

	/// <summary>
	/// Works like InitCardIdList, but builds one card for each ID from Start up to, but not
	/// including, Max.
	/// </summary>
	private static void InitCardIdListAll() {
		sbarValue = 0.0f;

		cardList.Clear();
		for (Card.ID i=Card.ID.Start; i<Card.ID.Max; ++i) {
			var card = CardFactory.CreateCard(i, CardGlobal.langage, null, null);
			if (CanGet(card)) {
				card.isSelector = true;
			}
			cardList.Add(card);
		}
	}

	/// <summary>
	/// num may be negative and the result is clamped at zero: a count of 1 with num -3 becomes 0.
	/// The ID must already be a key, or the indexer throws KeyNotFoundException.
	/// </summary>
	public static void AddCardNum(Card.ID id, int num) {
		var count = cardIdList[id];
		count += num;
		if (count < 0) {
			count = 0;
		}
		cardIdList[id] = count;
	}

	/// <summary>
	/// In online play the slide animation is broadcast before the local player takes the card.
	/// EndSelector then closes or reopens the screen before the tutorial step starts.
	/// </summary>
	private static void OnButtonGetSupply(Card card) {
		if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) {
			GlobalRPC.SlideCardRPC(card.id, SlideTextureManager.TYPE.BOTTOM_TO_TOP, false);
		}
		CardGlobal.playerDataOwn.GetSupply(card.id, false);
		EndSelector();

		GameTutorialSystem.StartTutorial_GetCard();
	}

	/// <summary>
	/// Same sequence as OnButtonGetSupply, but it calls GetRemodel and starts no tutorial.
	/// </summary>
	private static void OnButtonGetRemodel(Card card) {
		if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) {
			GlobalRPC.SlideCardRPC(card.id, SlideTextureManager.TYPE.BOTTOM_TO_TOP, false);
		}
		CardGlobal.playerDataOwn.GetRemodel(card.id);
		EndSelector();

	}

	/// <summary>
	/// Same sequence as OnButtonGetSupply, but it calls GetSupplyToOpponentHand and starts no
	/// tutorial.
	/// </summary>
	private static void OnButtonPresentForYou(Card card) {
		if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) {
			GlobalRPC.SlideCardRPC(card.id, SlideTextureManager.TYPE.BOTTOM_TO_TOP, false);
		}
		CardGlobal.playerDataOwn.GetSupplyToOpponentHand(card.id);
		EndSelector();

	}

	/// <summary>
	/// LookOnly marks nothing, PresentForYou marks every card, and the other types require getMax
	/// to reach the card's total cost.
	/// </summary>
	public static bool CanGet(Card card) {
		if (type == Type.LookOnly) {
			return false;
		}
		else if (type == Type.PresentForYou) {
			return true;
		}
		else {
			return getMax >= card.totalGetCost;
		}
	}

	/// <summary>
	/// Returns false for an ID that is not listed, so an absent card is not counted as exhausted;
	/// only a stored count of exactly 0 returns true.
	/// </summary>
	public static bool IsCardZero(Card.ID id) {
		if (!cardIdList.ContainsKey(id)) {
			return false;
		}
		return cardIdList[id] == 0;
	}
}
