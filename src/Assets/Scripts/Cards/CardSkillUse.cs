/*
 * Decides whether a card's skill may be used and carries it out. UseSkill stores the card and
 * skill in static fields, sends a slide animation over RPC and pays any cost. For targeted skills
 * it installs a callback on TargetSelector and starts a selection, and that callback later reads
 * useCard.param as the amount. Fling takes two selections, first a sacrifice from the user's own
 * field and then a damage target, and mode records which step is pending. UseSkill does not repeat
 * the checks in CanUseSkill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// スキル使用処理のある場所
public class CardSkillUse
{
	//========================================
	# region ■列挙型
	//========================================
	/// <summary>
	/// モード
	/// </summary>
	public enum Mode {
		None,					// それ以外
		FlingSacrifice,			// 投げ飛ばしのコスト処理
		FlingDamage,			// 投げ飛ばしの効果処理
	}

	#endregion ■列挙型

	//========================================
	# region ■Static変数
	//========================================
	/// <summary>
	/// 使用するカードスキルのモード
	/// </summary>
	static Mode mode = Mode.None;

	/// <summary>
	/// 使用するカードスキル
	/// </summary>
	static Card useCard;
	/// <summary>
	/// Shared with the selection callbacks, which run after UseSkill has returned.
	/// </summary>
	static Card.Skill useSkill;
	#endregion ■Static変数

	//========================================
	# region ■公開メソッド static
	//========================================
	/// <summary>
	/// モード取得
	/// </summary>
	public static Mode GetMode()
	{
		return mode;
	}

	/// <summary>
	/// スキル使用可能かどうか
	/// </summary>
	public static bool CanUseSkill(Card card, Card.Skill skill)
	{
		// 矢撃ち
		if(skill.id == Card.SkillID.Arrow) {
			// A card with isSummonDrank set can use this skill only if it also has SpeedAssult.
			// Arrow, SecondSlash, CatLuck, Recycling and IceLock all repeat this rule.
			if(card.isSummonDrank && card.IsExistSkill(Card.SkillID.SpeedAssult) == false) {
				return false;
			}
			if(card.isTap) {
				return false;
			}
			// param2 counts the remaining uses. UseSkill lowers it by one each time, so at zero
			// the skill is spent.
			if(skill.param2 <= 0) {
				return false;
			}
			return true;
		}
		// 魔力撃
		else if(skill.id == Card.SkillID.Magicbolt) {
			// param2 is the mana cost here. With 5 mana and a cost of 3 this passes, and UseSkill
			// leaves 2.
			if(card.controller.mana < skill.param2) {
				return false;
			}
			return true;
		}
		// 投げ飛ばし
		else if(skill.id == Card.SkillID.Fling) {
			// The count includes the user, which UseSkill takes out of the choices, so at least
			// two field cards are needed.
			if(card.controller.field.GetCardNum() <= 1) {
				// 自分以外の使い魔がいない
				return false;
			}
			return true;
		}
		// 二段斬り
		else if(skill.id == Card.SkillID.SecondSlash) {
			if(card.isSummonDrank && card.IsExistSkill(Card.SkillID.SpeedAssult) == false) {
				return false;
			}
			// Unlike the other skills, SecondSlash requires the card to be tapped already, and
			// UseSkill untaps it.
			if(card.isTap == false) {
				return false;
			}
			return true;
		}
		// 猫幸運
		else if(skill.id == Card.SkillID.CatLuck) {
			if(card.isSummonDrank && card.IsExistSkill(Card.SkillID.SpeedAssult) == false) {
				return false;
			}
			if(card.isTap) {
				return false;
			}
			return true;
		}
		// 再利用
		else if(skill.id == Card.SkillID.Recycling) {
			if(card.isSummonDrank && card.IsExistSkill(Card.SkillID.SpeedAssult) == false) {
				return false;
			}
			if(card.isTap) {
				return false;
			}
			// Passes if any one of hand, deck or garbage holds a card.
			if(card.controller.hand.GetCardNum() == 0 && card.controller.deck.GetCardNum() == 0 && card.controller.garbage.GetCardNum() == 0) {
				// 戻せるカードが無い
				return false;
			}
			return true;
		}
		// 氷獄陣
		else if(skill.id == Card.SkillID.IceLock) {
			if(card.isSummonDrank && card.IsExistSkill(Card.SkillID.SpeedAssult) == false) {
				return false;
			}
			if(card.isTap) {
				return false;
			}
			return true;
		}

		// Any skill id not handled above cannot be used.
		return false;
	}

	/// <summary>
	/// スキル使用
	/// </summary>
	public static void UseSkill(Card card, Card.Skill skill)
	{
		useCard = card;
		useSkill = skill;

		// 対象がプレイヤーとなるカード使用時は、使用者に関わらず自分を経由させておく（ネットワーク時）
		// 自分の使用なら右から左へ。相手の使用なら左から右へアニメーション。
		if(useCard.controller == CardGlobal.playerDataOwn) {
			if(GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) {
				// ネットワーク
				GlobalRPC.SlideCardRPC(useCard.id, SlideTextureManager.TYPE.RIGHT_TO_LEFT, false);
			}
		}else {
			// The opponent's use always sends a left-to-right slide.
			GlobalRPC.SlideCardRPC(useCard.id, SlideTextureManager.TYPE.LEFT_TO_RIGHT, false);
		}

		// 矢撃ち
		if(useSkill.id == Card.SkillID.Arrow) {
			useCard.Tap();

			// 回数制スキルのパラメータ更新
			useSkill.param2--;
			// Sends the updated use count so the other side sees the same remaining uses.
			GlobalRPC.SetCardSkillParamRPC(useCard.guid, useSkill);

			TargetSelector.onSelect = OnSelectAddDamage;
			TargetSelector.StartSelector(TargetSelector.Player.All, TargetSelector.PlayerField.All, false, null);
		}
		// 魔力撃
		else if(useSkill.id == Card.SkillID.Magicbolt) {
			// コスト
			useCard.controller.mana -= useSkill.param2;
			// Own mana goes out through SetOpponentManaRPC and the opponent's through
			// SetOwnManaRPC, swapping sides for the receiving end.
			if(useCard.controller == CardGlobal.playerDataOwn) {
				// ネットワーク
				GlobalRPC.SetOpponentManaRPC(useCard.controller.mana);
			}else if(useCard.controller == CardGlobal.playerDataOpponent) {
				// ネットワーク
				GlobalRPC.SetOwnManaRPC(useCard.controller.mana);
			}

			TargetSelector.onSelect = OnSelectAddDamageWithEffect;
			TargetSelector.StartSelector(TargetSelector.Player.All, TargetSelector.PlayerField.All, false, null);
		}
		// 投げ飛ばし
		else if(useSkill.id == Card.SkillID.Fling) {
			// Set before the selector starts, so GetMode reports that the pending pick is the
			// sacrifice.
			mode = Mode.FlingSacrifice;

			// 自分以外のカードを選ばせる
			List<Card> list = useCard.controller.field.GetCardList();
			// Removes the user so it cannot sacrifice itself.
			list.Remove(useCard);

			TargetSelector.onSelect = OnSelectFling;
			TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.List, true, list);
		}
		// 二段斬り
		else if(useSkill.id == Card.SkillID.SecondSlash) {
			// SecondSlash has no other cost: it untaps the card and then deals damage like Arrow.
			useCard.Untap();

			TargetSelector.onSelect = OnSelectAddDamage;
			TargetSelector.StartSelector(TargetSelector.Player.All, TargetSelector.PlayerField.All, false, null);
		}
		// 猫幸運
		else if(skill.id == Card.SkillID.CatLuck) {
			useCard.Tap();
			// CatLuck needs no target; it adds mana equal to the card's param right away.
			useCard.controller.AddMana(useCard.param);
		}
		// 再利用
		else if(skill.id == Card.SkillID.Recycling) {
			useCard.Tap();
			useCard.controller.DealCardDeckToHand();
			// Draws one card into hand, then asks the player to pick one hand card to send back to
			// the market.
			HandSelector.StartSelector(HandSelector.Type.BackToMarket, 1, false);
		}
		// 氷獄陣
		else if(skill.id == Card.SkillID.IceLock) {
			useCard.Tap();

			TargetSelector.onSelect = OnSelectAddIcePickled;
			// Player.None limits IceLock to field cards.
			TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All, false, null);
		}
	}

	//--------------------
	// 対象選択時のコールバックメソッド
	//--------------------
	/// <summary>
	/// ダメージを与える（対象選択時）
	/// </summary>
	/// <param name="selected"></param>
	/// <param name="selectedCard"></param>
	public static void OnSelectAddDamage(TargetSelector.Selected selected, Card selectedCard)
	{
		// Resetting here also ends Fling's second step, because that step reuses this callback.
		mode = Mode.None;

		if(selected == TargetSelector.Selected.PlayerOwn) {
			CardGlobal.playerDataOwn.AddDamage(useCard.param);
		}else if(selected == TargetSelector.Selected.PlayerOpponent) {
			CardGlobal.playerDataOpponent.AddDamage(useCard.param);
		}else if(selected == TargetSelector.Selected.Card) {
			// The amount comes from the using card's param, not from the skill.
			selectedCard.AddDamage(useCard.param, useCard, null);
		}
	}

	/// <summary>
	/// ダメージを与えつつ、エフェクトもかける
	/// </summary>
	public static void OnSelectAddDamageWithEffect(TargetSelector.Selected selected, Card selectedCard)
	{
		if(selected == TargetSelector.Selected.PlayerOwn) {
			CardGlobal.playerDataOwn.AddDamage(useCard.param);
		}else if(selected == TargetSelector.Selected.PlayerOpponent) {
			CardGlobal.playerDataOpponent.AddDamage(useCard.param);
		}else if(selected == TargetSelector.Selected.Card) {
			selectedCard.AddDamage(useCard.param, useCard, null);
		}

		// エフェクト
		GlobalRPC.AddFireEffectCardByCardRPC(useCard, selected, selectedCard, useCard.param);
	}
	
	/// <summary>
	/// 投げ飛ばし（対象選択時）
	/// </summary>
	public static void OnSelectFling(TargetSelector.Selected selected, Card selectedCard)
	{
		if(selected == TargetSelector.Selected.Card) {
			// 使い魔を選んだので生け贄として捨てる
			useCard.controller.SacrificeCard(selectedCard);

			// After the sacrifice, mode moves to the damage step, and a second selection reuses
			// OnSelectAddDamage.
			mode = Mode.FlingDamage;

			// ダメージ
			TargetSelector.onSelect = OnSelectAddDamage;
			TargetSelector.StartSelector(TargetSelector.Player.All, TargetSelector.PlayerField.All, false, null);

		}else if(selected == TargetSelector.Selected.PlayerOpponent) {
			// Choosing the opponent player here only logs; no sacrifice or damage follows.
			DebugUtils.Log("エラー：投げ飛ばしのコストで使い魔以外を選んだ");
		}
	}

	/// <summary>
	/// スキルを付加（対象選択時）
	/// </summary>
	public static void OnSelectAddIcePickled(TargetSelector.Selected selected, Card selectedCard)
	{
		mode = Mode.None;
		
		if(selected == TargetSelector.Selected.PlayerOwn) {
		}else if(selected == TargetSelector.Selected.PlayerOpponent) {
		}else if(selected == TargetSelector.Selected.Card) {
			// The frozen duration or strength is the using card's param. It is applied locally and
			// then sent to the other side by the next line.
			selectedCard.AddSkill(new Card.Skill(Card.SkillID.IcePickled, useCard.param));
			GlobalRPC.AddCardSkillWithParamRPC(selectedCard.guid, Card.SkillID.IcePickled, useCard.param);	// 氷漬け相手にもスキル付与
		}
	}

	#endregion ■公開メソッド static
}
