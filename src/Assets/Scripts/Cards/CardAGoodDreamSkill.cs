/*
 * Runs the start-of-turn tap effect once per card. Execute marks the card done, then either opens
 * the target selector for the local player or lets the CPU side tap the local player's strongest
 * untapped card. Both selector callbacks end in Finish, which hands control back through the
 * onFinish that Execute stored.
 */
using System;
using UnityEngine;


// 良い夢を（ターン開始時に使い魔1体をタップする）
public class CardAGoodDreamSkill
{
	static Action onFinish;

	/// <summary>
	/// 実行できるかどうか（毎フレーム呼ばれる）
	/// </summary>
	public static bool IsCanExecute(Card card)
	{
		if(card.IsExistSkill(Card.SkillID.AGoodDream) == false) {
			return false;
		}
		if(card.IsExistSkill(Card.SkillID.AGoodDreamDone)) {
			return false;
		}
		return card.controller != null && card.controller.field.IsExistCard(card);
	}

	/// <summary>
	/// 実行
	/// </summary>
	public static void Execute(Card card, Action _onFinish)
	{
		// 良い夢定着済み
		card.AddSkillInTurn(new Card.Skill(Card.SkillID.AGoodDreamDone));
		// With the done marker in place, IsCanExecute returns false for this card, so the
		// per-frame check does not start the effect a second time.
		GlobalRPC.AddCardSkillInTurnRPC(card.guid, Card.SkillID.AGoodDreamDone);

		if(card.controller == CardGlobal.playerDataOwn) {
			onFinish = _onFinish;
			GameScreen.isSelectAGoodDream = true;

			TargetSelector.onSelect = OnSelectTap;
			TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All, false, null);
			TargetSelector.onSelectAntiMagicField = OnSelectAntiMagicField;
		}else {
			// CPUは相手の一番攻撃力の高い使い魔をタップする
			Card maxStCard = null;
			foreach(Card fieldCard in CardGlobal.playerDataOwn.field.GetCardList()) {
				// Cards already tapped or carrying AntiMagicField are never chosen; if none
				// remain, nothing is tapped and the callback still runs.
				if(fieldCard.isTap || fieldCard.IsExistSkill(Card.SkillID.AntiMagicField)) {
					continue;
				}
				// Strict comparison keeps the first card found among equal totalSt.
				if(maxStCard == null || maxStCard.totalSt < fieldCard.totalSt) {
					maxStCard = fieldCard;
				}
			}
			if(maxStCard != null) {
				maxStCard.Tap();
			}
			_onFinish();
		}
	}

	/// <summary>
	/// タップする（対象選択時）
	/// </summary>
	static void OnSelectTap(TargetSelector.Selected selected, Card selectedCard)
	{
		// 強制終了時はセレクターが残っている
		TargetSelector.EndSelector();

		if(selected == TargetSelector.Selected.Card && (CardGlobal.playerDataOwn.field.IsExistCard(selectedCard) || CardGlobal.playerDataOpponent.field.IsExistCard(selectedCard))) {
			selectedCard.Tap();
		}

		Finish();
	}

	/// <summary>
	/// 打ち消された（対象選択時）
	/// </summary>
	static void OnSelectAntiMagicField(TargetSelector.Selected selected, Card selectedCard)
	{
		Finish();
	}

	static void Finish()
	{
		// onFinish is cleared before the call, so a callback that starts a new selection keeps the
		// onFinish it sets.
		Action callback = onFinish;
		onFinish = null;
		GameScreen.isSelectAGoodDream = false;

		callback();
	}
}
