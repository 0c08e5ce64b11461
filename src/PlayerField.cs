/*
 * Keeps the ordered list of cards in one player's row and lays them out left to right from pos,
 * easing each card's position, rotation and alpha toward a target every frame. Update reads the
 * mouse once per frame. Depending on which selection mode is on, it toggles attackers, drags
 * blockers onto opponent attackers, or picks the combat damage order, and it mirrors each change
 * through a GlobalRPC call. Draw reuses mouseOverNo, selectNo and cardOpponentMouseOver from the
 * latest Update and draws hovered and dragged cards after the rest. A Start method turns a mode
 * on, and the OK button in Draw calls the matching End method, which advances the step for this
 * side or the opponent according to isControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PlayerField
{
	// 変数
	public const float SLOT_WIDTH = 128f;
	public const float SLOT_HEIGHT = 180f;
	public const float SLOT_TO_SLOT_MARGIN = 5f;
	public const float SLOT_NUM = 6f;
	public const float WIDTH = 793f;
	/// <summary>
	/// Added to the row's y for a hovered card, so the card is shifted 20 units from its slot line.
	/// </summary>
	public const float MOUSE_OVER_OFFSET_Y = -20f;
	/// <summary>
	/// Sentinel for mouseOverNo and selectNo; every use of them as a cardList index checks against
	/// it first.
	/// </summary>
	public const int SLOT_NO_NULL = -1;

	private List<Card> cardList = new List<Card>();
	public NetworkPlayerData owner;
	public Vector2 pos = new Vector2(); // フィールド上部の座標位置(フィールドの左下隅の座標）
	public bool isControl = false; // このプレイヤー自身のか（操作できるフィールドか）
	/// <summary>
	/// Drag state for the blocker mode: selectOffset is the card position minus the mouse at grab
	/// time, so the card keeps the same offset from the pointer while dragged.
	/// </summary>
	private Vector2 mouseOverPos;
	private Vector2 selectPos;
	private Vector2 selectOffset;
	/// <summary>
	/// Index into cardList, reset every Update and set only in a selector mode while nothing is
	/// being dragged.
	/// </summary>
	private int mouseOverNo = SLOT_NO_NULL;
	private int selectNo = SLOT_NO_NULL;
	/// <summary>
	/// Set only on the field without control, while the player's own field is choosing blockers; it
	/// marks the attacker under the mouse so it lifts.
	/// </summary>
	private Card cardOpponentMouseOver;
	/// <summary>
	/// Update tests these in the order attacker, blocker, damage order, so if more than one is set
	/// only the first one handles clicks.
	/// </summary>
	private bool isAttackerSelector = false;
	private bool isBlockerSelector = false;
	private bool isCombatDamageOrderSelector = false;

	// コンストラクタ
	public PlayerField()
	{
	}

	// カードを追加する
	public void AddCard(Card card)
	{
		// A null card is ignored; otherwise the card joins the end of the row and its controller
		// becomes this field's owner.
		if(card != null)
		{
			cardList.Add(card);
			card.controller = owner;

			// 飛行クリーチャーのアロー数を補正する
			foreach(Card.Skill skill in card.GetSkillAll())
			{
				if(skill.id == Card.SkillID.Arrow)
				{
					// Each Arrow skill has param2 reset to param3, and the same skill is sent by
					// RPC so the other side holds the same values.
					skill.param2 = skill.param3;
					GlobalRPC.SetCardSkillParamRPC(card.guid, skill);
				}
			}
		}
	}

	// カードを削除する
	public void RemoveCard(int slotNo)
	{
		// The index must exist or List throws; the card's controller is cleared before it leaves
		// the list.
		Card c = cardList[slotNo];
		if(c != null)
		{
			c.controller = null;
		}

		cardList.RemoveAt(slotNo);
	}

	public void RemoveCard(Card _card)
	{
		foreach(Card card in cardList)
		{
			if(_card == card)
			{
				if(card != null)
				{
					card.controller = null;
				}
				
				// The break is required: removing from the list inside foreach would make the next
				// step of the enumerator throw InvalidOperationException.
				cardList.Remove(card);
				break;
			}
		}
	}

	public void RemoveCard(string guid)
	{
		foreach(Card card in cardList)
		{
			// Null entries are skipped; only the first card with a matching guid is removed.
			if(card != null && card.guid == guid)
			{
				card.controller = null;
				cardList.Remove(card);
				break;
			}
		}
	}

	// 全てのカードを削除する
	public void RemoveAllCard()
	{
		// Unlike the RemoveCard overloads, this leaves each card's controller as it was.
		cardList.Clear();
	}


	// このフィールドにあるカードの数を取得する
	public int GetCardNum()
	{
		return cardList.Count;
	}

	// 捲れるカードの数を数える
	public int GetSelectableCardNum()
	{
		// Counts cards whose IsSelectable is true; an empty row gives 0.
		int num = 0;

		foreach(Card card in cardList)
		{
			if(card.IsSelectable() == true)
			{
				num++;
			}
		}

		return num;
	}


	// 指定位置のカードをセットする
	public void SetCard(int slotNo, Card card)
	{
		// Replaces the card at an existing index without touching either card's controller.
		cardList[slotNo] = card;
	}

	// 指定位置のカードを取得する
	public Card GetCard(int slotNo)
	{
		return cardList[slotNo];
	}

	// GUIDのカードを取得する
	public Card GetCard(string guid)
	{
		// Returns the first match in row order, or null when no card has that guid.
		for(int i = 0; i < cardList.Count; i++)
		{
			Card card = cardList[i];
			if(card.guid == guid)
			{
				return card;
			}
		}

		return null;
	}

	// 指定したマウス位置にカードがあるか調べて、あればそのカードを返す
	public Card GetCard(float x, float y)
	{
		// Scans from the last card back because Draw draws in index order, so where cards overlap
		// the topmost one is found first.
		for(int i = cardList.Count - 1; i >= 0; i--)
		{
			Card card = cardList[i];
			if(card.IsCollisionToPoint(x, y) == true)
			{
				return card;
			}
		}
		
		return null;
	}

	// フィールドのカードリストを取得する
	public List<Card> GetCardList()
	{
		// Returns a new list, so adding or removing on it does not change the field, though the
		// Card objects are shared.
		return new List<Card>(cardList);
	}

	// 指定したカードが存在するか調べる
	public bool IsExistCard(Card card)
	{
		for(int i = 0; i < cardList.Count; i++)
		{
			Card c = cardList[i];
			if(card == c)
			{
				return true;
			}
		}

		return false;
	}

	// 指定したカードIDのカードの数を数える
	public int IsExistCardNum(Card.ID id)
	{
		// Returns a count despite the name; 0 means no card with that id.
		int num = 0;

		for(int i = 0; i < cardList.Count; i++)
		{
			Card c = cardList[i];
			if(c.id == id)
			{
				num++;
			}
		}

		return num;
	}

	// 戦線に出せるカードが存在するか調べる
	public bool IsExistCanAttackCard()
	{
		// Stops at the first card that can attack; an empty row gives false.
		for(int i = 0; i < cardList.Count; i++)
		{
			Card card = cardList[i];
			if(card.CanAttack() == true)
			{
				return true;
			}
		}
		
		return false;
	}

	// ブロックできるカードが存在するか調べる
	public bool IsExistCanBlockCard(List<Card> targetList)
	{
		// True as soon as any card here can block any card in targetList; an empty targetList
		// gives false.
		for(int i = 0; i < cardList.Count; i++)
		{
			Card card = cardList[i];
			foreach(Card target in targetList)
			{
				if(card.CanBlock(target) == true)
				{
					return true;
				}
			}
		}
		
		return false;
	}

	// 更新処理
	public void Update()
	{
		Vector2 mousePos = GUIHelper.GetMousePosition();
		float mouseX = mousePos.x;
		float mouseY = mousePos.y;
		// 対戦相手のフィールドで、マウスが何か選択しているか
		cardOpponentMouseOver = null;

		// 選択しているカードを調べる
		mouseOverNo = SLOT_NO_NULL;
		// Only the field the player controls reacts to clicks; the other field only tracks hover
		// during blocker selection.
		if(isControl == true)
		{
			// In a selector mode, hover is found only while no card is being dragged and the mouse
			// is inside the row rect of WIDTH by SLOT_HEIGHT, taking the topmost card.
			if((isAttackerSelector == true) || (isBlockerSelector == true) || (isCombatDamageOrderSelector == true))
			{
				// 対象スロット位置の上にマウスが来たら
				if((selectNo == SLOT_NO_NULL) &&
				   (RectHelper.IsCollisionToPoint(new Rect(pos.x, pos.y, WIDTH, SLOT_HEIGHT), mouseX, mouseY) == true))
				{
					for(int i = cardList.Count - 1; i >= 0; i--)
					{
						Card card = cardList[i];
						if(card.IsCollisionToPoint(mouseX, mouseY) == true)
						{
							mouseOverNo = i;
							break;
						}
					}
				}
			}
			else
			{
				// Outside selector modes, on the player's own turn and while TargetSelector is not
				// focused, a click on a card with executable skills opens the CardViewer for it; a
				// click on a card without any still ends the scan.
				if(GlobalRPC.IsOwnTurn() == true)
				{
					if(TargetSelector.isFocus == false)
					{
						// 対象スロット位置の上にマウスが来たら
						if(RectHelper.IsCollisionToPoint(new Rect(pos.x, pos.y, WIDTH, SLOT_HEIGHT), mouseX, mouseY) == true)
						{
							float slotMargin = GetMargin();
							float x = pos.x + (SLOT_WIDTH + slotMargin) * (cardList.Count - 1);
							float y = pos.y + (0);
							for(int i = cardList.Count - 1; i >= 0; i--)
							{
								// このカードに触れているか?
								Card card = cardList[i];
								if((Input.GetMouseButtonDown(0) == true) && (card.IsCollisionToPoint(mouseX, mouseY) == true))
								{
									int skillNum = card.GetExecutableSkills().Count;
									if(skillNum > 0)
									{
										SE.Play(SE.ID.Click);
										
										CardViewer viewer = CardViewer.GetInstance();
										viewer.type = CardViewer.Type.ExecuteSkill;
										viewer.card = card;
										viewer.isOpen = true;
									}
									
									break;
								}
								
								x -= (SLOT_WIDTH + slotMargin);
							}
						}
					}
				}
			}

			// カードが攻撃するカードの選択中
			if(isAttackerSelector == true)
			{
				// Each click on a hovered card toggles it: an attacker is untapped, unmarked and
				// removed; any other card is tapped, marked and added only if CanAttack is true,
				// and each change is sent by RPC.
				if((Input.GetMouseButtonDown(0) == true) && (mouseOverNo != SLOT_NO_NULL))
				{
					Card target = cardList[mouseOverNo];
					if(AttackerManager.IsExistCard(target) == true)
					{
						target.Untap();
						target.SetIsSelector(false);
						AttackerManager.RemoveCard(target);

						// 通信
						GlobalRPC.RemoveCardAttackerManagerRPC(target.guid);
					}
					else
					{
						if(target.CanAttack() == true)
						{
							target.Tap();
							target.SetIsSelector(true);
							AttackerManager.AddCard(target);
							
							// 通信
							GlobalRPC.AddCardAttackerManagerRPC(target.guid);
						}
					}
				}
			}
			// カードがブロックするカードの選択中
			else if(isBlockerSelector == true)
			{
				// カードを掴む
				if((Input.GetMouseButtonDown(0) == true) && (mouseOverNo != SLOT_NO_NULL))
				{
					Card select = cardList[mouseOverNo];
					// Only an untapped card can be grabbed; its current position and the grab
					// offset are stored.
					if(select.isTap == false)
					{
						mouseOverPos = select.pos;
						
						selectNo = mouseOverNo;
						selectPos = mouseOverPos;
						selectOffset = new Vector2(mouseOverPos.x - mouseX, mouseOverPos.y - mouseY);
					}
				}
				
				// カードを離す
				if(Input.GetMouseButtonUp(0) == true)
				{
					if(selectNo != SLOT_NO_NULL)
					{
						PlayerField fieldOpponent = CardGlobal.playerDataOpponent.field;
						Card blocker = cardList[selectNo];
						// The drop target is the topmost opponent card under the mouse, or null
						// over empty space.
						Card defender = fieldOpponent.GetCard(mouseX, mouseY);

						if(blocker != null)
						{
							// A blocker already assigned is released when dropped on empty space
							// or when the two-argument IsExistCard check holds, unless the
							// attacker it blocks has Lure; dropping it on another attacker it can
							// block moves it there.
							if(BlockerManager.IsExistCard(blocker) == true)
							{
								// 離したカードが他のカードにブロックされていないか調べる
								if((defender == null) || (BlockerManager.IsExistCard(blocker, defender) == true))
								{
									Hashtable table = BlockerManager.GetCardTable();
									// BlockerManager's table is keyed by blocker and holds the
									// attacker it blocks.
									Card defenderOld = (Card)table[blocker];
									if(defenderOld.IsExistSkill(Card.SkillID.Lure) == true)
									{
										// おとり。誰かに引き寄せられているのでキャンセル不可能
										SE.Play(SE.ID.MenuDisable);
									}
									else
									{
										blocker.SetIsSelector(false);
										BlockerManager.RemoveCard(blocker);
										
										// 通信
										GlobalRPC.RemoveCardBlockerManagerRPC(blocker.guid);

										SE.Play(SE.ID.MenuDisable);
									}
								}
								else if((AttackerManager.IsExistCard(defender) == true) && (blocker.CanBlock(defender) == true))
								{
									Hashtable table = BlockerManager.GetCardTable();
									Card defenderOld = (Card)table[blocker];
									// Moving away from a Lure attacker is refused unless the new
									// attacker also has Lure.
									if((defenderOld.IsExistSkill(Card.SkillID.Lure) == true) && (defender.IsExistSkill(Card.SkillID.Lure) == false))
									{
										// おとり。誰かに引き寄せられているのでキャンセル不可能（おとり同士のブロックは変更可能）
										SE.Play(SE.ID.MenuDisable);
									}
									else
									{
										// Remove runs before Add so the blocker keeps a single
										// entry, and the RPCs go out in the same order so the
										// other side ends up the same.
										BlockerManager.RemoveCard(blocker);
										BlockerManager.AddCard(blocker, defender);

										// 通信
										GlobalRPC.RemoveCardBlockerManagerRPC(blocker.guid);
										GlobalRPC.AddCardBlockerManagerRPC(blocker.guid, defender.guid);

										SE.Play(SE.ID.Click);
									}
								}
								else if(defender != null)
								{
									SE.Play(SE.ID.MenuDisable);
								}
							}
							else
							{
								// A new blocker is assigned only when dropped on a card
								// AttackerManager holds that it can block; dropping on any other
								// card plays the disable sound.
								if((defender != null) && (AttackerManager.IsExistCard(defender) == true) && (blocker.CanBlock(defender) == true))
								{
									blocker.SetIsSelector(true);
									BlockerManager.AddCard(blocker, defender);

									// 通信
									GlobalRPC.AddCardBlockerManagerRPC(blocker.guid, defender.guid);

									SE.Play(SE.ID.Click);
								}
								else if(defender != null)
								{
									SE.Play(SE.ID.MenuDisable);
								}
							}
						}
					}

					// Cleared on every mouse release, so a drag always ends there, even when the
					// drop did nothing.
					selectNo = SLOT_NO_NULL;
				}
				
				// 選択中のカード位置を更新
				if(selectNo != SLOT_NO_NULL)
				{
					// While dragging, the card follows the mouse plus the offset kept at grab
					// time.
					selectPos = new Vector2(mouseX + selectOffset.x, mouseY + selectOffset.y);
				}
			}
			// 戦闘ダメージを与える順を選択中
			else if(isCombatDamageOrderSelector == true)
			{
				if((Input.GetMouseButtonDown(0) == true))
				{
					// A click on one of this field's cards sets it as the selected card here and
					// remotely.
					if(mouseOverNo != SLOT_NO_NULL)
					{
						Card target = cardList[mouseOverNo];
						CombatDamageOrderManager.selectCard = target;
						GlobalRPC.SetCombatDamageOrderManagerSelectCardRPC(target.guid);
					}
					else
					{
						// A click elsewhere checks the opponent's field; the order is updated only
						// when a card was selected before and a card is under the mouse.
						PlayerField fieldOpponent = CardGlobal.playerDataOpponent.field;
						Card target = fieldOpponent.GetCard(mouseX, mouseY);	
						if((CombatDamageOrderManager.selectCard != null) && (target != null))
						{
							CombatDamageOrderManager.UpdateOrderCard(CombatDamageOrderManager.selectCard, target);
							GlobalRPC.UpdateOrderCardCombatDamageOrderManagerRPC(CombatDamageOrderManager.selectCard.guid, target.guid);
						}
					}
				}
			}
		}
		else
		{
			// This field has no control: while the player's own field chooses blockers, the card
			// under the mouse here is kept so it lifts as a drop target.
			if(CardGlobal.playerDataOwn.field.isBlockerSelector == true)
			{
				cardOpponentMouseOver = GetCard(mouseX, mouseY);
			}
		}


		// カードを更新
		for(int i = 0; i < cardList.Count; i++)
		{
			Card card = cardList[i];

			// Eases rotationY back toward 0 at a rate of Time.deltaTime * 10.
			card.rotationY = FloatHelper.Lerp(card.rotationY, MathHelper.DegreeToRadian(0), Time.deltaTime * 10);
			card.Update();
		}

		// 表示位置を計算する
		float basePosX = pos.x;
		float basePosY = pos.y;
		float margin = GetMargin();

		// Slot i targets x = pos.x + i * (SLOT_WIDTH + margin); with three cards the third goes to
		// pos.x + 2 * 133 = pos.x + 266.
		float posX = basePosX;
		float posY = basePosY;
		for(int i = 0; i < cardList.Count; i++)
		{
			Card card = cardList[i];
			// Hovered and dragged cards are skipped here and placed further below.
			if((i != mouseOverNo) && (i != selectNo))
			{
				if(card == cardOpponentMouseOver)
				{
					card.pos = FloatHelper.Lerp(card.pos, new Vector2(posX, basePosY + MOUSE_OVER_OFFSET_Y), Time.deltaTime * 10, 10);
				}
				else
				{
					card.pos = FloatHelper.Lerp(card.pos, new Vector2(posX, posY), Time.deltaTime * 10, 10);
				}
			}

			// The dragged card fades toward alpha 0.4 while the rest return to 1.
			if(i == selectNo)
			{
				card.alpha = FloatHelper.Lerp(card.alpha, 0.4f, Time.deltaTime * 10, 0.1f);
			}
			else
			{
				card.alpha = FloatHelper.Lerp(card.alpha, 1.0f, Time.deltaTime * 10, 0.1f);
			}

			posX += SLOT_WIDTH + margin;
		}
		
		// マウスオーバー中のカード位置を更新
		if(mouseOverNo != SLOT_NO_NULL)
		{
			// The hovered card keeps its slot x but is lifted by MOUSE_OVER_OFFSET_Y; its current
			// position is saved in mouseOverPos, which a blocker grab copies.
			float x = basePosX + (SLOT_WIDTH + margin) * mouseOverNo;
			float y = basePosY + MOUSE_OVER_OFFSET_Y;
			Card card = cardList[mouseOverNo];
			card.pos = FloatHelper.Lerp(card.pos, new Vector2(x, y), Time.deltaTime * 10, 10);

			mouseOverPos = card.pos;
		}
		
		if(selectNo != SLOT_NO_NULL)
		{
			Card card = cardList[selectNo];
			// The dragged card is placed straight at selectPos with no easing.
			card.pos = selectPos;
		}
	}

	// 描画
	public void Draw()
	{
		float bx = pos.x;
		float by = pos.y;
		
		// 下地
		GUIHelper.Box(new Rect(bx, by, WIDTH, SLOT_HEIGHT), string.Empty);

		// カードの描画
		for(int i = 0; i < cardList.Count; i++)
		{
			Card card = cardList[i];
			// Normal cards go first in index order, then the opponent hover card, the hovered card
			// and the dragged card, so the later ones appear above the rest.
			if((i != mouseOverNo) && (cardOpponentMouseOver != card))
			{
				card.DrawGameCard(true);
			}
		}
		if(cardOpponentMouseOver != null)
		{
			cardOpponentMouseOver.DrawGameCard(true);
		}
		if(mouseOverNo != SLOT_NO_NULL)
		{
			Card card = cardList[mouseOverNo];
			card.DrawGameCard(true);
		}
		if(selectNo != SLOT_NO_NULL)
		{
			Card card = cardList[selectNo];
			card.DrawGameCard(true);
		}
		
		// The OK button sits right of the row and is bottom-aligned: x = pos.x + 793 + 10, y =
		// pos.y + 180 - 80. It shows only on the controlled field.
		if(isAttackerSelector == true)
		{
			float buttonWidth = 180;
			float buttonHeight = 80;
			if(isControl == true)
			{
				float buttonX = bx + WIDTH + 10;
				float buttonY = by + SLOT_HEIGHT - buttonHeight;

				if(GUIHelper.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "OK", CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
				{
					// 攻撃クリーチャー選択終了
					EndAttackerSelector();
					// Ending attacker selection also starts the matching tutorial step.
					GameTutorialSystem.StartTutorial_DecideAttacker();
				}
			}
		}
		else if(isBlockerSelector == true)
		{
			float buttonWidth = 180;
			float buttonHeight = 80;
			if(isControl == true)
			{
				float buttonX = bx + WIDTH + 10;
				float buttonY = by + SLOT_HEIGHT - buttonHeight;
				
				if(GUIHelper.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "OK", CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
				{
					// ブロッククリーチャー選択終了
					EndBlockerSelector();
				}
			}
		}
		else if(isCombatDamageOrderSelector == true)
		{
			float buttonWidth = 180;
			float buttonHeight = 80;
			if(isControl == true)
			{
				float buttonX = bx + WIDTH + 10;
				float buttonY = by + SLOT_HEIGHT - buttonHeight;
				
				if(GUIHelper.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), "OK", CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
				{
					// 戦闘ダメージの順選択終了
					EndCombatDamageOrderSelector();
				}
			}
		}
	}

	// カード同士の距離を取得
	private float GetMargin()
	{
		float margin = SLOT_TO_SLOT_MARGIN;
		// With more than six cards the gap turns negative so the row still spans WIDTH: with 8
		// cards, -((8*128 - 793) / 7) = -33, and the last card ends at 7 * 95 + 128 = 793. Count
		// is then at least 7, so the divisor is never zero.
		if(cardList.Count > SLOT_NUM)
		{
			margin = -(((cardList.Count * SLOT_WIDTH) - WIDTH) / (cardList.Count - 1));
		}

		return margin;
	}

	// 攻撃クリーチャー選択モードを開始
	public void StartAttackerSelector()
	{
		isAttackerSelector = true;
	}

	// 攻撃クリーチャー選択モードを終了
	public void EndAttackerSelector()
	{
		// Returns early when the mode is off, so a repeated call does not send the step change
		// twice.
		if(isAttackerSelector == false)
		{
			return;
		}
		
		isAttackerSelector = false;

		// ステップを進める
		if(isControl == true)
		{
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishSelectAttackerStep);
		}
		else
		{
			GlobalRPC.SetModeOpponent(GlobalRPC.Mode.FinishSelectAttackerStep);
		}
	}

	// ブロッククリーチャー選択モードを開始
	public void StartBlockerSelector()
	{
		// Every card here that can block a Lure attacker and is not blocking yet is forced onto
		// it, marked and sent by RPC; a card claimed by an earlier Lure attacker in
		// AttackerManager's order is not taken by a later one.
		isBlockerSelector = true;

		// 「おとり」を誘致する
		List<Card> attackerList = AttackerManager.GetCardList();
		foreach(Card attacker in attackerList)
		{
			// このアタッカーは「おとり」スキルを持っているか
			if(attacker.IsExistSkill(Card.SkillID.Lure) == true)
			{
				// このフィールドのカードを順に調べて
				foreach(Card defender in cardList)
				{
					// このカードは攻撃されたクリーチャーをブロッグできるか
					if(defender.CanBlock(attacker) == true)
					{
						// このカードが他にブロックしていないか
						if(BlockerManager.IsExistCard(defender) == false)
						{
							// おとりをブロックさせる
							defender.SetIsSelector(true);
							BlockerManager.AddCard(defender, attacker);

							// 通信
							GlobalRPC.AddCardBlockerManagerRPC(defender.guid, attacker.guid);
						}
					}
				}
			}
		}
	}

	// ブロッククリーチャー選択モードを終了
	public void EndBlockerSelector()
	{
		if(isBlockerSelector == false)
		{
			return;
		}
		
		isBlockerSelector = false;
		
		// ステップを進める
		if(isControl == true)
		{
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishSelectBlockerStep);
		}
		else
		{
			GlobalRPC.SetModeOpponent(GlobalRPC.Mode.FinishSelectBlockerStep);
		}
	}
	
	// 戦闘ダメージの順を選択開始
	public void StartCombatDamageOrderSelector()
	{
		isCombatDamageOrderSelector = true;
		// Clears the selected card here and, with an empty guid, on the other side.
		CombatDamageOrderManager.selectCard = null;
		GlobalRPC.SetCombatDamageOrderManagerSelectCardRPC(string.Empty);

		List<Card> attackerList = AttackerManager.GetCardList();
		Hashtable blockerTable = BlockerManager.GetCardTable();

		Hashtable cardTable = new Hashtable();
		foreach(Card card in attackerList)
		{
			// Every attacker starts with an empty blocker list, so one without blockers is still
			// registered.
			cardTable[card] = new List<Card>();
		}
		foreach(DictionaryEntry entry in blockerTable)
		{
			Card blocker = (Card)entry.Key;
			Card defender = (Card)entry.Value;

			// The Hashtable indexer gives null for a missing key, so a blocked card not among the
			// attackers gets its own list here.
			if(cardTable[defender] == null)
			{
				cardTable[defender] = new List<Card>();
			}
			List<Card> blockerList = (List<Card>)cardTable[defender];
			blockerList.Add(blocker);
		}
		// Hashtable order is not defined, so attackers are added to CombatDamageOrderManager in no
		// set order.
		foreach(DictionaryEntry entry in cardTable)
		{
			Card attacker = (Card)entry.Key;
			List<Card> blockerList = (List<Card>)entry.Value;
			CombatDamageOrderManager.AddCard(attacker, blockerList);

			// 通信
			GlobalRPC.AddCardCombatDamageOrderManagerRPC(attacker.guid, blockerList);
		}
	}
	
	// 戦闘ダメージの順を選択終了
	public void EndCombatDamageOrderSelector()
	{
		if(isCombatDamageOrderSelector == false)
		{
			return;
		}
		
		isCombatDamageOrderSelector = false;
		// Clears the selected card locally and remotely before advancing the step.
		CombatDamageOrderManager.selectCard = null;
		GlobalRPC.SetCombatDamageOrderManagerSelectCardRPC(string.Empty);
		
		// ステップを進める
		if(isControl == true)
		{
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishSelectCombatDamageOrderStep);
		}
		else
		{
			GlobalRPC.SetModeOpponent(GlobalRPC.Mode.FinishSelectCombatDamageOrderStep);
		}
	}
}
