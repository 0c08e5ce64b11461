/*
 * Decides whether a card may be played and carries out its effect when it is. CanUseCard checks
 * the deal state, the mana and a condition for each kind of card; UseCard then usually moves the
 * card to the field or the discard pile, starts the card's effect and deducts the cost. Effects
 * that need a choice hand an OnSelect callback to TargetSelector, HandSelector or DiscardSelector,
 * and most of those callbacks read the played card back from the static useCard, so useCard must
 * be set before any selector can report a choice. Changes made locally are mirrored to the other
 * player through GlobalRPC calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardUse
{
    /// <summary>
    /// The card being played, set at the start of UseCard; most OnSelect callbacks and the delayed
    /// damage read its param, param2, param3 and owner from here.
    /// </summary>
    public static Card useCard = null;
    /// <summary>
    /// Hits left in a multi-hit damage effect; OnSelectAddDamageNext decrements it after each hit
    /// and reopens the selector only while it stays above zero.
    /// </summary>
    private static int addDamageMultipleNum;

    /// <summary>
    /// Resets only the hit counter; useCard keeps its last value.
    /// </summary>
    public static void Init()
    {
        CardUse.addDamageMultipleNum = 0;
    }

    /// <summary>
    /// Returns true only when the opponent data exists, the opponent has no cards left to deal,
    /// mana covers useCost and the card's own condition holds. HugeTrap returns from inside the
    /// switch; every other case either fails a check or breaks to the final return true.
    /// </summary>
    public static bool CanUseCard(NetworkPlayerData playerData, Card card)
    {
        // Checked before mana, so no card is playable while the opponent data is missing or it
        // still has cards left to deal.
        if (CardGlobal.playerDataOpponent == null || CardGlobal.playerDataOpponent.numDealCardLeft > 0)
        {
            return false;
        }

        if (playerData.mana < card.useCost)
        {
            return false;
        }

        switch (card.id)
        {
            // Each of these cards opens a field-card selector, so at least one selectable card
            // must exist on either side.
            case Card.ID.Unsummon:
            case Card.ID.BloodJuice:
            case Card.ID.DragonForce:
            case Card.ID.ShadowAttack:
            case Card.ID.AntiMagicField:
            case Card.ID.LureEffect:
                {
                    //選択できるカードが存在しなければならない
                    if (CardGlobal.playerDataOwn.field.GetSelectableCardNum() == 0 &&
                        CardGlobal.playerDataOpponent.field.GetSelectableCardNum() == 0)
                    {
                        return false;
                    }

                    break;
                }
            // Passes if any field card on either side has revisedHp at or above param; with param
            // 5, fields holding revised HP 3 and 6 pass on the 6. UseCard builds its target list
            // with the same test, so a pass here means that list has at least one card.
            case Card.ID.HugeTrap:
                {
                    foreach (Card fieldCard in CardGlobal.playerDataOwn.field.GetCardList())
                    {
                        if (fieldCard.revisedHp >= card.param)
                        {
                            return true;
                        }
                    }
                    foreach (Card fieldCard in CardGlobal.playerDataOpponent.field.GetCardList())
                    {
                        if (fieldCard.revisedHp >= card.param)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            // The selector UseCard opens for Trainer offers only the opponent's field.
            case Card.ID.Trainer:
                {
                    //相手のフィールドにカードが存在しなければならない
                    if (CardGlobal.playerDataOpponent.field.GetCardNum() == 0)
                    {
                        return false;
                    }
                }
                break;
            case Card.ID.ImprovementPlan:
                {
                    //山札と墓地が両方空っぽではいけない
                    if (CardGlobal.playerDataOwn.deck.GetCardNum() + CardGlobal.playerDataOwn.garbage.GetCardNum() == 0)
                    {
                        return false;
                    }
                }
                break;
            case Card.ID.DreamDivination:
                {
                    //山札と墓地が両方空っぽではいけない
                    if (CardGlobal.playerDataOwn.deck.GetCardNum() + CardGlobal.playerDataOwn.garbage.GetCardNum() == 0)
                    {
                        return false;
                    }
                }
                break;
            // These ID tests run only for cards not matched by a case above.
            default:
                {
                    // The four mana cards are never playable from the hand.
                    if (card.id == Card.ID.ManaSeed)
                    {
                        return false;
                    }
                    if (card.id == Card.ID.ManaFruit)
                    {
                        return false;
                    }
                    if (card.id == Card.ID.ManaAlcohol)
                    {
                        return false;
                    }
                    if (card.id == Card.ID.ManaCristal)
                    {
                        return false;
                    }
                    if (card.id == Card.ID.ExcessManaExtraction)
                    {
                        //自分の手札がカード2枚以上なければならない(使用のために捨てるため)
                        if (playerData.hand.GetCardNum() < 2)
                        {
                            return false;
                        }
                    }
                    else if (card.id == Card.ID.Remodel)
                    {
                        // Estimates the hand size once this card is discarded and the Remodel draw
                        // is done.
                        int handSize = playerData.hand.GetCardNum();
                        // Same as the smaller of the deck count and param.
                        int addedSize = playerData.deck.GetCardNum() > card.param ? card.param : playerData.deck.GetCardNum();
                        // The discard pile is counted only when the deck is empty; a nonempty deck
                        // smaller than param adds just its own count.
                        if (playerData.deck.GetCardNum() == 0)
                        {
                            addedSize += playerData.garbage.GetCardNum() > card.param ? card.param : playerData.garbage.GetCardNum();
                        }
                        // With hand 1, deck 0, discard 5 and param 2 this is 1 - 1 + 2 = 2, so
                        // playable; hand 1 with deck and discard both empty gives 0, so not
                        // playable.
                        if (handSize - 1 + addedSize < 1)
                        {
                            return false;
                        }
                    }
                    else if (card.id == Card.ID.SpeedReading || card.id == Card.ID.SuperSpeedReading)
                    {
                        // Both reading cards draw, so the deck or the discard pile must hold
                        // something.
                        if (playerData.deck.GetCardNum() + playerData.garbage.GetCardNum() == 0)
                        {
                            return false;
                        }
                    }
                    else if (card.id == Card.ID.EggsWakeUp)
                    {
                        // EggsWakeUp needs at least one card on either field.
                        if (CardGlobal.playerDataOpponent.field.GetCardNum() == 0 &&
                            CardGlobal.playerDataOwn.field.GetCardNum() == 0)
                        {
                            return false;
                        }
                    }
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// Sets useCard, plays the deal sound and may show the slide, then branches on whose turn it
    /// is. Offline on the opponent's turn only summon or removal and the cost touch the opponent's
    /// data and no effect runs; otherwise the own player gets the card's effect and pays the cost.
    /// </summary>
    public static void UseCard(Card card)
    {
        // Must come first: the selector callbacks and the delayed damage started below read it.
        CardUse.useCard = card;

        SE.Play(SE.ID.Deal);
        // The slide is skipped only offline on the own turn; online, or offline on the opponent's
        // turn, a non-creature card is slid across by RPC.
        if (!(GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline && GlobalRPC.IsOwnTurn()))
        {
            //クリーチャー以外は、cardを飛ばす
            if (!card.IsCreature())
            {
                GlobalRPC.SlideCardRPC(card.id, SlideTextureManager.TYPE.RIGHT_TO_LEFT, false);
            }
        }

        // Offline opponent turn: the card belongs to playerDataOpponent, so summon or removal and
        // the mana cost apply to that side.
        if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline && GlobalRPC.IsOpponentTurn())
        {
            if (card.IsCreature())
            {
                // Setting isSummonDrank and moving the card to the field wait for the OnSummon
                // callback.
                card.OnSummon(delegate
                {
                    card.isSummonDrank = true;
                    CardGlobal.playerDataOpponent.TranslateCardHandToField(card.guid);
                });
            }
            else
            {
                //カードを破棄
                CardGlobal.playerDataOpponent.RemoveCard(card);
            }
            //マナ消費
            CardGlobal.playerDataOpponent.AddMana(-card.useCost);
        }
        else
        {
            if (card.IsCreature())
            {
                // On the own side isSummonDrank is also sent by RPC before the card moves to the
                // field and the summon tutorial is started.
                card.OnSummon(delegate
                {
                    card.isSummonDrank = true;
                    GlobalRPC.SetCardIsSummonDrankRPC(card.guid, card.isSummonDrank);
                    CardGlobal.playerDataOwn.TranslateCardHandToField(card.guid);

                    //チュートリアルを起動する
                    GameTutorialSystem.StartTutorial_Summon();
                });
            }
            else
            {
                if (card.id == Card.ID.ManaSeed ||
                    card.id == Card.ID.ManaFruit ||
                    card.id == Card.ID.ManaAlcohol)
                {
                    //使用しても効果のないカード
                }
                else if (card.id == Card.ID.FireArrow ||
                    card.id == Card.ID.FireBall ||
                    card.id == Card.ID.FireJavelin ||
                    card.id == Card.ID.Thunderbolt)
                {
                    //使用したカードを捨てる
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    //以下の用に設定して、ダメージセレクターを開始
                    CardUse.addDamageMultipleNum = 0;
                    // The counter starts at 0, so OnSelectAddDamageNext drops it to -1 after the
                    // hit and does not reopen the selector: these cards hit one target, which may
                    // be either player or any field card.
                    TargetSelector.onSelect = OnSelectAddDamage;
                    TargetSelector.StartSelector(TargetSelector.Player.All, TargetSelector.PlayerField.All);
                }
                else if (card.id == Card.ID.TriArrow)
                {
                    //使用したカードを捨てる
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    //複数回ターゲットを選択して、ダメージを与える
                    CardUse.addDamageMultipleNum = useCard.param2;
                    // param2 sets the number of hits; with param2 3 the counter goes 3, 2, 1,
                    // reopening the selector each time, and reaches 0 after the third hit. A
                    // target reported through onSelectAntiMagicField deals no damage but still
                    // uses up one hit.
                    TargetSelector.StartSelector(TargetSelector.Player.All, TargetSelector.PlayerField.All);
                    TargetSelector.onSelect = OnSelectAddDamage;
                    TargetSelector.onSelectAntiMagicField = delegate (TargetSelector.Selected selected, Card selectedCard)
                    {
                        CardUse.OnSelectAddDamageNext();
                    };
                }
                else if (card.id == Card.ID.CrossRain)
                {
                    //使用したカードを捨てる
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    //フィールドに出ているカードを全て取得して、ダメージ付与
                    List<Card> fieldCardList = new List<Card>();
                    // Both fields are copied into a separate list first, so if AddDamage removes a
                    // card from its field, the loop over this list is unaffected.
                    fieldCardList.AddRange(CardGlobal.playerDataOwn.field.GetCardList());
                    fieldCardList.AddRange(CardGlobal.playerDataOpponent.field.GetCardList());

                    foreach (Card fieldCard in fieldCardList)
                    {
                        fieldCard.AddDamage(card.param, null, CardGlobal.playerDataOwn);
                    }
                }
                else if (card.id == Card.ID.EarthQuake)
                {
                    //使用したカードを捨てる
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    //飛行クリーチャー以外のフィールドに出ているカードを全て取得して、ダメージ付与
                    List<Card> fieldCardList = new List<Card>();
                    fieldCardList.AddRange(CardGlobal.playerDataOwn.field.GetCardList());
                    fieldCardList.AddRange(CardGlobal.playerDataOpponent.field.GetCardList());
                    // Same separate list as CrossRain; cards with the Flying skill are left out of
                    // the damage.
                    foreach (Card fieldCard in fieldCardList)
                    {
                        //空を飛ぶカードにはダメージを与えられない
                        if (!fieldCard.IsExistSkill(Card.SkillID.Flying))
                        {
                            fieldCard.AddDamage(card.param, null, CardGlobal.playerDataOwn);
                        }
                    }
                }
                else if (card.id == Card.ID.Unsummon)
                {
                    //使用したカードを捨てる
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    //カードを選択
                    TargetSelector.onSelect = OnSelectUnsummon;
                    // Player.None means only field cards, on either side, can be chosen.
                    TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All);
                }
                else if (card.id == Card.ID.HugeTrap)
                {
                    //使用したカードを捨てる
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    // Candidates are opponent cards, then own cards, whose revisedHp is at least
                    // param, the same test as CanUseCard; the selector is limited to this list.
                    TargetSelector.onSelect = OnSelectHugeTrap;
                    List<Card> changeableCardList = new List<Card>();
                    foreach (Card fieldCard in CardGlobal.playerDataOpponent.field.GetCardList())
                    {
                        if (fieldCard.revisedHp >= useCard.param)
                        {
                            changeableCardList.Add(fieldCard);
                        }
                    }
                    foreach (Card fieldCard in CardGlobal.playerDataOwn.field.GetCardList())
                    {
                        if (fieldCard.revisedHp >= useCard.param)
                        {
                            changeableCardList.Add(fieldCard);
                        }
                    }
                    TargetSelector.StartSelector(
                        TargetSelector.Player.None,
                        TargetSelector.PlayerField.List,
                        false,
                        changeableCardList);
                }
                else if (card.id == Card.ID.Selection)
                {
                    // Draws param cards, then the player sends param2 cards from the hand back
                    // (BackToMarket); this card is already in the discard pile, so it cannot be
                    // picked.
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);

                    //山札から、カードを引いて
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);
                    //山札に戻す
                    HandSelector.StartSelector(
                        HandSelector.Type.BackToMarket,
                        card.param2,
                        true);
                }
                else if (card.id == Card.ID.ExcessManaExtraction)
                {
                    // CanUseCard required two cards in the hand, so after this card is discarded
                    // at least one is left for the one-card selection.
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
                    HandSelector.StartSelector(HandSelector.Type.ExcessManaExtraction, 1, false);
                }
                else if (card.id == Card.ID.Remodel)
                {
                    //まず手札から破棄する
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
                    //山札の上からカードをめくる
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);

                    // After the draw one hand card is picked for Remodel; CanUseCard checked that
                    // the hand would not be empty here.
                    HandSelector.StartSelector(HandSelector.Type.Remodel, 1, false);
                }
                else if (card.id == Card.ID.SpeedReading)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
                    // Draws param cards with no further choice.
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);
                }
                else if (card.id == Card.ID.SuperSpeedReading)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
                    // The discard selector for param2 cards is passed as the callback of the draw,
                    // so it starts with the drawn cards in hand.
                    CardGlobal.playerDataOwn.DealCardDeckToHand(
                        card.param,
                        delegate { DiscardSelector.StartSelector(card.param2, false); });
                }
                else if (card.id == Card.ID.UseYourGrandma)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
                    //山札からカードを引く
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);
                    //供給できる回数を1つ増やす
                    CardGlobal.playerDataOwn.supplyGetLeft++;
                    //マナを回復する
                    CardGlobal.playerDataOwn.mana += card.param2;
                    // The RPC names sides from the receiver's view, so the own mana total is sent
                    // as the receiver's opponent mana.
                    GlobalRPC.SetOpponentManaRPC(CardGlobal.playerDataOwn.mana);
                }
                else if (card.id == Card.ID.Militia)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
                    //プレイヤーの手札がcard.paramより多い場合は捨てさせる
                    int discardNum = CardGlobal.playerDataOpponent.hand.GetCardNum() - card.param;
                    // With an opponent hand of 6 and param 4, discardNum is 2 and the opponent is
                    // made to discard 2 by RPC; a hand of 4 or fewer discards nothing.
                    if (discardNum > 0)
                    {
                        GlobalRPC.StartDiscardSelectorRPC(discardNum, true);
                    }
                }
                else if (card.id == Card.ID.BlackCatPresentation)
                {
                    //カードをプレイヤーに送りつける

                    //カード破棄
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
                    //山札からカードを引く
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);
                    //供給から黒猫を相手に送る
                    Card.ID targetId = Card.ID.BlackCat;
                    // Runs param2 times but checks the supply on each pass, so once the BlackCat
                    // supply is empty the remaining passes do nothing; each gift slides the card
                    // and gives it to the opponent from the supply.
                    for (int i = 0; i < card.param2; i++)
                    {
                        if (!SupplySelector.IsCardZero(targetId))
                        {
                            GlobalRPC.SlideCardRPC(
                                targetId,
                                SlideTextureManager.TYPE.TOP_TO_BOTTOM,
                                true);
                            CardGlobal.playerDataOpponent.GetSupply(targetId, true);
                        }
                    }
                }
                else if (card.id == Card.ID.ShadowAttack)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);
                    // param is spent on this draw, so OnSelectAddShadow takes its revise values
                    // from param2 and param3.
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);

                    TargetSelector.onSelect = OnSelectAddShadow;
                    TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All);
                }
                else if (card.id == Card.ID.LureEffect)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);
                    // As with ShadowAttack, param is the draw count and OnSelectAddLure uses
                    // param2 and param3.
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);

                    TargetSelector.onSelect = OnSelectAddLure;
                    TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All);
                }
                else if (card.id == Card.ID.DragonForce)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    // The owner's param3 damage right after this is applied as soon as the
                    // selector opens, without waiting for a target.
                    TargetSelector.onSelect = OnSelectAddFlyOverAttackAssult;
                    TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All);

                    //使用者にダメージを与える
                    card.owner.AddDamage(card.param3);
                }
                else if (card.id == Card.ID.Trainer)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);

                    TargetSelector.onSelect = OnSelectChangeCardControl;
                    // Only opponent field cards are offered; OnSelectChangeCardControl moves the
                    // chosen one to the own field.
                    TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.Opponent);
                }
                else if (card.id == Card.ID.LightOfTheJudgment)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);
                    // param damage goes straight to the opponent player, with no selection.
                    CardGlobal.playerDataOpponent.AddDamage(useCard.param);
                }
                else if (card.id == Card.ID.BloodJuice)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    TargetSelector.onSelect = OnSelectBloodJuice;
                    // Any field card on either side may be chosen.
                    TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All);
                }
                else if (card.id == Card.ID.AntiMagicField)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);

                    // Draws param cards before the selector; the skill given in the callback
                    // carries param2.
                    CardGlobal.playerDataOwn.DealCardDeckToHand(card.param);
                    //フィールドのカードを選ばせる
                    TargetSelector.onSelect = OnSelectAntiMagicField;
                    TargetSelector.StartSelector(TargetSelector.Player.None, TargetSelector.PlayerField.All);
                }
                else if (card.id == Card.ID.ImprovementPlan)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);
                    // ImprovementPlan and DreamDivination hand the rest of the effect to their
                    // singleton handlers, passing the played card.
                    CardImprovementPlan.GetInstance().StartEffect(useCard);
                }
                else if (card.id == Card.ID.DreamDivination)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);
                    CardDreamDivination.GetInstance().StartEffect(useCard);
                }
                else if (card.id == Card.ID.InterestOfPopulation)
                {
                    CardGlobal.playerDataOwn.TranslateCardHandToGarbage(useCard.guid);
                    //フィールドにいるカードの変異が対象
                    foreach (Card fieldCard in CardGlobal.playerDataOwn.field.GetCardList())
                    {
                        // Each own field card gets an in-turn revise of param and param2; opponent
                        // cards are untouched.
                        fieldCard.AddReviseInTurn(card.param, card.param2);
                    }
                }
            }

            //マナ消費
            CardGlobal.playerDataOwn.AddMana(-card.useCost);
        }
    }

    /// <summary>
    /// Hits left in the current multi-hit effect; after a single-target fire card has resolved this
    /// reads -1.
    /// </summary>
    public static int GetAddDamageMultipleNum()
    {
        return CardUse.addDamageMultipleNum;
    }

    public static void OnSelectAddDamage(
        TargetSelector.Selected selected, Card selectedCard)
    {
        // The damage waits 0.4 seconds in a coroutine run on the active screen, while the fire
        // effect RPC with the same target and param is sent at once, without the wait.
        BaseScreen.GetActiveScreen().StartCoroutine(
            CardUse.AddDamageDelay(selected, selectedCard, CardUse.useCard));
        //対戦相手にダメージ付与を委譲する
        GlobalRPC.AddFireEffectRPC(
            true,
            selected,
            selectedCard,
            CardUse.useCard.param);
    }

    /// <summary>
    /// The useCard parameter is captured when the coroutine starts, so the damage uses that card's
    /// param even if CardUse.useCard changes during the wait.
    /// </summary>
    private static IEnumerator AddDamageDelay(
        TargetSelector.Selected selected, Card selectedCard, Card useCard)
    {
        yield return new WaitForSeconds(0.4f);
        //ダメージを与える
        if (selected == TargetSelector.Selected.PlayerOwn)
        {
            CardGlobal.playerDataOwn.AddDamage(useCard.param);
        }
        else if (selected == TargetSelector.Selected.PlayerOpponent)
        {
            CardGlobal.playerDataOpponent.AddDamage(useCard.param);
        }
        else if (selected == TargetSelector.Selected.Card)
        {
            selectedCard.AddDamage(useCard.param, null, CardGlobal.playerDataOwn);
        }
        // Advancing only after the damage means the next selector opens once this hit has landed.
        CardUse.OnSelectAddDamageNext();
    }

    /// <summary>
    /// Called after each hit or after an AntiMagicField target; when hits remain it reopens the
    /// selector and restores both callbacks for the next one.
    /// </summary>
    private static void OnSelectAddDamageNext()
    {
        addDamageMultipleNum--;
        //まだ追加ダメージが残っている
        if (addDamageMultipleNum > 0)
        {
            TargetSelector.StartSelector(TargetSelector.Player.All, TargetSelector.PlayerField.All);
            TargetSelector.onSelect = OnSelectAddDamage;
            TargetSelector.onSelectAntiMagicField = delegate (TargetSelector.Selected selected, Card selectedCard)
            {
                CardUse.OnSelectAddDamageNext();
            };
        }
    }

    /// <summary>
    /// Does nothing unless a field card was chosen; the param3 heal goes to the played card's
    /// owner, not to the chosen card.
    /// </summary>
    public static void OnSelectBloodJuice(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            //リバイス付与
            selectedCard.AddReviseAllTurn(CardUse.useCard.param, CardUse.useCard.param2);
            //疲労付与
            selectedCard.DamageReaction(0);
            //疲労付与のネットワークを有効化する
            GlobalRPC.StartCardDamageReactionRPC(selectedCard.guid, 0);
            //使用者のライフを回復する
            CardUse.useCard.owner.AddLife(CardUse.useCard.param3);
        }
    }

    /// <summary>
    /// Plays and syncs the sound, then gives the chosen card an AntiMagicField skill with value
    /// param2, sent by RPC with the same value.
    /// </summary>
    public static void OnSelectAntiMagicField(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            SE.ID se = SE.ID.AntiMagicFieldAdd;
            SE.Play(se);
            //サウンドを同期する
            GlobalRPC.PlaySERPC(se);
            //反魔法フィールド付与
            selectedCard.AddSkill(new Card.Skill(Card.SkillID.AntiMagicField, CardUse.useCard.param2));
            //反魔法フィールド付与ネットワークを有効化する
            GlobalRPC.AddCardSkillWithParamRPC(
                selectedCard.guid,
                Card.SkillID.AntiMagicField,
                CardUse.useCard.param2);
        }
    }

    /// <summary>
    /// The chosen card is untapped and removed from both players' data before it goes into its
    /// owner's deck, whichever side it was on. The deck RPC names sides from the receiver's view,
    /// so a card owned by the own player is reported as going to the opponent's deck.
    /// </summary>
    public static void OnSelectUnsummon(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            //飛ばす
            selectedCard.Untap();
            CardGlobal.playerDataOwn.RemoveCard(selectedCard);
            CardGlobal.playerDataOpponent.RemoveCard(selectedCard);
            //戻す
            selectedCard.owner.deck.AddCard(selectedCard);
            //持ち主の山札に送ったことを同期する
            if (selectedCard.owner == CardGlobal.playerDataOwn)
            {
                GlobalRPC.AddCardDeckOpponentRPC(selectedCard.guid);
            }
            else if (selectedCard.owner == CardGlobal.playerDataOpponent)
            {
                GlobalRPC.AddCardDeckOwnRPC(selectedCard.guid);
            }
        }
    }

    /// <summary>
    /// Unlike the in-turn skills of the other callbacks, Prey is added with AddSkill, and it is
    /// synced by RPC.
    /// </summary>
    public static void OnSelectHugeTrap(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            //獰猛付与
            selectedCard.AddSkill(new Card.Skill(Card.SkillID.Prey));
            GlobalRPC.AddCardSkillRPC(selectedCard.guid, Card.SkillID.Prey);
        }
    }

    /// <summary>
    /// Gives the chosen field card an in-turn revise of useCard's param and param2.
    /// </summary>
    public static void OnSelectReviseCard(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            selectedCard.AddReviseInTurn(CardUse.useCard.param, CardUse.useCard.param2);
        }
    }

    /// <summary>
    /// The Flying skill lasts the turn and is synced; the param draw happens even when no field
    /// card was chosen.
    /// </summary>
    public static void OnSelectAddFly(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.Flying));
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.Flying);
        }
        //カードを引く
        CardGlobal.playerDataOwn.DealCardDeckToHand(CardUse.useCard.param);
    }

    /// <summary>
    /// Gives OverAttack for the turn plus an in-turn revise of param and param2.
    /// </summary>
    public static void OnSelectAddOverAttack(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            //貫通付与
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.OverAttack));
            //変調付与
            selectedCard.AddReviseInTurn(CardUse.useCard.param, CardUse.useCard.param2);
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.OverAttack);
        }
    }

    /// <summary>
    /// Same pattern as OnSelectAddFly with SpeedAssult; the draw also runs without a selection.
    /// </summary>
    public static void OnSelectAddSpeedAssult(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.SpeedAssult));
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.SpeedAssult);
        }
        //カードを引く
        CardGlobal.playerDataOwn.DealCardDeckToHand(CardUse.useCard.param);
    }

    /// <summary>
    /// Callback for DragonForce: three in-turn skills, each sent by its own RPC, plus an in-turn
    /// revise of param and param2.
    /// </summary>
    public static void OnSelectAddFlyOverAttackAssult(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.SpeedAssult));
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.Flying));
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.OverAttack));
            //変調付与
            selectedCard.AddReviseInTurn(CardUse.useCard.param, CardUse.useCard.param2);
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.SpeedAssult);
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.Flying);
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.OverAttack);
        }
    }

    /// <summary>
    /// Revise values come from param2 and param3 because UseCard spends param on the draw.
    /// </summary>
    public static void OnSelectAddShadow(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.Shadow));
            selectedCard.AddReviseInTurn(CardUse.useCard.param2, CardUse.useCard.param3);
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.Shadow);
        }
    }

    /// <summary>
    /// Same layout as OnSelectAddShadow with the Lure skill.
    /// </summary>
    public static void OnSelectAddLure(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            selectedCard.AddSkillInTurn(new Card.Skill(Card.SkillID.Lure));
            selectedCard.AddReviseInTurn(CardUse.useCard.param2, CardUse.useCard.param3);
            GlobalRPC.AddCardSkillInTurnRPC(selectedCard.guid, Card.SkillID.Lure);
        }
    }

    /// <summary>
    /// Moves the chosen opponent card onto the own field and sets isSummonDrank. The RPCs name
    /// fields from the receiver's view: the receiver drops the card from its own field and adds it
    /// to its opponent's.
    /// </summary>
    public static void OnSelectChangeCardControl(
        TargetSelector.Selected selected, Card selectedCard)
    {
        if (selected == TargetSelector.Selected.Card)
        {
            CardGlobal.playerDataOpponent.field.RemoveCard(selectedCard);
            CardGlobal.playerDataOwn.field.AddCard(selectedCard);
            //コントロールを渡すので、ステータスもリセットしておく
            selectedCard.isSummonDrank = true;

            GlobalRPC.RemoveCardFieldOwnRPC(selectedCard.guid);
            GlobalRPC.AddCardFieldOpponentRPC(selectedCard.guid);
            GlobalRPC.SetCardIsSummonDrankRPC(selectedCard.guid,selectedCard.isSummonDrank);
        }
    }
}
