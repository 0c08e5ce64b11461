/*
 * Runs the start-of-turn sacrifice for one card. Execute marks it done, then deals card.param
 * damage to its controller when no other eligible creature exists. Otherwise the local player
 * picks one through the target selector, or the CPU side takes its weakest. The static fields
 * carry the controller, the candidate list and the completion callback from Execute to
 * OnSelectSacrifice, which clears them before calling back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// 蒼炎の悪魔（ターン開始時に使い魔を生贄に捧げる）
public class CardBlueFireDemonSkill
{
	static NetworkPlayerData controller;
	static List<Card> sacrificeList;
	static Action onFinish;

	/// <summary>
	/// 実行できるかどうか
	/// </summary>
	public static bool IsCanExecute(Card card)
	{
		if(card.IsExistSkill(Card.SkillID.BlueFireDemon) == false) {
			return false;
		}
		if(card.IsExistSkill(Card.SkillID.BlueFireDemonDone)) {
			return false;
		}
		return card.controller != null && card.controller.field.IsExistCard(card);
	}

	/// <summary>
	/// 実行
	/// </summary>
	public static void Execute(Card card, Action _onFinish)
	{
		NetworkPlayerData cardController = card.controller;

		// 蒼炎の悪魔でない自分の使い魔
		List<Card> list = new List<Card>();
		foreach(Card fieldCard in cardController.field.GetCardList()) {
			// Candidates are the controller's other field cards, leaving out every card with the
			// BlueFireDemon id.
			if(fieldCard != card && fieldCard.id != Card.ID.BlueFireDemon) {
				list.Add(fieldCard);
			}
		}

		// 生贄済み
		card.AddSkillInTurn(new Card.Skill(Card.SkillID.BlueFireDemonDone));
		GlobalRPC.AddCardSkillInTurnRPC(card.guid, Card.SkillID.BlueFireDemonDone);

		if(list.Count == 0) {
			// 捧げる使い魔がいないのでダメージ
			cardController.AddDamage(card.param);
			_onFinish();
			return;
		}

		if(cardController == CardGlobal.playerDataOwn) {
			controller = cardController;
			sacrificeList = list;
			onFinish = _onFinish;
			GameScreen.isSelectSacrifice = true;

			TargetSelector.onSelect = OnSelectSacrifice;
			TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.List, true, list);
			// The anti-magic-field result also comes to OnSelectSacrifice, where it is handled
			// like a pick that is not a candidate.
			TargetSelector.onSelectAntiMagicField = OnSelectSacrifice;
		}else {
			// CPUは一番弱い使い魔を捧げる
			Card minCard = null;
			foreach(Card fieldCard in list) {
				// Weakest means the lowest totalSt + totalHp; ties keep the first card found.
				if(minCard == null || minCard.totalSt + minCard.totalHp > fieldCard.totalSt + fieldCard.totalHp) {
					minCard = fieldCard;
				}
			}
			cardController.SacrificeCard(minCard);
			GlobalRPC.PlaySERPC(SE.ID.Death);
			_onFinish();
		}
	}

	/// <summary>
	/// 生贄（対象選択時）
	/// </summary>
	static void OnSelectSacrifice(TargetSelector.Selected selected, Card selectedCard)
	{
		// 強制終了時はセレクターが残っている
		TargetSelector.EndSelector();

		// An invalid pick falls back to the first candidate still on the field; if none remains,
		// nothing is sacrificed and the callback still runs.
		if(selected != TargetSelector.Selected.Card || sacrificeList.Contains(selectedCard) == false || controller.field.IsExistCard(selectedCard) == false) {
			selectedCard = null;
			foreach(Card card in sacrificeList) {
				if(controller.field.IsExistCard(card)) {
					selectedCard = card;
					break;
				}
			}
		}

		if(selectedCard != null) {
			controller.SacrificeCard(selectedCard);
			GlobalRPC.PlaySERPC(SE.ID.Death);
		}

		Action callback = onFinish;
		controller = null;
		sacrificeList = null;
		onFinish = null;
		GameScreen.isSelectSacrifice = false;

		callback();
	}
}
