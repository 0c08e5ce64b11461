/*
 * Holds one player's side of a networked card game: match record, life, mana, per-turn allowances,
 * and the card zones (deck, hand, field, garbage, plus staging areas deckTmp and garbageTmp). Each
 * state change is applied to the local objects first and then mirrored to the peer through
 * GlobalRPC. When this instance is CardGlobal.playerDataOwn, the Opponent-suffixed RPCs are sent;
 * when it is playerDataOpponent, the Own-suffixed ones are sent. Damage and heal reactions can be
 * paused and pooled, multi-card draws run as a timed coroutine, and DrawStatus paints the status
 * frame using the same position and size as the hit test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One instance exists per side, and methods compare `this` with CardGlobal.playerDataOwn or
/// playerDataOpponent to choose the RPC family. If the instance is neither of the two, those
/// branches send nothing.
/// </summary>
public class NetworkPlayerData
{
    // 現在の戦績
    public int matchingWin = 0;
    public int matchingLose = 0;
    public int matchingDraw = 0;

    // 切断回数
    public int matchingDisconnect = 0;

    // ステータス表示枠のサイズ
    public const float STATUS_FRAME_WIDTH = 220;
    /// <summary>
    /// Works out to 114; IsCollisionToPoint uses the same width and height as DrawStatus, so the
    /// hover area matches the drawn frame.
    /// </summary>
    public const float STATUS_FRAME_HEIGHT = 140 - 26;

    // レート
    public int matchingRate = 1000;

    public string guid;
    public string name;
    public string ipAddress;
    public int port;
    public int life;
    public int mana;
    /// <summary>
    /// Upkeep resets this to 1, and non-forced GetSupply or GetSupplyToHand decrements it;
    /// CanGetSupplyOwn and CanGetSupplyOpponent require it to be above 0.
    /// </summary>
    public int supplyGetLeft;     // 今ターン、サプライからカードを取る回数
    public int supplyPriceDown;       // 今ターン中のカード値引き
    /// <summary>
    /// Upkeep resets this to 1, StartAttackPhase decrements it, and the CanAttack checks require it
    /// to be above 0.
    /// </summary>
    public int attackLeft;            // 今ターン中に攻撃できる回数
    /// <summary>
    /// This is the top-left corner of the status frame, used for drawing, hit testing, and placing
    /// the damage or recovery effects.
    /// </summary>
    public Vector2 pos;

    // 前ターンからみたターンプレイヤー
    public bool isSelector = false;

    // ダメージリアクション
    public int damageReactionCount = 0;
    /// <summary>
    /// When false, DamageReaction adds amounts into totalDamage instead of showing them;
    /// DamageReactionPause and DamageReactionPlay toggle it.
    /// </summary>
    private bool isDamageReactionPlaying = true;    // ダメージリアクションを行うかどうか
    /// <summary>
    /// Net pooled amount while reactions are paused; heals arrive as negative values, so they
    /// cancel pooled damage.
    /// </summary>
    private int totalDamage = 0;

    // データ
    public Hand hand = new Hand();
    public PlayerField field = new PlayerField();
    /// <summary>
    /// The deck is built with this player as its owner, in both the constructor and Reset.
    /// </summary>
    public Deck deck;
    public Garbage garbage = new Garbage();

    // 一時データ
    public Deck deckTmp;
    public Garbage garbageTmp = new Garbage();

    // カードを引かせている最中の、残り枚数
    public int numDealCardLeft = 0;

    // カードを引かせ終わった後に実行する処理
    public delegate void OnFinishDealCard();
    /// <summary>
    /// A single slot: a second multi-card draw started before the first finishes replaces the
    /// pending callback.
    /// </summary>
    private OnFinishDealCard onFinishDealCard = null;


    //########################################################
    // コンストラクタ
    public NetworkPlayerData()
    {
        this.deck = new Deck(this);
        this.deckTmp = new Deck(this);
    }


    //########################################################
    // リセット
    public void Reset()
    {
        // Rebuilds all six zones; life, mana, per-turn counters, match record and pos are left
        // unchanged.
        this.deck = new Deck(this);
        this.deckTmp = new Deck(this);
        this.hand = new Hand();
        this.field = new PlayerField();
        this.garbage = new Garbage();
        this.garbageTmp = new Garbage();
    }


    //########################################################
    // デッキが無くなっていたらゴミをリフレッシュ
    public void RefreshDeck()
    {
        // The refill only happens when the deck is completely empty; garbageTmp is not included,
        // so cards still staged there are not reshuffled.
        int deckCardNum = this.deck.GetCardNum();
        if( deckCardNum == 0 ){
            // カードが無くなったので、ゴミからリフレッシュ

            // ゴミをデッキに移す
            List<Card> garbageCardList = this.garbage.GetCardList();
            // The garbage is emptied before the cards are re-added to the deck so no card ends up
            // in both zones.
            this.garbage.RemoveAllCard();
            foreach( Card card in garbageCardList){
                this.deck.AddCard(card);
            }

            // デッキをシャッフル
            this.deck.Shuffle();

            // The peer is first told to clear its copy of this player's garbage, then receives one
            // add per card in the new deck order after the shuffle.
            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveAllCardGarbageOpponentRPC();

                List<Card> deckCardList = this.deck.GetCardList();
                foreach( Card card in deckCardList ){
                    GlobalRPC.AddCardDeckOpponentRPC(card.guid);
                }
            }else if(      CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveAllCardGarbageOwnRPC();

                List<Card> deckCardList = this.deck.GetCardList();
                foreach( Card card in deckCardList ){
                    GlobalRPC.AddCardDeckOwnRPC(card.guid);
                }
            }
        }
    }


    //########################################################
    // ゴミをデッキに入れる
    public void InsertShuffledGarbageToDeck()
    {
        // The garbage is shuffled on its own, and each of its cards is then passed to
        // deck.InsertCard, unlike RefreshDeck which appends with AddCard and shuffles the whole
        // deck.
        this.garbage.Shuffle();

        // ゴミをデッキに移す
        List<Card> garbageCardList = this.garbage.GetCardList();
        this.garbage.RemoveAllCard();
        foreach( Card card in garbageCardList){
            this.deck.InsertCard(card);
        }

        // The guid list sent to the peer follows the shuffled garbage order captured before the
        // local move.
        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.RemoveAllCardGarbageOpponentRPC();
            foreach( Card card in garbageCardList ){
                GlobalRPC.AddCardDeckOpponentRPC(card.guid);
            }
        }else if(      CardGlobal.playerDataOpponent == this ){
            GlobalRPC.RemoveAllCardGarbageOwnRPC();
            foreach( Card card in garbageCardList ){
                GlobalRPC.AddCardDeckOwnRPC(card.guid);
            }
        }
    }


    //########################################################
    // カードを引く
    public void DealCardDeckToHand()
    {
        // A refill is tried first, so a draw from an empty deck pulls in the garbage. If garbage
        // is also empty the count stays 0 and nothing is drawn.
        this.RefreshDeck();

        // デッキからカードを移動
        int deckCardNum = this.deck.GetCardNum();
        if( 0 < deckCardNum )
        {
            // The top of the deck is the last index; for a 5-card deck, index 4 is taken.
            Card card = this.deck.GetCard(deckCardNum-1);
            this.deck.RemoveCard(deckCardNum-1);
            this.hand.AddCard(card);

            // 相手に送信
            GlobalRPC.RemoveCardDeckOpponentRPC(card.guid);
            GlobalRPC.AddCardHandOpponentRPC(card.guid);

            SE.Play(SE.ID.Deal);
        }
    }


    //########################################################
    // カードを引く
    public void DealCardDeckToHand(int numDraw, OnFinishDealCard onFinishDealCard = null)
    {
        this.onFinishDealCard = onFinishDealCard;
        // The coroutine is hosted on NetworkPlayerManager.own because this class is not a
        // MonoBehaviour and cannot start coroutines itself.
        NetworkPlayerManager.own.StartCoroutine(this.DealCardDeckToHandCoroutine(numDraw));
    }

    /// <summary>
    /// The coroutine draws one card, then waits 0.2 s, until the counter runs out. For numDraw 3,
    /// draws happen at about 0, 0.2 and 0.4 s and the callback runs after the third wait, near 0.6
    /// s. With numDraw 0 or less the loop is skipped and the callback runs during StartCoroutine
    /// itself.
    /// </summary>
    private IEnumerator DealCardDeckToHandCoroutine(int numDraw)
    {
        // カードを引かせている最中か
        this.numDealCardLeft = numDraw;

        while(0 < this.numDealCardLeft)
        {
            this.DealCardDeckToHand();
            // The counter is decremented even when the draw found no cards, so the sequence always
            // ends after numDraw steps.
            this.numDealCardLeft--;
            yield return new WaitForSeconds(0.2f);
        }

        // カードを引き終わったら、カードを引かせ終わった後に実行する処理に登録された処理を実行する
        if(this.onFinishDealCard != null)
        {
            this.onFinishDealCard();
            // The callback is cleared after it runs so a later draw without a callback does not
            // fire it again.
            this.onFinishDealCard = null;
        }
    }

    //########################################################
    // カードをゴミに移動 : Hand
    public void TranslateCardHandToGarbage(string guid)
    {
        // An unknown guid leaves everything unchanged and sends nothing.
        Card card = this.hand.GetCard(guid);
        if( card != null ){
            this.hand.RemoveCard(card);
            // The card goes to the staging zone garbageTmp, not directly to garbage.
            this.garbageTmp.AddCard(card);

            // 相手に送信
            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardHandOpponentRPC(guid);
                GlobalRPC.AddCardGarbageTmpOpponentRPC(guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardHandOwnRPC(guid);
                GlobalRPC.AddCardGarbageTmpOwnRPC(guid);
            }
        }
    }

    //########################################################
    // カードをゴミに移動 : Deck
    public void TranslateCardDeckToGarbage(string guid)
    {
        // This follows the same pattern as the hand version but takes the card from the deck.
        Card card = this.deck.GetCard(guid);
        if( card != null ){
            this.deck.RemoveCard(card);
            this.garbageTmp.AddCard(card);

            // 相手に送信
            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardDeckOpponentRPC(guid);
                GlobalRPC.AddCardGarbageTmpOpponentRPC(guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardDeckOwnRPC(guid);
                GlobalRPC.AddCardGarbageTmpOwnRPC(guid);
            }
        }
    }

    //########################################################
    // カードをデッキ一時置き場に移動
    public void TranslateCardDeckToTmp(string guid)
    {
        // The card moves into deckTmp and stays out of draws until TranslateCardAllTmpToDeck
        // returns it.
        Card card = this.deck.GetCard(guid);
        if( card != null ){
            this.deck.RemoveCard(card);
            this.deckTmp.AddCard(card);

            // 相手に送信
            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardDeckOpponentRPC(guid);
                GlobalRPC.AddCardDeckTmpOpponentRPC(guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardDeckOwnRPC(guid);
                GlobalRPC.AddCardDeckTmpOwnRPC(guid);
            }
        }
    }

    //########################################################
    // 一時置き場のカードを全てデッキに移動
    public void TranslateCardAllTmpToDeck()
    {
        // A copy of the list is iterated so that removing each card from deckTmp inside the loop
        // cannot change the sequence being enumerated.
        List<Card> cardList = new List<Card>(this.deckTmp.GetCardList());
        foreach( Card card in cardList ){
            // Cards are appended back to the deck in deckTmp order, and each one is mirrored with
            // a remove-then-add pair.
            string srcGuid = card.guid;

            // ローカルを移動
            this.deckTmp.RemoveCard(card);
            this.deck.AddCard(card);

            // リモートを移動
            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardDeckTmpOpponentRPC(srcGuid);
                GlobalRPC.AddCardDeckOpponentRPC(srcGuid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardDeckTmpOwnRPC(srcGuid);
                GlobalRPC.AddCardDeckOwnRPC(srcGuid);
            }
        }
    }


    //########################################################
    // 手札の全てをゴミにもっていく
    public void TranslateAllCardHandToGarbage()
    {
        // ### ローカル

        // 手札リストを更新
        List<Card> handCardList = this.hand.GetCardList();
        // The whole hand goes straight to garbage, bypassing garbageTmp.
        this.hand.RemoveAllCard();

        // ゴミを更新
        for(int i=0; i<handCardList.Count; i++) {
            Card card = handCardList[i];
            this.garbage.AddCard(card);
        }

        // ### リモート

        // 手札リストのカード情報リモートを削除
        GlobalRPC.RemoveAllCardHandOpponentRPC();

        // ゴミのカード情報リモートを更新
        for(int i=0; i<handCardList.Count; i++) {
            Card card = handCardList[i];
            GlobalRPC.AddCardGarbageOpponentRPC(card.guid);
        }
    }


    //########################################################
    // カードを手札から場に出す
    public void TranslateCardHandToField(string guid)
    {
        // ローカルデータを更新
        Card card = this.hand.GetCard(guid);
        // A guid that is not in the hand leaves everything unchanged and sends nothing.
        if( card != null ){
            this.hand.RemoveCard(card);
            this.field.AddCard(card);

            SE.Play(SE.ID.Deal);

            // リモートデータを更新
            GlobalRPC.RemoveCardHandOpponentRPC(guid);
            GlobalRPC.AddCardFieldOpponentRPC(guid);
            // The sound is played locally and also sent to the peer through PlaySERPC.
            GlobalRPC.PlaySERPC(SE.ID.Deal);
        }
    }


    //########################################################
    // カードを場からゴミに移動
    public void TranslateCardFieldToGarbage(string guid)
    {
        // The card is taken from this player's field but goes to card.owner's garbageTmp, which
        // can be a different player.
        Card card = this.field.GetCard(guid);
        if( card != null ){
            // パラメータを初期化
            card.Reflesh();

            // ローカルデータを更新
            this.field.RemoveCard(card);
            // For example, a card owned by the opponent but sitting on this field ends up in the
            // opponent's garbageTmp.
            card.owner.garbageTmp.AddCard(card);

            // リモートデータを更新
            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardFieldOpponentRPC(guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardFieldOwnRPC(guid);
            }

            if( CardGlobal.playerDataOwn == card.owner ){
                GlobalRPC.AddCardGarbageTmpOpponentRPC(guid);
            }else if( CardGlobal.playerDataOpponent == card.owner ){
                GlobalRPC.AddCardGarbageTmpOwnRPC(guid);
            }
        }
    }


    //########################################################
    // ゴミ一時置き場の全てのカードをゴミに移して、一時置き場にあったカードリストを破棄する
    public void TranslateAllCardGarbageTmpToGarbage()
    {
        // ### ローカル

        // ゴミ一時置き場リストを更新
        List<Card> garbageTmpCardList = this.garbageTmp.GetCardList();
        // The staged cards are appended to garbage in their current order.
        this.garbageTmp.RemoveAllCard();

        // ゴミを更新
        for(int i=0; i<garbageTmpCardList.Count; i++) {
            Card card = garbageTmpCardList[i];
            this.garbage.AddCard(card);
        }

        // ### リモート

        // ゴミ一時置き場リストのカード情報リモートを削除
        GlobalRPC.RemoveAllCardGarbageTmpOpponentRPC();

        // ゴミのカード情報リモートを更新
        for(int i=0; i<garbageTmpCardList.Count; i++) {
            Card card = garbageTmpCardList[i];
            GlobalRPC.AddCardGarbageOpponentRPC(card.guid);
        }
    }


    //########################################################
    // 犠牲
    public void SacrificeCard(Card card)
    {
        {
            // Sacrifice is the death sound plus the normal field-to-garbage move; it does not
            // apply the Resurrection check that DeadCard uses.
            SE.Play(SE.ID.Death);
            this.TranslateCardFieldToGarbage( card.guid );
        }
    }


    //########################################################
    // 死ぬ
    public void DeadCard(Card card)
    {
        {
            // The sound plays even when the card is not on this field, but nothing else happens in
            // that case.
            SE.Play(  SE.ID.Death);

            // カードが場にあるか
            if(this.field.IsExistCard(card)){
                // 場にあるカードリストから削除
                this.field.RemoveCard(card);

                // 相手に送信
                if( CardGlobal.playerDataOwn == this ){
                    GlobalRPC.RemoveCardFieldOpponentRPC(card.guid);
                }else if( CardGlobal.playerDataOpponent == this ){
                    GlobalRPC.RemoveCardFieldOwnRPC(card.guid);
                }

                // 死ぬ人移動先
                if( card.IsExistSkill(Card.SkillID.Resurrection) ){
                    // 持ち主の手札に戻る

                    card.owner.hand.AddCard(card);

                    // リモートデータを更新
                    if( CardGlobal.playerDataOwn == card.owner ){
                        GlobalRPC.AddCardHandOpponentRPC(card.guid);
                    }else if( CardGlobal.playerDataOpponent == card.owner ){
                        GlobalRPC.AddCardHandOwnRPC(card.guid);
                    }

                }else{
                    // 持ち主のゴミ一時置き場リストに登録
                    card.owner.garbageTmp.AddCard(card);

                    // 相手に送信
                    if( CardGlobal.playerDataOwn == card.owner ){
                        GlobalRPC.AddCardGarbageTmpOpponentRPC(card.guid);
                    }else if( CardGlobal.playerDataOpponent == card.owner ){
                        GlobalRPC.AddCardGarbageTmpOwnRPC(card.guid);
                    }

                }
                // Cleanup runs only after the card has reached its destination zone, and isDead is
                // cleared last so the card is not left marked dead after moving.
                card.CleanUp();
                card.Reflesh();

                // 死亡状態を解除
                card.isDead = false;
            }
        }
    }

    //########################################################
    // マナ抽出
    public void ManaExtraction(Card card)
    {
        // Only null is guarded; hand.RemoveCard is called without first checking that the card is
        // in the hand.
        if( card != null ){
            SE.Play(SE.ID.Mana);

            // ローカルデータを削除
            this.hand.RemoveCard(card);
            this.garbageTmp.AddCard(card);
            // Mana grows by the card's own mana value, and the card moves to garbageTmp.
            this.mana += card.mana;

            // リモートデータを更新
            GlobalRPC.RemoveCardHandOpponentRPC(card.guid);
            GlobalRPC.AddCardGarbageTmpOpponentRPC(card.guid);
            GlobalRPC.SetOpponentManaRPC(this.mana);

            // Every extraction is also reported to the tutorial system.
            GameTutorialSystem.StartTutorial_ManaExtraction();
        }
    }


    //########################################################
    // 過剰マナ抽出
    public void ExcessManaExtraction(Card card, int bonus)
    {
        if( card != null ){
            // ローカルデータを削除
            this.hand.RemoveCard(card);
            // Unlike ManaExtraction, the card leaves the game: it is removed from CardManager and
            // one copy is returned to the supply. For card.mana 2 and bonus 1, mana rises by 3.
            CardManager.RemoveCard(card);
            this.mana += card.mana + bonus;

            // リモートデータを更新
            GlobalRPC.RemoveCardHandOpponentRPC(card.guid);
            GlobalRPC.RemoveCardByCardManagerRPC(card.guid);
            GlobalRPC.SetOpponentManaRPC(this.mana);
            GlobalRPC.AddSupplyCardRPC(card.id, 1);
        }
    }


    //########################################################
    // 手札からサプライに戻す
    public void BackToMarket(Card card)
    {
        if( card != null ){
            // ローカルデータを更新
            this.deck.RemoveCard(card);
            this.hand.RemoveCard(card);
            CardManager.RemoveCard(card);

            // リモートデータを更新
            GlobalRPC.RemoveCardDeckOpponentRPC(card.guid);
            GlobalRPC.RemoveCardHandOpponentRPC(card.guid);
            GlobalRPC.RemoveCardByCardManagerRPC(card.guid);
            // The supply count for this card id goes up by one.
            GlobalRPC.AddSupplyCardRPC(card.id, 1);
        }
    }


    //########################################################
    // ライフを減らす
    public void AddDamage(int damage)
    {
        // Zero returns before the pool, so it never changes totalDamage.
        if(damage == 0)
        {
            return;
        }

        int prevLife = this.life;
        // A negative damage value raises life. Life is clamped at 0 with no upper bound, so life 3
        // with damage 5 becomes 0.
        this.life -= damage;
        if(this.life < 0 ){
            this.life = 0;
        }

        // ライフが減ればダメージ、増えれば回復のリアクションを出す
        if(this.life < prevLife)
        {
            // The reaction always receives the requested amount, not the amount actually lost. In
            // the example above it shows 5 even though life only fell by 3.
            this.DamageReaction( damage );
        }
        else if(this.life > prevLife)
        {
            this.DamageReaction( damage );
        }

        // リモートデータを更新
        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.SetOpponentLifeRPC(this.life);
        }else if( CardGlobal.playerDataOpponent == this ){
            GlobalRPC.SetOwnLifeRPC(this.life);
        }
    }


    //########################################################
    // ライフを増やす
    public void AddLife( int addLife )
    {
        this.life += addLife;
        if(this.life < 0 ){
            this.life = 0;
        }

        // The amount is negated so a heal of 3 reaches DamageReaction as -3 and shows the recovery
        // effect. A negative addLife shows as damage.
        this.DamageReaction( -addLife );

        // リモートデータを更新
        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.SetOpponentLifeRPC(this.life);
        }else if( CardGlobal.playerDataOpponent == this ){
            GlobalRPC.SetOwnLifeRPC(this.life);
        }
    }

    //########################################################
    // マナを変更
    public void AddMana( int addMana )
    {
        // Mana is clamped at 0, and the new total is mirrored to the peer.
        this.mana += addMana;
        if(this.mana < 0 ){
            this.mana = 0;
        }

        // リモートデータを更新
        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.SetOpponentManaRPC(this.mana);
        }
        if( CardGlobal.playerDataOpponent == this ){
            GlobalRPC.SetOwnManaRPC(this.mana);
        }
    }

    //########################################################
    // マウスが乗っているか
    public bool IsCollisionToPoint(float x, float y)
    {
        // The hit area is the status frame at pos with the same 220 by 114 size that DrawStatus
        // draws, without the shake offset.
        return RectHelper.IsCollisionToPoint(new Rect(this.pos.x, this.pos.y, STATUS_FRAME_WIDTH, STATUS_FRAME_HEIGHT), x, y);
    }


    //########################################################
    // ダメージリアクションを止める
    public void DamageReactionPause()
    {
        // Starting a pause throws away anything pooled from an earlier pause.
        this.totalDamage = 0;
        this.isDamageReactionPlaying = false;
    }


    //########################################################
    // ダメージリアクションを再開する
    public void DamageReactionPlay()
    {
        // The flag is set before the pooled total is replayed; otherwise the call below would just
        // pool the amount again.
        this.isDamageReactionPlaying = true;

        // 止めている最中のダメージをここで入れる
        this.DamageReaction(this.totalDamage);
    }


    //########################################################
    // ダメージリアクションを開始
    public void DamageReaction(int damage)
    {
        if(this.isDamageReactionPlaying == false)
        {
            // 許可が出るまではダメージをプールする
            this.totalDamage += damage;
            return;
        }

        // A net zero, whether passed directly or left in the pool, produces no sound or effect.
        if(damage == 0)
        {
            return;
        }

        if(0<damage)
        {
            // A count of 20 makes the next 20 DrawStatus calls shake the frame.
            this.damageReactionCount = 20;

            SE.Play(SE.ID.Damage);

            // ダメージエフェクト
            DamageEffectManager.AddDamage(damage,
                                          this.pos.x + 110,
                                          this.pos.y + 5 + 26 * 2,
                                          0 );
        }
        else
        {
            SE.Play(SE.ID.Mana);

            // 回復エフェクト
            RecoveryEffectManager.AddEffect(-damage,
                                          this.pos.x + 110,
                                          this.pos.y + 5 + 26 * 2,
                                          0 );
        }
    }


    //########################################################
    // ステータス表示
    public void DrawStatus()
    {
        float status_frame_width = NetworkPlayerData.STATUS_FRAME_WIDTH;
        float status_frame_height = NetworkPlayerData.STATUS_FRAME_HEIGHT;
        float border = 3;
        float offsetY = -1;
        // Rows are spaced 22 px apart starting at offset -1: name, record, rate, life, then mana
        // at +87.
        float addY = 22;
        float offsetX = this.pos.x;
        float offsetY2 = this.pos.y;

        // ダメージリアクション
        if(0<this.damageReactionCount)
        {
            // Each call moves the frame by a new random offset of up to 4 px on each axis while
            // the count lasts.
            this.damageReactionCount--;

            offsetX += UnityEngine.Random.Range(-4f,4f);
            offsetY2 += UnityEngine.Random.Range(-4f,4f);

            // When a shake ends with life at 7 or below and BGM is playing, the music switches to
            // the Climax track with a fade value of 5.
            if((this.damageReactionCount == 0) && (this.life<=7) && (BGM.IsPlaying()))
            {
                BGM.PlayWithFade(BGM.ID.Climax, 5);
            }
        }

        Rect rect = new Rect(offsetX, offsetY2, status_frame_width, status_frame_height);
        GUIHelper.FillRect(rect, ColorHelper.RGBA2Color(228,200,129,255));
        GUIHelper.DrawRect(rect, Color.black, border);

        if( this.isSelector ){
            // The red border's alpha follows sin(Time.time*8), so it pulses about every 0.79 s
            // while isSelector is true.
            GUIHelper.DrawRect(rect, new Color(1,0,0,Mathf.Sin(Time.time*8)), border);
        }

        {
            // 名前
            string text = this.name;
            GUIHelper.Label(new Vector2(offsetX+status_frame_width/2, offsetY2+offsetY+addY*0), text, 20, Color.black, GUIHelper.TextAlign.HCenter);
        }
        {
            // 勝敗
            string text = this.matchingWin + CardStrings.GetString(CardStrings.ID.勝, CardGlobal.langage) + this.matchingLose + CardStrings.GetString(CardStrings.ID.敗, CardGlobal.langage);
            GUIHelper.Label(new Vector2(offsetX+status_frame_width/2, offsetY2+offsetY+addY*1), text, 20, Color.black, GUIHelper.TextAlign.HCenter);
        }
        {
            // レート
            string text = "Rate:" + this.matchingRate;
            GUIHelper.Label(new Vector2(offsetX+status_frame_width/2, offsetY2+offsetY+addY*2), text, 20, Color.black, GUIHelper.TextAlign.HCenter);
        }
        {
            // ライフ
            string text = "Life:" + this.life;
            GUIHelper.Label(new Vector2(offsetX+status_frame_width/2, offsetY2+offsetY+addY*3), text, 20, Color.black, GUIHelper.TextAlign.HCenter);
        }
        {
            // マナ
            string text = ":" + this.mana;
            float manaWidth = 20;
            int fontSize = 20;
            Vector2 textSize = GUIHelper.GetLabelSize(text, fontSize);
            float width = manaWidth+textSize.x;

            // The 20 px icon and the text are centered together as one group. With a text width of
            // 30 the group is 50 wide and starts 85 px into the frame.
            float x = offsetX + (status_frame_width-width)/2;
            float y = offsetY2+offsetY+addY*4;
            Texture2D texMana = CardTextureManager.texMana;
            // The icon is drawn 2 px lower than the text line.
            GUIHelper.DrawTexture(new Rect(x, y+2, manaWidth, manaWidth), texMana);
            x += manaWidth;
            GUIHelper.Label(new Vector2(x, y), text, fontSize, Color.black);
        }
    }


    //########################################################
    // カードを削除する
    public void RemoveCard(Card card)
    {
        bool findFlag = false;

        // アタック前などのハイライトなどを初期化
        card.Reflesh();

        // ### ローカルから消す

        // デッキ
        if(!findFlag && this.deck.IsExistCard(card)){
            this.deck.RemoveCard(card);

            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardDeckOpponentRPC(card.guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardDeckOwnRPC(card.guid);
            }
            findFlag = true;
        }

        // 手札
        if(!findFlag && this.hand.IsExistCard(card)){
            this.hand.RemoveCard(card);

            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardHandOpponentRPC(card.guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardHandOwnRPC(card.guid);
            }
            findFlag = true;
        }

        // 場
        if(!findFlag && this.field.IsExistCard(card)){
            this.field.RemoveCard(card);

            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardFieldOpponentRPC(card.guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardFieldOwnRPC(card.guid);
            }
            findFlag = true;
        }

        // ゴミ
        if(!findFlag && this.garbage.IsExistCard(card)){
            this.garbage.RemoveCard(card);

            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardGarbageOpponentRPC(card.guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardGarbageOwnRPC(card.guid);
            }
            findFlag = true;
        }
    }


    //########################################################
    // 購入
    public void GetSupply( Card.ID id, bool isForce = false )
    {
        // This returns with nothing created when the supply shows zero of this id.
        if(SupplySelector.IsCardZero(id)){
            return;
        }

        // The new card is owned by this player and lands in garbageTmp.
        Card card = CardFactory.CreateCard(id, CardGlobal.langage, this);

        // ローカルにふやす
        this.garbageTmp.AddCard(card);
        // A forced gain is free: it skips the cost and the supplyGetLeft decrement and sends no
        // mana or counter updates. Otherwise totalGetCost is subtracted here without checking the
        // current mana.
        if(!isForce){
            this.mana -= card.totalGetCost;
            this.supplyGetLeft--;
        }

        // リモートを更新
        GlobalRPC.CreateCardRPC(card);

        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.AddCardGarbageTmpOpponentRPC(card.guid);
            if(!isForce){
                GlobalRPC.SetOpponentManaRPC(this.mana);
                GlobalRPC.SetOpponentSupplyGetLeftRPC(supplyGetLeft);
            }
        }else if( CardGlobal.playerDataOpponent == this ){
            GlobalRPC.AddCardGarbageTmpOwnRPC(card.guid);
            if(!isForce){
                GlobalRPC.SetOwnManaRPC(this.mana);
                GlobalRPC.SetOwnSupplyGetLeftRPC(supplyGetLeft);
            }
        }
        // One copy is taken from the supply on every successful gain, forced or not.
        GlobalRPC.AddSupplyCardRPC(card.id, -1);
    }


    //########################################################
    // 購入
    public void GetSupplyToHand( Card.ID id, bool isForce = false )
    {
        if(SupplySelector.IsCardZero(id)){
            return;
        }

        // This works the same as GetSupply except the new card goes straight into this player's
        // hand.
        Card card = CardFactory.CreateCard(id, CardGlobal.langage, this);

        // ローカルにふやす
        this.hand.AddCard(card);
        if(!isForce){
            this.mana -= card.totalGetCost;
            this.supplyGetLeft--;
        }

        // リモートを更新
        GlobalRPC.CreateCardRPC(card);

        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.AddCardHandOpponentRPC(card.guid);
            if(!isForce){
                GlobalRPC.SetOpponentManaRPC(this.mana);
                GlobalRPC.SetOpponentSupplyGetLeftRPC(supplyGetLeft);
            }
        }else if( CardGlobal.playerDataOpponent == this ){
            GlobalRPC.AddCardHandOwnRPC(card.guid);
            if(!isForce){
                GlobalRPC.SetOwnManaRPC(this.mana);
                GlobalRPC.SetOwnSupplyGetLeftRPC(supplyGetLeft);
            }
        }
        GlobalRPC.AddSupplyCardRPC(card.id, -1);
    }

    //########################################################
    // 購入
    public void GetSupplyToOpponentHand( Card.ID id )
    {
        Debug.Log("GetSupplyToOpponentHand : " + id);

        if(SupplySelector.IsCardZero(id)){
            return;
        }

        // The target is the other player: the card is owned by the opponent and added to the
        // opponent's hand, with no cost or counter change for either side.
        NetworkPlayerData opponent=null;

        if( CardGlobal.playerDataOwn == this ){
            opponent = CardGlobal.playerDataOpponent;
        }else if( CardGlobal.playerDataOpponent == this ){
            opponent = CardGlobal.playerDataOwn;
        }

        Card card = CardFactory.CreateCard(id, CardGlobal.langage, opponent);

        // ローカルにふやす
        opponent.hand.AddCard(card);

        // リモートを更新
        GlobalRPC.CreateCardRPC(card);

        // The suffixes are swapped compared with the usual pattern because the receiving hand is
        // the other side. When this is the own player, the card lands in the peer's own hand.
        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.AddCardHandOwnRPC(card.guid);
        }else if(      CardGlobal.playerDataOpponent == this ){
            GlobalRPC.AddCardHandOpponentRPC(card.guid);
        }

        GlobalRPC.AddSupplyCardRPC(card.id, -1);
    }


    //########################################################
    // リフォームの母体を選択
    public void SelectRemodelOrigin( Card card )
    {
        // The chosen card leaves the game and returns one copy to the supply, like
        // ExcessManaExtraction but without any mana gain.
        if( card != null ){
            // ローカルデータを更新
            this.hand.RemoveCard(card);
            CardManager.RemoveCard(card);

            // リモートデータを更新
            if( CardGlobal.playerDataOwn == this ){
                GlobalRPC.RemoveCardHandOpponentRPC(card.guid);
            }else if( CardGlobal.playerDataOpponent == this ){
                GlobalRPC.RemoveCardHandOwnRPC(card.guid);
            }
            GlobalRPC.RemoveCardByCardManagerRPC(card.guid);
            GlobalRPC.AddSupplyCardRPC(card.id, 1);
        }
    }


    //########################################################
    // リフォームを実行
    public void GetRemodel( Card.ID id )
    {
        // The new card goes to garbageTmp with no cost and no supplyGetLeft change. The supply
        // loses one copy of the new id.
        Card card = CardFactory.CreateCard(id, CardGlobal.langage, this);

        // ローカルにふやす
        this.garbageTmp.AddCard(card);

        // リモートを更新
        GlobalRPC.CreateCardRPC(card);

        // 相手に送信
        if( CardGlobal.playerDataOwn == this ){
            GlobalRPC.AddCardGarbageTmpOpponentRPC(card.guid);
        }else if( CardGlobal.playerDataOpponent == this ){
            GlobalRPC.AddCardGarbageTmpOwnRPC(card.guid);
        }
        GlobalRPC.AddSupplyCardRPC(card.id, -1);
    }


    //########################################################
    // サプライを購入できるか
    public bool CanGetSupplyOwn()
    {
        // Mana is not checked here; only turn, phase and the remaining gain count are.
        return (GlobalRPC.IsOwnTurn() && (GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase) && 0 < this.supplyGetLeft);
    }


    //########################################################
    // サプライを購入できるか
    public bool CanGetSupplyOpponent()
    {
        return (GlobalRPC.IsOpponentTurn() && (GlobalRPC.modeOpponent == GlobalRPC.Mode.MainPhase) && 0 < this.supplyGetLeft);
    }


    //########################################################
    // 攻撃できるか
    public bool CanAttackOwn()
    {
        // A field card able to attack must also exist, via field.IsExistCanAttackCard.
        return (GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase && 0 < this.attackLeft && this.field.IsExistCanAttackCard());
    }


    //########################################################
    // 攻撃できるか
    public bool CanAttackOpponent()
    {
        return (GlobalRPC.IsOpponentTurn() && GlobalRPC.modeOpponent == GlobalRPC.Mode.MainPhase && 0 < this.attackLeft && this.field.IsExistCanAttackCard());
    }


    //########################################################
    // ブロックできるか
    public bool CanBlock(NetworkPlayerData opponent)
    {
        // The result depends only on this field and the attackers currently in AttackerManager;
        // the opponent argument is not read.
        return this.field.IsExistCanBlockCard(AttackerManager.GetCardList());
    }


    //########################################################
    // マナ余剰分抽出を開始できるか
    public bool CanMultiManaExtraction()
    {
        // This check exists only for the own side and defers the hand condition to
        // hand.CanMultiManaExtraction.
        return (GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase && this.hand.CanMultiManaExtraction());
    }


    //########################################################
    // 攻撃フェイズを開始
    public void StartAttackPhase()
    {
        // Each attack phase uses one attack, and the new count is mirrored to the peer.
        this.attackLeft--;
        if( this == CardGlobal.playerDataOwn ){
            GlobalRPC.SetOpponentAttackLeftRPC(this.attackLeft);
        }else if( this == CardGlobal.playerDataOpponent ){
            GlobalRPC.SetOwnAttackLeftRPC(this.attackLeft);
        }
    }


    //########################################################
    // 次ターン開始時にセットすべきパラメータ
    public void Upkeep()
    {
        // Both per-turn allowances reset to 1. Mana is not changed here but is sent again along
        // with the counters.
        this.supplyGetLeft = 1;
        this.attackLeft = 1;

        if( this == CardGlobal.playerDataOwn ){
            GlobalRPC.SetOpponentManaRPC(this.mana);
            GlobalRPC.SetOpponentSupplyGetLeftRPC(this.supplyGetLeft);
            GlobalRPC.SetOpponentAttackLeftRPC(this.attackLeft);
        }else if( this == CardGlobal.playerDataOpponent ){
            GlobalRPC.SetOwnManaRPC(this.mana);
            GlobalRPC.SetOwnSupplyGetLeftRPC(this.supplyGetLeft);
            GlobalRPC.SetOwnAttackLeftRPC(this.attackLeft);
        }
    }


    //########################################################
    // 指定したカードが、全体で何枚あるか
    public int IsExistCardNum(Card.ID id)
    {
        // The count covers deck, hand, field and garbage only; cards in deckTmp or garbageTmp are
        // not counted.
        int num = 0;
        {
            int deckNum = this.deck.IsExistCardNum(id);
            int handNum = this.hand.IsExistCardNum(id);
            int fieldNum = this.field.IsExistCardNum(id);
            int garbageNum = this.garbage.IsExistCardNum(id);

            num += deckNum;
            num += handNum;
            num += fieldNum;
            num += garbageNum;
        }
        return num;
    }

    //########################################################
    // ターンが始まった時のタイミングで行う処理
    public void OnStartTurn()
    {
    }
}
