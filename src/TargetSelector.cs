/*
 * Runs a static, modal target pick over the two players and the cards in play. StartSelector
 * clears the last result and flags which players and cards may be picked. Update, called each
 * frame, hit-tests a left click against those flags and ends the selection. It reports the result
 * through onSelect, or through onSelectAntiMagicField after spending one charge of the picked
 * card's AntiMagicField skill. EndSelector clears every flag and gives hand control back, and
 * ForceEndSelector picks the first flagged card without a click.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ターゲットセレクター.TargetSelector
/// </summary>
public class TargetSelector {
	public static bool isFocus;

	private static Player selectorPlayer;
	private static PlayerField selectorPlayerField;

	/// <summary>
	/// selectedCard is set only for Selected.Card and stays null when a player is picked.
	/// </summary>
	public delegate void OnSelect(Selected selected, Card selectedCard);

	public static Selected selected;
	public static Card selectedCard;
	/// <summary>
	/// StartSelector does not clear onSelect, so it keeps the last handler until replaced;
	/// onSelectAntiMagicField is cleared on each start.
	/// </summary>
	public static OnSelect onSelect;
	public static OnSelect onSelectAntiMagicField;

	public enum Player {
		None,
		All,
		Own,
		Opponent,
	}

	public enum PlayerField {
		None,
		All,
		Own,
		Opponent,
		List,
	}

	public enum Selected {
		None,
		PlayerOwn,
		PlayerOpponent,
		Card,
	}

	/// <summary>
	/// Starts the selector.
	/// </summary>
	/// <param name="_selectorPlayer">_selector player.</param>
	/// <param name="_selectorPlayerField">_selector player field.</param>
	public static void StartSelector(Player _selectorPlayer, PlayerField _selectorPlayerField, bool forceSelectable=false, List<Card> _selectorPlayerFieldList=null) {
		isFocus = true;

		selected = Selected.None;
		selectedCard = null;
		onSelectAntiMagicField = null;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.SelectTarget);
		// Hand input stays off during the pick; EndSelector turns it back on.
		CardGlobal.playerDataOwn.hand.isControl = false;

		selectorPlayer = _selectorPlayer;
		if (selectorPlayer == Player.All) {
			CardGlobal.playerDataOwn.isSelector = true;
			CardGlobal.playerDataOpponent.isSelector = true;
		}
		else if (selectorPlayer == Player.Own) {
			CardGlobal.playerDataOwn.isSelector = true;
			CardGlobal.playerDataOpponent.isSelector = false;
		}
		else if (selectorPlayer == Player.Opponent) {
			CardGlobal.playerDataOwn.isSelector = false;
			CardGlobal.playerDataOpponent.isSelector = true;
		}

		selectorPlayerField = _selectorPlayerField;
		if (selectorPlayerField == PlayerField.All) {
			var list = CardGlobal.playerDataOwn.field.GetCardList();
			foreach (var card in list) {
                if (!card.IsSelectable() && !forceSelectable)
                    continue;
				card.isSelector = true;
			}
			list = CardGlobal.playerDataOpponent.field.GetCardList();
			foreach (var card in list) {
                if (!card.IsSelectable() && !forceSelectable)
                    continue;
				card.isSelector = true;
			}
		}
		else if (selectorPlayerField == PlayerField.Own) {
			var list = CardGlobal.playerDataOwn.field.GetCardList();
			foreach (var card in list) {
                if (!card.IsSelectable() && !forceSelectable)
                    continue;
				card.isSelector = true;
			}
		}
		else if (selectorPlayerField == PlayerField.Opponent) {
			var list = CardGlobal.playerDataOpponent.field.GetCardList();
			foreach (var card in list) {
                if (!card.IsSelectable() && !forceSelectable)
                    continue;
				card.isSelector = true;
			}
		}
		else if (selectorPlayerField == PlayerField.List) {
			foreach (var card in _selectorPlayerFieldList) {
                if (!card.IsSelectable() && !forceSelectable)
                    continue;
				card.isSelector = true;
			}
		}
	}

	/// <summary>
	/// Ends the selector.
	/// </summary>
	public static void EndSelector() {
		// The guard makes a second call do nothing, since Update and ForceEndSelector both end the
		// selection.
		if (!isFocus) return;

		isFocus = false;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);
		CardGlobal.playerDataOwn.hand.isControl = true;

		CardGlobal.playerDataOwn.isSelector = false;
		CardGlobal.playerDataOpponent.isSelector = false;

		// Clears the flag on every card the manager lists, not only the ones StartSelector marked.
		var list = CardManager.GetCardList();
		foreach (Card card in list){
			card.isSelector = false;
		}
	}

	/// <summary>
	/// 強制的にセレクターを終了し、セレクター下の先頭のカードの効果を発揮します。
	/// </summary>
	public static void ForceEndSelector() {
		if (!isFocus) return;

		// Takes the first flagged card in CardManager's order and skips the anti-magic handling
		// done in Update. If no card is flagged, the selection ends with no callback and selected
		// unchanged.
		foreach (var card in CardManager.GetCardList()) {
			if (!card.isSelector) continue;
			// As in Update, the selector is already closed when the callback runs.
			EndSelector();
			selected = Selected.Card;
			selectedCard = card;
			if (onSelect != null) {
				onSelect(selected, selectedCard);
			}
			return;
		}
		EndSelector();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public static void Update() {
		var pos = GUIHelper.GetMousePosition();
		var mouseX = pos.x;
		var mouseY = pos.y;

		// selected starts as None from StartSelector; a click that hits nothing leaves it None and
		// the selection stays open.
		if (isFocus && Input.GetMouseButtonDown(0)) {

			if (CardGlobal.playerDataOwn.isSelector && CardGlobal.playerDataOwn.IsCollisionToPoint(mouseX, mouseY)) {
				selected = Selected.PlayerOwn;
			}
			else if (CardGlobal.playerDataOpponent.isSelector && CardGlobal.playerDataOpponent.IsCollisionToPoint(mouseX, mouseY)) {
				selected = Selected.PlayerOpponent;
			}
			// Cards are tested after players, so a card under the cursor wins over a player; the
			// first hit in list order is taken.
			var list = CardManager.GetCardList();
			foreach (Card card in list) {
				if (card.isSelector && card.IsCollisionToPoint(mouseX, mouseY)) {
					selected = Selected.Card;
					selectedCard = card;
					break;
				}
			}

			if (selected != Selected.None) {
				// Ending first clears all flags before either callback runs.
				EndSelector();

				var seId = SE.ID.Click;
				// A picked card with AntiMagicField absorbs the pick: one charge is spent and
				// onSelectAntiMagicField is called instead of onSelect. Picking a player never
				// takes this path.
				if (selected == Selected.Card && selectedCard.IsExistSkill(Card.SkillID.AntiMagicField)) {
					// 対象カードから防魔スキルを減らす
					seId = SE.ID.AntiMagicFieldEffect;
					foreach (var skill in selectedCard.GetSkillAll()) {
						if (skill.id == Card.SkillID.AntiMagicField) {
							// A param of 3 drops to 2 and is synced. At 1 or less the skill is
							// removed both locally and over RPC.
							if (skill.param > 1) {
								skill.param--;
								GlobalRPC.SetCardSkillParamRPC(selectedCard.guid, skill);
							}
							else {
								skill.param = 0;
								selectedCard.RemoveSkill(skill.id);
								GlobalRPC.RemoveCardSkillRPC(selectedCard.guid, skill.id);
							}
						}
					}
					if (onSelectAntiMagicField != null) {
						onSelectAntiMagicField(selected, selectedCard);
					}
				}
				else {
					if (onSelect != null) {
						onSelect(selected, selectedCard);
					}
				}
				// The sound plays locally and through the RPC; the anti-magic sound replaces the
				// click when a charge was spent.
				SE.Play(seId);
				GlobalRPC.PlaySERPC(seId);
			}
		}
	}

	/// <summary>
	/// Draw this instance.
	/// </summary>
	public static void Draw() {
		// The prompt is centred on the screen and shown only while a pick is active.
		if (isFocus) {
			GUIHelper.LabelOutline(GUIHelper.GetScreenAreaRect().center, CardStrings.GetString(CardStrings.ID.対象を選択してください, CardGlobal.langage), 30, Color.white, Color.black, GUIHelper.TextAlign.Center);
		}
	}
}
