/*
 * Runs one match screen of the card game. InitScreen resets shared state, registers turn and card
 * callbacks and starts the InitDeckHand coroutine. That coroutine lays out both players' areas and
 * has the server, or the single offline instance, choose lives, turn order and the market, then
 * steps both sides through deck setup, card creation and card sync before dealing opening hands.
 * From then on UpdateScreen drives the turn state machine held in GlobalRPC.modeOwn and
 * modeOpponent each frame, also playing the CPU's side offline, counts down turn clocks, resolves
 * combat in ExecCombatDamageStep and checks for the end of the game. DrawScreen renders whatever
 * phase those modes show, and WaitAndGameResult applies the result.
 */
#define USE_LOG

using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class GameScreen : BaseScreen
{
	/// <summary>
	/// 持ち時間自分通常
	/// </summary>
	const float InitRestOwnTime = 60.0f;
	/// <summary>
	/// 持ち時間相手通常
	/// </summary>
	const float InitRestOpponentTime = 30.0f;
	/// <summary>
	/// 持ち時間相手ブロッカー
	/// </summary>
	const float InitRestOpponentTimeByBlocker = 10.0f;

	/// <summary>
	/// Local screen state. It switches to Result on the first frame GlobalRPC reports Result, which
	/// starts the result coroutine exactly once and enables the tap-anywhere return to the title in
	/// DrawScreen.
	/// </summary>
	private Mode mode = Mode.Playing;
	/// <summary>
	/// Singleton helpers owned outside this class. This screen initialises them, updates whichever
	/// one has focus and draws them every frame.
	/// </summary>
	private GarbageViewer garbageViewer = GarbageViewer.GetInstance();
	private SlideTextureManager slideTextureManager = SlideTextureManager.GetInstance();
	/// <summary>
	/// Fetched and initialised in InitScreen, where its button callbacks are pointed at this
	/// screen's handlers.
	/// </summary>
	private CardViewer cardViewer;
	private CardImprovementPlan improvementPlan = CardImprovementPlan.GetInstance();
	private CardDreamDivination dreamDivination = CardDreamDivination.GetInstance();
	private MatchingRateEffector matchingRateEffector = MatchingRateEffector.GetInstance();
	private CardPayAddSelector payAddSelector = CardPayAddSelector.GetInstance();
	/// <summary>
	/// Not read anywhere in the code shown here.
	/// </summary>
	private bool isShowCutinView = true;
	/// <summary>
	/// When set, a left click on a drawn card opens it in the card viewer instead of normal board
	/// input; the Back button in DrawScreen clears it.
	/// </summary>
	private bool isSelectViewCard = false;
	/// <summary>
	/// When set, a left click on a drawn card toggles it between tapped and untapped; the Back
	/// button in DrawScreen clears it.
	/// </summary>
	private bool isSelectTapCard = false;
	/// <summary>
	/// Discards owed by Funsho attackers that hit the defending player in the last combat. The
	/// count is turned into a discard selection only after the attack phase finishes, and is then
	/// reset to 0.
	/// </summary>
	private int registDiscardNum = 0;
	/// <summary>
	/// Countdown in seconds before the Game scene reloads. Any positive value makes UpdateScreen
	/// and DrawScreen return early, showing only the match-found banner.
	/// </summary>
	private float restartGame = 0.0f;
	/// <summary>
	/// Result of TalkSystem.Update this frame. On a disconnect it decides whether DrawScreen shows
	/// the talk and share button or the return-to-title banner.
	/// </summary>
	private bool isEnableTalk = false;
	/// <summary>
	/// This player's clock. It holds the normal turn time on the own turn and the blocker-choice
	/// time on the opponent's turn, as set by OnStartTurn.
	/// </summary>
	private float restOwnTime = InitRestOwnTime;
	/// <summary>
	/// Opponent clocks are only counted down and displayed on this side, never acted on.
	/// OnStartTurn replaces these initial values at every turn start.
	/// </summary>
	private float restOpponentTimeNormal = InitRestOwnTime;
	private float restOpponentTimeBlocker = InitRestOwnTime;
	/// <summary>
	/// Slowness bookkeeping per side: how many turns ended with under 10 seconds left, and the
	/// seconds, capped at 40, subtracted from later turn times.
	/// </summary>
	private int restOwnTimePenaltyCount = 0;
	private float restOwnTimePenaltyTime = 0;
	private int restOpponentTimePenaltyCount = 0;
	private float restOpponentTimePenaltyTime = 0;
	/// <summary>
	/// Field cards snapshot at turn start whose start-of-turn skills have not yet run.
	/// DoInStartTurn removes each card as its skill starts.
	/// </summary>
	private List<Card> blueFireDemonSkillList = new List<Card>();
	private List<Card> aGoodDreamSkillList = new List<Card>();
	/// <summary>
	/// Set from outside this class while a card asks for a sacrifice or a good dream target; this
	/// screen only reads them to choose the centre prompt.
	/// </summary>
	public static bool isSelectSacrifice = false;
	public static bool isSelectAGoodDream = false;
	/// <summary>
	/// Own rating just before the result is applied; it is the start value of the rating animation.
	/// </summary>
	private int matchingRateOld;
	/// <summary>
	/// Ratings of both players captured when the match starts; WaitAndGameResult uses them as
	/// winner and loser ratings for the rating change.
	/// </summary>
	private int matchingRateOwnOld;
	private int matchingRateOpponentOld;
	/// <summary>
	/// Turned on 0.8 seconds into the result sequence; DrawShareButton turns it off after one
	/// press.
	/// </summary>
	private bool isShowShareButton = false;
	/// <summary>
	/// Optional market specification read by InitDeckHand: card ids to put in the market,
	/// optionally followed by a pipe and ids to leave out of the random pool. Each part is comma
	/// separated and matched against Card.ID names.
	/// </summary>
	public static string marketCardListText = null;
	
	/// <summary>
	/// Inits the screen.
	/// </summary>
	protected override void InitScreen ()
	{
		// Talk and RPC state are reset and the turn callbacks registered before anything else,
		// because the later init calls and the setup coroutine read GlobalRPC.
		TalkSystem.Init();
		GlobalRPC.Reset ();
		GlobalRPC.winner = GlobalRPC.Winner.Null;
		GlobalRPC.onStartTurn = OnStartTurn;
		GlobalRPC.onEndTurn = OnEndTurn;
		GlobalRPC.isServer = Network.isServer;
		GlobalRPC.isClient = Network.isClient;
		improvementPlan.Init();
		dreamDivination.Init();
		payAddSelector.Init();

		//ネットワーク初期化(オフライン初期化)
		if ((Network.peerType == NetworkPeerType.Disconnected) || (Network.connections.Length < 1)) 
		{
			GlobalRPC.networkMode = GlobalRPC.NetworkMode.Offline;
			NetworkPlayerManager.own.InitOffline();

			if ((Network.peerType != NetworkPeerType.Disconnected) && (Network.connections.Length < 1)) 
			{
				// The first callback takes hand and field control away while the phrase is shown
				// and the second gives it back; the null checks cover a phrase that runs before
				// the player data exists.
				TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Egao, TalkSystem.FacePlace.OverCenter, CardStrings.GetString(CardStrings.ID.対戦相手が見つからなかったからCPUと対戦しながら誰かが来てくれるのを待ってみましょう, CardGlobal.langage), delegate {
					if (CardGlobal.playerDataOwn != null)
					{
						CardGlobal.playerDataOwn.hand.isControl = false;
						CardGlobal.playerDataOwn.field.isControl = false;
					}}, delegate {
					if (CardGlobal.playerDataOwn != null)
					{
						CardGlobal.playerDataOwn.hand.isControl = true;
						CardGlobal.playerDataOwn.field.isControl = true;
					}});
			}
		}
		else
		{
			GlobalRPC.networkMode = GlobalRPC.NetworkMode.Online;
		}

		// Only the server decides the time limit and sends it to the client. Online matching
		// always has one, online room games only when the room enables it, and every other case
		// has none, so offline games never run the clocks.
		if (Network.isServer)
		{
			if ((CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦) && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online))
			{
				GlobalRPC.SetIsTimeLimitRPC(true);
			}
			else if ((CardGlobal.gameMode == CardGlobal.GameMode.ルーム対戦) && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) && CardGlobal.isRoomTimeLimit)
			{
				GlobalRPC.SetIsTimeLimitRPC(true);
			}
			else
			{
				GlobalRPC.SetIsTimeLimitRPC(false);
			}
		}

		// Per-match helpers are reset before the card manager and viewer, which the later
		// callbacks rely on.
		CardUse.Init();
		CardCPU.Init();
		CardImageManager.Init();
		CardTextureManager.Init();
		Nowloading.Init();

		// Clears attacker, blocker and damage-order pairings so no selection from an earlier game
		// carries into this one.
		AttackerManager.RemoveAllCard ();
		BlockerManager.RemoveAllCard ();
		CombatDamageOrderManager.RemoveAllCard ();
		FireEffectManager.Init ();
		DamageEffectManager.Init ();
		RecoveryEffectManager.Init ();
		EmotionManager.Init();

		//カードマネージャー初期化
		CardManager.Init ();
		
		cardViewer = CardViewer.GetInstance();
		cardViewer.Init();
		// Card viewer buttons route back into the handlers below, each of which acts on the
		// player's own data.
		cardViewer.onButtonManaExtraction = OnButtonManaExtraction;
		cardViewer.onButtonUseCard = OnButtonUseCard;
		cardViewer.onButtonDiscard = OnButtonDiscard;
		cardViewer.onButtonExcessManaExtraction = OnButtonExcessManaExtraction;
		cardViewer.onButtonRemodel = OnButtonRemodel;
		cardViewer.onButtonBackToMarket = OnButtonBackToMarket;

		// Every card death goes through OnDeadCard, which moves the card away after a half-second
		// delay.
		Card.onDead = OnDeadCard;
		slideTextureManager.Init();
		// Closes every selector and viewer before the first frame, the same reset OnStartTurn
		// performs each turn.
		ResetSelector();

		// Setup continues over many frames in InitDeckHand; UpdateScreen and DrawScreen hold back
		// until both modes reach StartGame.
		StartCoroutine (InitDeckHand ());
	}

	/// <summary>
	/// 自分の持ち時間を減らすかどうか(通常)
	/// </summary>
	/// <returns><c>true</c> if this instance is advance own time normal; otherwise, <c>false</c>.</returns>
	private bool IsAdvanceOwnTimeNormal()
	{
		// The own turn clock runs only with a time limit, online, on the own turn, while the
		// opponent is not picking discards, while this side is not waiting for the opponent's
		// blockers, and before EndGame. The last test depends on the declared order of
		// GlobalRPC.Mode.
		return (GlobalRPC.isTimeLimit && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) && GlobalRPC.IsOwnTurn() && 
			        (GlobalRPC.modeOpponent != GlobalRPC.Mode.DiscardSelector) && 
			        (GlobalRPC.modeOwn != GlobalRPC.Mode.WaitOpponentSelectBlocker) && 
			        (GlobalRPC.modeOwn < GlobalRPC.Mode.EndGame));
	}

	/// <summary>
	/// 自分の持ち時間を減らすかどうか(ブロック選択)
	/// </summary>
	/// <returns><c>true</c> if this instance is advance own time select blocker; otherwise, <c>false</c>.</returns>
	private bool IsAdvanceOwnTimeSelectBlocker()
	{
		// On the opponent's turn the own clock runs only while the opponent waits for this player
		// to pick blockers.
		return (GlobalRPC.isTimeLimit && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) && GlobalRPC.IsOpponentTurn() && 
			        (GlobalRPC.modeOpponent == GlobalRPC.Mode.WaitOpponentSelectBlocker));
	}

	/// <summary>
	/// 自分の持ち時間を減らすかどうか
	/// </summary>
	/// <returns><c>true</c> if this instance is advance own time; otherwise, <c>false</c>.</returns>
	private bool IsAdvanceOwnTime()
	{
		// Used by DrawScreen to decide whether the own clock label is shown at all.
		return IsAdvanceOwnTimeNormal() || IsAdvanceOwnTimeSelectBlocker();
	}

	/// <summary>
	/// 相手の持ち時間を減らすかどうか(通常)
	/// </summary>
	/// <returns><c>true</c> if this instance is advance opponent time normal; otherwise, <c>false</c>.</returns>
	private bool IsAdvanceOpponentTimeNormal()
	{
		// Mirror of the own-turn test from the opponent's side: its normal clock runs on its turn
		// unless this side is discarding, it is waiting for blockers, or the game has ended.
		return (GlobalRPC.isTimeLimit && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) && GlobalRPC.IsOpponentTurn() && 
			        (GlobalRPC.modeOwn != GlobalRPC.Mode.DiscardSelector) && 
			        (GlobalRPC.modeOpponent != GlobalRPC.Mode.WaitOpponentSelectBlocker)&& 
			        (GlobalRPC.modeOwn < GlobalRPC.Mode.EndGame));
	}

	/// <summary>
	/// 相手の持ち時間を減らすかどうか(ブロック選択)
	/// </summary>
	/// <returns><c>true</c> if this instance is advance opponent time blocker; otherwise, <c>false</c>.</returns>
	private bool IsAdvanceOpponentTimeBlocker()
	{
		// The opponent's blocker clock runs on the own turn while this side waits for the
		// opponent's blockers.
		return (GlobalRPC.isTimeLimit && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) && GlobalRPC.IsOwnTurn() && 
			        (GlobalRPC.modeOwn == GlobalRPC.Mode.WaitOpponentSelectBlocker));
	}

	/// <summary>
	/// ブロック可能数取得
	/// </summary>
	/// <returns>The blocker number.</returns>
	/// <param name="playerBlocker">Player blocker.</param>
	/// <param name="playerAttacker">Player attacker.</param>
	private int GetBlockerNum(NetworkPlayerData playerBlocker, NetworkPlayerData playerAttacker)
	{
		// Counts cards on the blocker's field that can block at least one card on the attacker's
		// field; each card counts once however many it could block. Example: three field cards of
		// which two can block something gives 2.
		int blockerNum = 0;

		foreach (Card c1 in playerBlocker.field.GetCardList())
		{
			bool canBlock = false;
			foreach (Card c2 in playerAttacker.field.GetCardList())
			{
				if (c1.CanBlock(c2))
				{
					canBlock = true;
					break;
				}
			}

			if (canBlock)
			{
				blockerNum++;
			}
		}

		return blockerNum;
	}

	/// <summary>
	/// ターン開始時の処理
	/// </summary>
	private void OnStartTurn()
	{
		// Selectors and combat tables are cleared at every turn start, so a half-finished
		// selection never leaks into the next turn.
		ResetSelector();
		
		if (GlobalRPC.IsOwnTurn())
		{
			// Own turn: the own clock is 60 minus the own penalty, and the opponent's blocker time
			// is 10 seconds per possible blocker, raised to at least 30. Example: 4 possible
			// blockers gives 40 seconds, 2 gives 20 which becomes 30, and a 20-second penalty
			// leaves an own clock of 40.
			restOwnTime = InitRestOwnTime - restOwnTimePenaltyTime;
			restOpponentTimeBlocker = InitRestOpponentTimeByBlocker * GetBlockerNum(CardGlobal.playerDataOpponent, CardGlobal.playerDataOwn);
			if (restOpponentTimeBlocker < InitRestOpponentTime)
			{
				restOpponentTimeBlocker = InitRestOpponentTime;
			}

			// The opponent's normal clock takes the same value, though it does not run during this
			// player's turn.
			restOpponentTimeNormal = restOpponentTimeBlocker;
		}
		else
		{
			// Opponent's turn: the roles swap. The own clock becomes blocker time from this
			// player's possible blockers with the same 30-second floor, and the opponent's clock
			// is 60 minus its penalty.
			restOwnTime = InitRestOpponentTimeByBlocker * GetBlockerNum(CardGlobal.playerDataOwn, CardGlobal.playerDataOpponent);
			if (restOwnTime < InitRestOpponentTime)
			{
				restOwnTime = InitRestOpponentTime;
			}

			restOpponentTimeNormal = InitRestOwnTime - restOpponentTimePenaltyTime;
			restOpponentTimeBlocker = restOpponentTimeNormal;
		}
	}

	/// <summary>
	/// ターン終了時の処理
	/// </summary>
	private void OnEndTurn()
	{
		// The penalty is updated before the next OnStartTurn reads it, using whichever turn
		// GlobalRPC reports when this callback runs.
		UpdateRestTimePenalty();
	}

	/// <summary>
	/// ターン開始時初期化
	/// </summary>
	void InitInStartTurn()
	{
		// Card use state is reset for the new turn before any start-of-turn skill runs.
		CardUse.Init();

		blueFireDemonSkillList.Clear();
		// Only the side that runs this turn's logic snapshots a field: the own field on the own
		// turn, or the CPU's field on its turn offline. On an online opponent turn both lists stay
		// empty.
		if (GlobalRPC.IsOwnTurn())
		{
			blueFireDemonSkillList.AddRange(CardGlobal.playerDataOwn.field.GetCardList());
		}
		else if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			blueFireDemonSkillList.AddRange(CardGlobal.playerDataOpponent.field.GetCardList());
		}

		aGoodDreamSkillList.Clear();
		if (GlobalRPC.IsOwnTurn())
		{
			aGoodDreamSkillList.AddRange(CardGlobal.playerDataOwn.field.GetCardList());
		}
		else if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			aGoodDreamSkillList.AddRange(CardGlobal.playerDataOpponent.field.GetCardList());
		}

		// Starts the chain of start-of-turn skills.
		DoInStartTurn();
	}
	/// <summary>
	/// Runs at most one pending skill per call and passes itself as the completion callback, so
	/// skills run one after another, every CardBlueFireDemonSkill before any CardAGoodDreamSkill.
	/// Removing the card and returning at once means the foreach never resumes over the changed
	/// list; the next call starts a fresh pass. With nothing executable it simply returns and the
	/// chain ends.
	/// </summary>
	void DoInStartTurn()
	{
		//ターン開始時としてやりたい処理を記述（青い大魔王、良い夢を持つ大天使など）
		foreach (Card card in blueFireDemonSkillList)
		{
			if (CardBlueFireDemonSkill.IsCanExecute(card))
			{
				blueFireDemonSkillList.Remove(card);
				CardBlueFireDemonSkill.Execute(card, DoInStartTurn);
				return;
			}
		}
		foreach (Card card in aGoodDreamSkillList)
		{
			if (CardAGoodDreamSkill.IsCanExecute(card))
			{
				aGoodDreamSkillList.Remove(card);
				CardAGoodDreamSkill.Execute(card, DoInStartTurn);
				return;
			}
		}
	}

	/// <summary>
	/// Counts good dream skills still waiting to run. DrawScreen shows this plus 1, because the
	/// skill in progress was removed from the list before it executed.
	/// </summary>
	int GetAGoodDreamSkillNum()
	{
		int skillNum = 0;
		foreach (Card card in aGoodDreamSkillList)
		{
			if (CardAGoodDreamSkill.IsCanExecute(card))
			{
				skillNum++;
			}
		}

		return skillNum;
	}

	/// <summary>
	/// デッキと手札の初期化
	/// </summary>
	private IEnumerator InitDeckHand()
	{
		// Waits until GlobalRPC reports a mode between FinishInitPlayerData and FinishSetupDeck,
		// so both player data objects exist before they are positioned.
		while (true)
		{
			if (GlobalRPC.IsModeInRange(GlobalRPC.Mode.FinishInitPlayerData, GlobalRPC.Mode.FinishSetupDeck))
			{
				break;
			}
			
			yield return null;
		}
		
		// Layout in pixels: own items sit below the screen's vertical centre and opponent items
		// above it, placed from the right edge and the centre line. Example on a 1280x720 area:
		// both decks are at x 1142, 128 plus 10 in from the right edge.
		Rect screenRect = GUIHelper.GetScreenAreaRect();
		
		//プレイヤーデータの位置
		CardGlobal.playerDataOwn.pos = new Vector2(screenRect.width - 10.0f - NetworkPlayerData.STATUS_FRAME_WIDTH, screenRect.height / 2 + 2.0f);
		CardGlobal.playerDataOpponent.pos = new Vector2(screenRect.width - 10.0f - NetworkPlayerData.STATUS_FRAME_WIDTH, screenRect.height / 2 - 2.0f - NetworkPlayerData.STATUS_FRAME_HEIGHT);
		CardGlobal.playerDataOwn.mana = 0;
		CardGlobal.playerDataOpponent.mana = 0;
		
		//カードの位置
		CardGlobal.playerDataOwn.deck.pos = new Vector2(screenRect.width - 128.0f - 10.0f, screenRect.height / 2.0f + NetworkPlayerData.STATUS_FRAME_HEIGHT + 5.0f);
		CardGlobal.playerDataOpponent.deck.pos = new Vector2(screenRect.width - 128.0f - 10.0f, screenRect.height / 2.0f - 119.0f - 180.0f);
		CardGlobal.playerDataOwn.hand.isControl = true;
		CardGlobal.playerDataOwn.hand.isOwn = true;
		// Hands are centred horizontally, the own one 190 px above the bottom and the opponent's
		// 10 px from the top. Only the own hand and field accept control.
		CardGlobal.playerDataOwn.hand.pos = new Vector2((screenRect.width - Hand.HAND_WIDTH) / 2.0f, screenRect.height - 180.0f - 10.0f);
		CardGlobal.playerDataOpponent.hand.isControl = false;
		CardGlobal.playerDataOpponent.hand.isOwn = false;
		CardGlobal.playerDataOpponent.hand.pos = new Vector2((screenRect.width - Hand.HAND_WIDTH) / 2.0f, 10.0f);
		CardGlobal.playerDataOwn.field.pos = new Vector2((screenRect.width - PlayerField.WIDTH) / 2.0f, screenRect.height / 2.0f + 10.0f);
		CardGlobal.playerDataOwn.field.isControl = true;
		CardGlobal.playerDataOwn.field.owner = CardGlobal.playerDataOwn;
		CardGlobal.playerDataOpponent.field.pos = new Vector2((screenRect.width - PlayerField.WIDTH) / 2.0f, screenRect.height / 2.0f - 10.0f - 180.0f);
		CardGlobal.playerDataOpponent.field.isControl = false;
		CardGlobal.playerDataOpponent.field.owner = CardGlobal.playerDataOpponent;
		CardGlobal.playerDataOwn.garbage.owner = CardGlobal.playerDataOwn;
		CardGlobal.playerDataOwn.garbageTmp.owner = CardGlobal.playerDataOwn;
		CardGlobal.playerDataOwn.garbage.pos = new Vector2(screenRect.width - 128.0f - 10.0f, screenRect.height / 2.0f + 119.0f + 180.0f + 10.0f);
		// The temporary discard pile sits one slot (128 plus 10 px) to the left of the discard
		// pile, on the same row.
		CardGlobal.playerDataOwn.garbageTmp.pos = new Vector2(screenRect.width - 128.0f - 10.0f - 128.0f - 10.0f, screenRect.height / 2.0f + 119.0f + 180.0f + 10.0f);
		CardGlobal.playerDataOwn.garbage.name = CardStrings.GetString(CardStrings.ID.捨て山, CardGlobal.langage);
		CardGlobal.playerDataOwn.garbageTmp.name = CardStrings.GetString(CardStrings.ID.一時捨て山, CardGlobal.langage);
		CardGlobal.playerDataOpponent.garbage.owner = CardGlobal.playerDataOpponent;
		CardGlobal.playerDataOpponent.garbageTmp.owner = CardGlobal.playerDataOpponent;
		CardGlobal.playerDataOpponent.garbage.pos = new Vector2(screenRect.width - 128.0f - 10.0f, screenRect.height / 2.0f - 119.0f - 180.0f - 10.0f - 180.0f - 10.0f);
		CardGlobal.playerDataOpponent.garbageTmp.pos = new Vector2(screenRect.width - 128.0f - 10.0f - 128.0f - 10.0f, screenRect.height / 2.0f - 119.0f - 180.0f - 10.0f - 180.0f - 10.0f);
		CardGlobal.playerDataOpponent.garbage.name = CardStrings.GetString(CardStrings.ID.捨て山, CardGlobal.langage);
		CardGlobal.playerDataOpponent.garbageTmp.name = CardStrings.GetString(CardStrings.ID.一時捨て山, CardGlobal.langage);

		// Own name and matching record come from saved globals and are also sent to the other side
		// through SetOpponentPlayerStatusRPC.
		CardGlobal.playerDataOwn.name = CardGlobal.playerName;
		CardGlobal.playerDataOwn.matchingWin = CardGlobal.matchingWin;
		CardGlobal.playerDataOwn.matchingLose = CardGlobal.matchingLose;
		CardGlobal.playerDataOwn.matchingDraw = CardGlobal.matchingDraw;
		CardGlobal.playerDataOwn.matchingDisconnect = CardGlobal.matchingDisconnect;
		CardGlobal.playerDataOwn.matchingRate = CardGlobal.matchingRate;
		GlobalRPC.SetOpponentPlayerStatusRPC(CardGlobal.playerName, CardGlobal.matchingWin, CardGlobal.matchingLose, CardGlobal.matchingDraw, CardGlobal.matchingDisconnect, CardGlobal.matchingRate);

		//2人でデータをやりとりして設定
		if (Network.isServer || (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline))
		{
			//ライフを決める
			if (CardGlobal.gameMode == CardGlobal.GameMode.ルーム対戦)
			{
				// Room games use the room's life setting; every other mode starts both players at
				// 25.
				CardGlobal.playerDataOwn.life = CardGlobal.playerDataOpponent.life = CardGlobal.roomLife;
			}
			else
			{
				CardGlobal.playerDataOwn.life = CardGlobal.playerDataOpponent.life = 25;
			}
			// Both lives are equal at this point, so sending own life through SetOpponentLifeRPC
			// and opponent life through SetOwnLifeRPC delivers the same value either way.
			GlobalRPC.SetOpponentLifeRPC(CardGlobal.playerDataOwn.life);
			GlobalRPC.SetOwnLifeRPC(CardGlobal.playerDataOpponent.life);

			//手番をランダムで設定
			if (GameTutorialSystem.isTutorialNow)
			{
				GlobalRPC.SetTurnRPC(GlobalRPC.Turn.Server);
			}
			else if ((CardGlobal.gameMode == CardGlobal.GameMode.ルーム対戦) && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) && 
				Network.isServer && (CardGlobal.roomMove != CardGlobal.Move.Random))
			{
				if (CardGlobal.roomMove == CardGlobal.Move.First)
				{
					GlobalRPC.SetTurnRPC(GlobalRPC.Turn.Server);
				}
				else
				{
					GlobalRPC.SetTurnRPC(GlobalRPC.Turn.Client);
				}
			}
			else
			{
				int rnd = UnityEngine.Random.Range(0, 2);
				if (rnd == 0)
				{
					GlobalRPC.SetTurnRPC(GlobalRPC.Turn.Server);
				}
				else
				{
					GlobalRPC.SetTurnRPC(GlobalRPC.Turn.Client);
				}
			}

			//カードリストを作成
			List<Card.ID> allCardIdList = new List<Card.ID>();
			for(Card.ID id=Card.ID.Start;id<Card.ID.Max;id++)
			{
				if (Card.IsConstCard(id))
				{
					continue;
				}
				allCardIdList.Add(id);
			}

			//各カードごとにマーケットに何枚あるか記録
			Dictionary<Card.ID,int> cardIdList = new Dictionary<Card.ID, int>();
			for(Card.ID id=Card.ID.Start;id<Card.ID.Max;id++)
			{
				if (Card.IsConstCard(id))
				{
					cardIdList.Add(id, CardNumInMarket(id));
				}
			}

			// Default slot targets: 6 creature and 6 non-creature cards, of which up to 4 of each
			// kind should cost 5 or less.
			int addSupplyCardCreatureNum = 6;
			int addSupplyCardCreatureLowCostNum = 4;
			int addSupplyCardNoneCreatureNum = 6;
			int addSupplyCardNoneCreatureLowCostNum = 4;

			//使用する指定のカードデータを作る
			if ((marketCardListText != null) && (marketCardListText != string.Empty))
			{
				List<Card.ID> tmpCardIdListCreature = new List<Card.ID>();
				List<Card.ID> tmpCardIdListNoneCreature = new List<Card.ID>();
				//クエリで指定されたカードリストを使用する
				string[] marketCardListTexts = marketCardListText.Split('|');
				// Listed entries are compared with Card.ID names through ToString, so an entry
				// that matches no id in the pool is ignored.
				string[] marketCardIds = marketCardListTexts[0].Split(',');

				//クエリで指定されていないカードリストは除外する
				if (marketCardListTexts.Length >= 2)
				{
					// Ids after the pipe are dropped from the random pool; ParseToID turns each
					// text entry into an id.
					string[] marketNoUseCardIds = marketCardListTexts[1].Split(',');
					foreach (string marketNoUseCardId in marketNoUseCardIds)
					{
						allCardIdList.Remove(Card.ParseToID(marketNoUseCardId));
					}
				}

				// For each pool card named in the list: a creature uses a creature slot, or a
				// non-creature slot once creature slots are gone, and the reverse for
				// non-creatures. A cost of 5 or less also uses a low-cost slot of its own kind
				// while any remain. Example: 7 listed creatures use all 6 creature slots and 1
				// non-creature slot.
				foreach (Card.ID id in allCardIdList)
				{
					Card card = CardFactory.CreateCard(id,CardGlobal.langage);
					foreach (string marketCardId in marketCardIds)
					{
						if (id.ToString() == marketCardId)
						{		
							//追加枠判定
							if (card.IsCreature())
							{
								tmpCardIdListCreature.Add(id);
								if (addSupplyCardCreatureNum > 0)
								{
									addSupplyCardCreatureNum--;
								}
								else if (addSupplyCardNoneCreatureNum > 0)
								{
									addSupplyCardNoneCreatureNum--;
								}
								
								if ((addSupplyCardCreatureLowCostNum > 0) && (card.getCost <= 5))
								{
									addSupplyCardCreatureLowCostNum--;
								}
							}
							else
							{
								tmpCardIdListNoneCreature.Add(id);
								if (addSupplyCardNoneCreatureNum > 0)
								{
									addSupplyCardNoneCreatureNum--;
								}
								else if (addSupplyCardCreatureNum > 0)
								{
									addSupplyCardCreatureNum--;
								}
								
								if ((addSupplyCardNoneCreatureLowCostNum > 0) && (card.getCost <= 5))
								{
									addSupplyCardNoneCreatureLowCostNum--;
								}
							}
						}
					}
				}

				// Listed cards enter the market and leave the random pool.
				foreach (Card.ID id in tmpCardIdListCreature)
				{
					cardIdList.Add(id, CardNumInMarket(id));
					allCardIdList.Remove(id);
				}
				foreach (Card.ID id in tmpCardIdListNoneCreature)
				{
					cardIdList.Add(id, CardNumInMarket(id));
					allCardIdList.Remove(id);
				}

				// Counts what the pool still holds of each kind, to see whether the remaining
				// slots can be filled.
				int leftCreatureNum = 0;
				int leftNoneCreatureNum = 0;
				foreach (Card.ID id in allCardIdList)
				{
					Card card = CardFactory.CreateCard(id,CardGlobal.langage);
					
					if (card.IsCreature())
					{
						leftCreatureNum++;
					}
					else
					{
						leftNoneCreatureNum++;
					}
				}

				// Moves any shortfall of one kind into the other kind's slots. Example: 3 creature
				// slots left but only 1 creature in the pool gives 1 creature slot and 2 extra
				// non-creature slots.
				int tmpAddSupplyCardCreatureNum = 0;
				int tmpAddSupplyCardNoneCreatureNum = 0;
				//残りのカードだけ補填
				if (leftCreatureNum < addSupplyCardCreatureNum)
				{
					tmpAddSupplyCardNoneCreatureNum += (addSupplyCardCreatureNum - leftCreatureNum);
					tmpAddSupplyCardCreatureNum -= (addSupplyCardCreatureNum - leftCreatureNum);
				}
				if (leftNoneCreatureNum < addSupplyCardNoneCreatureNum)
				{
					tmpAddSupplyCardCreatureNum += (addSupplyCardNoneCreatureNum - leftNoneCreatureNum);
					tmpAddSupplyCardNoneCreatureNum -= (addSupplyCardNoneCreatureNum - leftNoneCreatureNum);
				}
				addSupplyCardCreatureNum += tmpAddSupplyCardCreatureNum;
				addSupplyCardNoneCreatureNum += tmpAddSupplyCardNoneCreatureNum;
			}


			//使い魔カード低コストから追加
			List<Card.ID> tmpCardIdList = new List<Card.ID>();
			for (int i=0;i<allCardIdList.Count;i++)
			{
				Card.ID id = allCardIdList[i];
				Card card = CardFactory.CreateCard(id, CardGlobal.langage);
				
				if (card.IsCreature())
				{
					tmpCardIdList.Add(id);
				}
			}
			
			List<Card.ID> tmpCardIdListLowCost = new List<Card.ID>();
			for (int i=0;i<tmpCardIdList.Count;i++)
			{
				Card.ID id = tmpCardIdList[i];
				Card card = CardFactory.CreateCard(id, CardGlobal.langage);
				
				if (card.getCost <= 5)
				{
					tmpCardIdListLowCost.Add(id);
				}
			}
			
			// Low-cost picks never exceed the total creature slots. Example with defaults: min(4,
			// 6) gives 4 low-cost picks, leaving up to 2 high-cost picks.
			int lowCostNum = Mathf.Min(addSupplyCardCreatureLowCostNum, addSupplyCardCreatureNum);
			
			//低コストから
			int useLowCostNum = 0;
			// Each pass stops early when the pool or its candidate list is empty; an unfilled slot
			// is carried to the next pass.
			for (int i=0;i<lowCostNum;i++)
			{
				if (allCardIdList.Count <= 0)
				{
					break;
				}
				if (tmpCardIdListLowCost.Count <= 0)
				{
					break;
				}	
				
				int index = UnityEngine.Random.Range(0, tmpCardIdListLowCost.Count);
				Card.ID id = tmpCardIdListLowCost[index];
				cardIdList.Add(id, CardNumInMarket(id));
				
				tmpCardIdListLowCost.Remove(id);
				tmpCardIdList.Remove(id);
				allCardIdList.Remove(id);
				
				useLowCostNum++;
			}
			
			
			// Only slots actually filled are subtracted, so a short low-cost list leaves more
			// slots for the high-cost pass.
			addSupplyCardCreatureNum -= useLowCostNum;
			
			
			//できれば高コストカードを追加
			List<Card.ID> tmpCardIdListHiCost = new List<Card.ID>();
			for (int i=0;i<tmpCardIdList.Count;i++)
			{
				Card.ID id = tmpCardIdList[i];
				Card card = CardFactory.CreateCard(id, CardGlobal.langage);
				
				if (card.getCost > 5)
				{
					tmpCardIdListHiCost.Add(id);
				}
			}
			
			int useHiCostNum = 0;
			for (int i=0;i<addSupplyCardCreatureNum;i++)
			{
				if (allCardIdList.Count <= 0)
				{
					break;
				}	
				if (tmpCardIdListHiCost.Count <= 0)
				{
					break;
				}	
				
				int index = UnityEngine.Random.Range(0, tmpCardIdListHiCost.Count);
				Card.ID id = tmpCardIdListHiCost[index];
				cardIdList.Add(id, CardNumInMarket(id));
				
				tmpCardIdListHiCost.Remove(id);
				tmpCardIdList.Remove(id);
				allCardIdList.Remove(id);
				
				useHiCostNum++;
			}
			
			addSupplyCardCreatureNum -= useHiCostNum;
			
			// Fallback pass: tmpCardIdList still holds every unpicked creature, including low-cost
			// ones beyond the low-cost target, so slots that found no high-cost card are filled
			// from it.
			for (int i=0;i<addSupplyCardCreatureNum;i++)
			{
				if (allCardIdList.Count <= 0)
				{
					break;
				}	
				if (tmpCardIdList.Count <= 0)
				{
					break;
				}	
				
				int index = UnityEngine.Random.Range(0, tmpCardIdList.Count);
				Card.ID id = tmpCardIdList[index];
				cardIdList.Add(id, CardNumInMarket(id));
				
				tmpCardIdList.Remove(id);
				allCardIdList.Remove(id);
			}


			//使い魔以外カード低コストから追加
			tmpCardIdList = new List<Card.ID>();
			for (int i=0;i<allCardIdList.Count;i++)
			{
				Card.ID id = allCardIdList[i];
				Card card = CardFactory.CreateCard(id, CardGlobal.langage);
				
				if (!card.IsCreature())
				{
					tmpCardIdList.Add(id);
				}
			}
			
			tmpCardIdListLowCost = new List<Card.ID>();
			for (int i=0;i<tmpCardIdList.Count;i++)
			{
				Card.ID id = tmpCardIdList[i];
				Card card = CardFactory.CreateCard(id, CardGlobal.langage);
				
				if (card.getCost <= 5)
				{
					tmpCardIdListLowCost.Add(id);
				}
			}
			
			// Same cap as for creatures: at most the smaller of the low-cost target and the
			// non-creature slots.
			lowCostNum = Mathf.Min(addSupplyCardNoneCreatureLowCostNum, addSupplyCardNoneCreatureNum);
			
			//低コストから
			useLowCostNum = 0;
			for (int i=0;i<lowCostNum;i++)
			{
				if (allCardIdList.Count <= 0)
				{
					break;
				}
				if (tmpCardIdListLowCost.Count <= 0)
				{
					break;
				}	
				
				int index = UnityEngine.Random.Range(0, tmpCardIdListLowCost.Count);
				Card.ID id = tmpCardIdListLowCost[index];
				cardIdList.Add(id, CardNumInMarket(id));
				
				tmpCardIdListLowCost.Remove(id);
				tmpCardIdList.Remove(id);
				allCardIdList.Remove(id);
				
				useLowCostNum++;
			}
			
			
			addSupplyCardNoneCreatureNum -= useLowCostNum;
			
			
			//できれば高コストカードを追加
			tmpCardIdListHiCost = new List<Card.ID>();
			for (int i=0;i<tmpCardIdList.Count;i++)
			{
				Card.ID id = tmpCardIdList[i];
				Card card = CardFactory.CreateCard(id, CardGlobal.langage);
				
				if (card.getCost > 5)
				{
					tmpCardIdListHiCost.Add(id);
				}
			}
			
			useHiCostNum = 0;
			for (int i=0;i<addSupplyCardNoneCreatureNum;i++)
			{
				if (allCardIdList.Count <= 0)
				{
					break;
				}	
				if (tmpCardIdListHiCost.Count <= 0)
				{
					break;
				}	
				
				int index = UnityEngine.Random.Range(0, tmpCardIdListHiCost.Count);
				Card.ID id = tmpCardIdListHiCost[index];
				cardIdList.Add(id, CardNumInMarket(id));
				
				tmpCardIdListHiCost.Remove(id);
				tmpCardIdList.Remove(id);
				allCardIdList.Remove(id);
				
				useHiCostNum++;
			}
			
			addSupplyCardNoneCreatureNum -= useHiCostNum;
			
			// Fallback for non-creature slots that found no high-cost card.
			for (int i=0;i<addSupplyCardNoneCreatureNum;i++)
			{
				if (allCardIdList.Count <= 0)
				{
					break;
				}	
				if (tmpCardIdList.Count <= 0)
				{
					break;
				}	
				
				int index = UnityEngine.Random.Range(0, tmpCardIdList.Count);
				Card.ID id = tmpCardIdList[index];
				cardIdList.Add(id, CardNumInMarket(id));
				
				tmpCardIdList.Remove(id);
				allCardIdList.Remove(id);
			}
			
			//RPCでマーケットに出すカードリストを送信
			GlobalRPC.SetSupplyCardListTextRPC(SupplySelector.GetTextFromCardIdList(cardIdList));
			CardImageManager.InitMiddleImage(new List<Card.ID>(cardIdList.Keys));
		}
		
		
		//2人でそれぞれデッキを作る
		GlobalRPC.SetModeOwnRPC(GlobalRPC.Mode.StartSetupDeck);
		if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			CardGlobal.playerDataOwn.deck.Setup();
			CardGlobal.playerDataOpponent.deck.Setup();
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishSetupDeck);
		}
		else if (Network.isServer)
		{
			//サーバーなら自分だけ作ればいい
			CardGlobal.playerDataOwn.deck.Setup();
		}
		else
		{
			GlobalRPC.SetupOpponentDeckRPC(string.Empty);
		}
		
		// Barrier: offline passes at once. The client waits for the server's mode to reach
		// FinishSetupDeck and then marks itself finished; the server waits until its own mode
		// reaches FinishSetupDeck, which is set outside this method.
		while (true)
		{
			if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				break;
			}
			
			if (Network.isClient || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				if (GlobalRPC.modeOpponent >= GlobalRPC.Mode.FinishSetupDeck)
				{
					GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishSetupDeck);
					break;
				}
			}
			
			if (Network.isServer || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				if (GlobalRPC.modeOwn >= GlobalRPC.Mode.FinishSetupDeck)
				{
					break;
				}
			}
			
			yield return null;
		}
		
		//先攻後攻でメッセージを変える
		if (GlobalRPC.IsOwnTurn())
		{
			GlobalRPC.attackPrePost = GlobalRPC.AttackPrePos.Pre;

			TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Normal, TalkSystem.FacePlace.OverCenter, string.Format(CardStrings.GetString(CardStrings.ID.あなたが先攻でスタートだよ後攻側はハンディキャップとして手札枚でスタートするから注意して, CardGlobal.langage), 6), delegate {
				SE.Play(SE.ID.univ1238);
				if (CardGlobal.playerDataOwn != null)
				{
					CardGlobal.playerDataOwn.hand.isControl = false;
					CardGlobal.playerDataOwn.field.isControl = false;
				}}, delegate {
				if (CardGlobal.playerDataOwn != null)
				{
					CardGlobal.playerDataOwn.hand.isControl = true;
					CardGlobal.playerDataOwn.field.isControl = true;
				}});
		}
		else
		{
			GlobalRPC.attackPrePost = GlobalRPC.AttackPrePos.Post;

			TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Normal, TalkSystem.FacePlace.OverCenter, string.Format(CardStrings.GetString(CardStrings.ID.あなたが後攻でスタートだよ後攻のハンディキャップとして手札枚でスタートだからね, CardGlobal.langage), 6), delegate {
				if (CardGlobal.playerDataOwn != null)
				{
					CardGlobal.playerDataOwn.hand.isControl = false;
					CardGlobal.playerDataOwn.field.isControl = false;
				}}, delegate {
				if (CardGlobal.playerDataOwn != null)
				{
					CardGlobal.playerDataOwn.hand.isControl = true;
					CardGlobal.playerDataOwn.field.isControl = true;
				}});
		}

		// Card creation: the server sends all cards, then both sides wait until the other reports
		// FinishCreateAllCard; the client sets its own finish only after seeing the server's.
		GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartCreateAllCard);
		if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishCreateAllCard);
		}
		//カード作成
		else if (Network.isServer)
		{
			GlobalRPC.CreateAllCardRPCSend();
		}
		while (true)
		{
			if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				break;
			}
			
			if (Network.isClient || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				if (GlobalRPC.modeOpponent >= GlobalRPC.Mode.FinishCreateAllCard)
				{
					GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishCreateAllCard);
					break;
				}
			}
			
			if (Network.isServer || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				if (GlobalRPC.modeOpponent >= GlobalRPC.Mode.FinishCreateAllCard)
				{
					break;
				}
			}
			
			yield return null;
		}
		
		// The same handshake for syncing card data, again led by the server.
		GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartSyncAllCard);
		//RPCでカードの情報を送信
		if (Network.isServer)
		{
			GlobalRPC.SyncAllCardRPCSend();
		}
		while (true)
		{
			if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				break;
			}
			
			if (Network.isClient || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				if (GlobalRPC.modeOpponent >= GlobalRPC.Mode.FinishSyncAllCard)
				{
					GlobalRPC.SetModeOwn(GlobalRPC.Mode.FinishSyncAllCard);
					break;
				}
			}
			
			if (Network.isServer || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				if (GlobalRPC.modeOpponent >= GlobalRPC.Mode.FinishSyncAllCard)
				{
					break;
				}
			}
			
			yield return null;
		}
		
		// Final barrier: both modes must be at least FinishSyncAllCard before hands are dealt;
		// offline sets both directly because no remote peer reports a mode.
		while (true)
		{
			if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				GlobalRPC.SetMode(GlobalRPC.Mode.FinishSyncAllCard, GlobalRPC.Mode.FinishSyncAllCard);
				break;
			}
			
			if (GlobalRPC.modeOwn >= GlobalRPC.Mode.FinishSyncAllCard)
			{
				if (GlobalRPC.modeOpponent >= GlobalRPC.Mode.FinishSyncAllCard)
				{
					break;
				}
			}

			yield return null;
		}
		
		//初期手札をデッキから持ってくる
		if (GlobalRPC.attackPrePost == GlobalRPC.AttackPrePos.Pre)
		{
			// Offline the CPU's opening hand is dealt here as well, with the opposite count.
			CardGlobal.playerDataOwn.DealCardDeckToHand(5);
			if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				CardGlobal.playerDataOpponent.DealCardDeckToHand(6);
			}
		}	
		else
		{
			CardGlobal.playerDataOwn.DealCardDeckToHand(6);
			if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				CardGlobal.playerDataOpponent.DealCardDeckToHand(5);
			}
		}
		
		//メインフェーズへ	
		if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			GlobalRPC.SetMode(GlobalRPC.Mode.StartGame, GlobalRPC.Mode.StartGame);
		}
		else
		{
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartGame);
		}

		//マッチング回線落ち予約
		if ((CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦) && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online))
		{
			// Online matching reserves a disconnect record while play goes on; the result
			// sequence, quitting and the other player leaving revert it.
			ReserveMatchingDisconnect();
		}

		// Captured before any rating change, for the winner and loser calculation in
		// WaitAndGameResult.
		matchingRateOwnOld = CardGlobal.playerDataOwn.matchingRate;
		matchingRateOpponentOld = CardGlobal.playerDataOpponent.matchingRate;
	}

	private int CardNumInMarket(Card.ID id)
	{
		// Room games use one copy count for every market card; in every other mode each branch
		// yields 4, so each market card has 4 copies.
		if (CardGlobal.gameMode == CardGlobal.GameMode.ルーム対戦)
		{
			return CardGlobal.roomMarketCardNumByOne;
		}

		int cardNum = 4;
		
		//個別対応
		if (id == Card.ID.Dragon)
		{
			cardNum = 4;
		}
		else if (id == Card.ID.LightOfTheJudgment)
		{
			cardNum = 4;
		}
		else if (Card.IsConstCard(id))
		{
			cardNum = 4;
		}
		
		return cardNum;
	}

	protected override void ReleaseScreen()
	{
		// Stops a running rating animation when the screen is released.
		matchingRateEffector.EndEffect();
	}

	/// <summary>
	/// Updates the screen.
	/// </summary>
	protected override void UpdateScreen ()
	{
		// Effects and talk update every frame, before the restart and phase checks that may return
		// early.
		matchingRateEffector.Update();
		FireEffectManager.Update ();
		DamageEffectManager.Update ();
		RecoveryEffectManager.Update ();
		EmotionManager.Update ();
		isEnableTalk = TalkSystem.Update();

		
		// While a restart is pending nothing else updates; the Game scene reloads on the frame the
		// 2-second countdown reaches zero.
		if (restartGame > 0.0f)
		{
			restartGame -= Time.deltaTime;
			if (restartGame <= 0.0f)
			{
				ApplicationHelper.LoadLevelWithEffect ("Game");
			}

			return;
		}
		
		// The mode check starts the result coroutine only on the first frame the own mode is
		// Result.
		if (GlobalRPC.modeOwn == GlobalRPC.Mode.Result)
		{
			if (mode != Mode.Result)
			{
				BGM.Stop();
				StartCoroutine(WaitAndGameResult());
			}
			mode = Mode.Result;
		}

		//制限時間
		if (IsAdvanceOwnTimeNormal())
		{
			restOwnTime -= Time.deltaTime;

			if (restOwnTime <= 0.0f)
			{
				restOwnTime = 0.0f;

				if (GlobalRPC.modeOpponent == GlobalRPC.Mode.WaitOpponentSelectAttacker)
				{
					CardGlobal.playerDataOwn.field.EndAttackerSelector();
				}
				else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.WaitOpponentSelectCombatDamageOrder)
				{
					CardGlobal.playerDataOwn.field.EndCombatDamageOrderSelector();
				}
				else if ((GlobalRPC.modeOwn >= GlobalRPC.Mode.StartSelectAttackerStep) && (GlobalRPC.modeOwn <= GlobalRPC.Mode.FinishCombatDamageStep))
				{
				}
				else
				{
					GlobalRPC.ChangeTurn();
				}
			}
		}

		// Blocker-choice clock: on timeout the blocker selection ends with whatever has been
		// picked so far.
		if (IsAdvanceOwnTimeSelectBlocker())
		{
			restOwnTime -= Time.deltaTime;

			if (restOwnTime <= 0.0f)
			{
				restOwnTime = 0.0f;
				
				CardGlobal.playerDataOwn.field.EndBlockerSelector();
			}
		}
		
		// Opponent clocks are only counted down and clamped at 0 for display; nothing happens on
		// this side when they expire.
		if (IsAdvanceOpponentTimeNormal())
		{
			restOpponentTimeNormal -= Time.deltaTime;
			
			if (restOpponentTimeNormal <= 0.0f)
			{
				restOpponentTimeNormal = 0.0f;
			}
		}
		
		if (IsAdvanceOpponentTimeBlocker())
		{
			restOpponentTimeBlocker -= Time.deltaTime;
			
			if (restOpponentTimeBlocker <= 0.0f)
			{
				restOpponentTimeBlocker = 0.0f;
			}
		}

		// Pointer position in screen-area coordinates, used for card picking below.
		Vector2 mousePos = GUIHelper.GetMousePosition();
		float mx = mousePos.x;
		float my = mousePos.y;

		if (cardViewer.isOpen)
		{
		}
		else
		{
			// Slide textures advance only while the card viewer is closed.
			slideTextureManager.Update();
		}
		
		// Nothing below runs until both sides reach StartGame, or while either side is
		// disconnected. The comparisons depend on the declared order of GlobalRPC.Mode.
		if ((int)GlobalRPC.modeOwn < (int)GlobalRPC.Mode.StartGame ||
			(int)GlobalRPC.modeOpponent < (int)GlobalRPC.Mode.StartGame) 
		{
			return;
		}

		if ((GlobalRPC.modeOwn == GlobalRPC.Mode.Disconnect) || (GlobalRPC.modeOpponent == GlobalRPC.Mode.Disconnect))
		{
			return;
		}

		// Offline, the CPU's side of the turn chain runs here, mirroring the own-side chain
		// further down with SetMode's arguments swapped, own mode first and CPU mode second. Only
		// one branch of the chain runs per frame.
		if (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			// CPU decisions update every frame offline, before the CPU's state step.
			CardCPU.Update();
			
			// Start of game: the turn player moves to StartTurn, the other to WaitOpponentEndTurn.
			if (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartGame)
			{
				//ゲーム開始
				if (GlobalRPC.IsOpponentTurn())
				{
					GlobalRPC.SetModeOpponent(GlobalRPC.Mode.StartTurn);
				}
				else
				{
					GlobalRPC.SetModeOpponent(GlobalRPC.Mode.WaitOpponentEndTurn);
				}
			}
			else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartTurn)
			{
				GlobalRPC.StartTurnRPC();
				GlobalRPC.SetModeOpponent(GlobalRPC.Mode.UntapStep);
			}
			else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.UntapStep)
			{
				// Untap step: the CPU player's turn-start handling and start-of-turn skills run
				// before the untap is sent.
				CardGlobal.playerDataOpponent.OnStartTurn();
				InitInStartTurn();
				
				GlobalRPC.UntapStepRPC();
				
				GlobalRPC.SetModeOpponent(GlobalRPC.Mode.UpkeepStep);
			}
			else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.UpkeepStep)
			{
				GlobalRPC.UpkeepStepRPC();
				
				GlobalRPC.SetModeOpponent(GlobalRPC.Mode.MainPhase);
			}
			else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.StartAttackPhase)
			{
				GlobalRPC.StartAttackPhaseRPC();
				
				// The own side waits while the CPU picks its attackers.
				GlobalRPC.SetMode(GlobalRPC.Mode.WaitOpponentSelectAttacker,GlobalRPC.Mode.StartSelectAttackerStep);
				
				CardGlobal.playerDataOpponent.field.StartAttackerSelector();
			}
			else if (GlobalRPC.modeOwn == GlobalRPC.Mode.FinishSelectAttackerStep)
			{
				if ((AttackerManager.GetCardNum() > 0) && CardGlobal.playerDataOpponent.CanBlock(CardGlobal.playerDataOwn))
				{
					GlobalRPC.StartSelectBlockerStepRPC();
					
					GlobalRPC.SetMode(GlobalRPC.Mode.WaitOpponentSelectBlocker,GlobalRPC.Mode.StartSelectBlockerStep);
					
					CardGlobal.playerDataOpponent.field.StartBlockerSelector();
				}
				else
				{
					CardGlobal.playerDataOpponent.field.StartBlockerSelector();
					CardGlobal.playerDataOpponent.field.EndBlockerSelector();
					GlobalRPC.SetMode(GlobalRPC.Mode.WaitOpponentSelectBlocker,GlobalRPC.Mode.FinishSelectBlockerStep);
				}
			}
			else if (GlobalRPC.modeOwn == GlobalRPC.Mode.FinishSelectBlockerStep)
			{
				// A blocker with FlyingBlockRevise gets an in-turn bonus from its param and param2
				// when the card it blocks has Flying.
				Hashtable tableBlocker = BlockerManager.GetCardTable();
				foreach (DictionaryEntry entry in tableBlocker)
				{
					Card blocker = (Card)entry.Key;
					Card attacker = (Card)entry.Value;
					if (blocker.IsExistSkill(Card.SkillID.FlyingBlockRevise) && attacker.IsExistSkill(Card.SkillID.Flying))
					{
						blocker.AddReviseInTurn(blocker.param, blocker.param2);
					}
				}
				// Groups blockers by the card they block. If any card has two or more blockers,
				// the attacking side must choose a damage order; otherwise that step is skipped
				// with the same open-and-close pattern.
				bool isNeedSelectOrder = false;
				Hashtable table = BlockerManager.GetCardTable();
				Hashtable blockerNums = new Hashtable();
				foreach (DictionaryEntry entry in table)
				{
					if (blockerNums[entry.Value] == null)
					{
						blockerNums[entry.Value] = new List<Card>();
					}
					
					((List<Card>)blockerNums[entry.Value]).Add(entry.Key as Card);
				}
				foreach (DictionaryEntry entry in blockerNums)
				{
					if (((List<Card>)entry.Value).Count >= 2)
					{
						isNeedSelectOrder = true;
						break;
					}
				}
				
				if (isNeedSelectOrder)
				{
					GlobalRPC.StartSelectCombatDamageOrderStepRPC();
					GlobalRPC.SetMode(GlobalRPC.Mode.WaitOpponentSelectCombatDamageOrder, GlobalRPC.Mode.StartSelectCombatDamageOrderStep);
					CardGlobal.playerDataOpponent.field.StartCombatDamageOrderSelector();
				}
				else
				{
					CardGlobal.playerDataOpponent.field.StartCombatDamageOrderSelector();
					CardGlobal.playerDataOpponent.field.EndCombatDamageOrderSelector();
					GlobalRPC.SetMode(GlobalRPC.Mode.WaitOpponentSelectCombatDamageOrder, GlobalRPC.Mode.FinishSelectCombatDamageOrderStep);
				}
			}
			else if (GlobalRPC.modeOwn == GlobalRPC.Mode.FinishSelectCombatDamageOrderStep)
			{
				// Both sides move to combat damage once the order is set.
				GlobalRPC.SetMode(GlobalRPC.Mode.StartCombatDamageStep,GlobalRPC.Mode.StartCombatDamageStep);
			}
			else if ((GlobalRPC.modeOpponent == GlobalRPC.Mode.StartCombatDamageStep) && GlobalRPC.IsOpponentTurn())
			{
				// Combat damage is computed once, by the side whose turn it is; here the CPU is
				// the attacker.
				ExecCombatDamageStep(CardGlobal.playerDataOpponent, CardGlobal.playerDataOwn);
				
				GlobalRPC.SetMode(GlobalRPC.Mode.FinishCombatDamageStep,GlobalRPC.Mode.FinishCombatDamageStep);
			}
			else if ((GlobalRPC.modeOpponent == GlobalRPC.Mode.FinishCombatDamageStep) && GlobalRPC.IsOpponentTurn())
			{
				GlobalRPC.FinishAttackPhaseRPC();
				
				// The CPU returns to its main phase while this side keeps waiting.
				GlobalRPC.SetMode(GlobalRPC.Mode.WaitOpponentEndTurn,GlobalRPC.Mode.MainPhase);
				
				//アタック中に発生した、捨て札クラッシャー対応
				if (registDiscardNum > 0)
				{
					// Discards owed from this combat start only after the attack phase ends, and
					// the CPU is put into its wait-for-discard mode at once.
					GlobalRPC.StartDiscardSelectorRPC(registDiscardNum, true);
					CardCPU.SetCpuTurnMode(CardCPU.CpuTurnMode.WaitDiscard,0.0f);
					registDiscardNum = 0;
				}
			}
			else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.EndTurn)
			{
				// End of turn: the whole hand and the temporary discards go to the discard pile
				// and 5 new cards are drawn, so each turn starts from a fresh 5-card hand.
				GlobalRPC.CleanUpStepRPC();
				
				CardGlobal.playerDataOpponent.TranslateAllCardHandToGarbage();
				CardGlobal.playerDataOpponent.TranslateAllCardGarbageTmpToGarbage();
				
				CardGlobal.playerDataOpponent.DealCardDeckToHand(5);
				
				GlobalRPC.SetModeOpponent(GlobalRPC.Mode.WaitOpponentEndTurn);
				
			}
			else if (Network.isServer || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
			{
				//ゲーム終了
				if (GlobalRPC.modeOpponent == GlobalRPC.Mode.EndGame)
				{
					// The CPU reaching EndGame moves both sides to Result.
					GlobalRPC.SetMode(GlobalRPC.Mode.Result, GlobalRPC.Mode.Result);
				}
			}
		}
		
		// Discard and hand selectors update whenever they have focus, apart from the chain below.
		if (DiscardSelector.isFocus)
		{
			DiscardSelector.Update();
		}
		if (HandSelector.isFocus)
		{
			HandSelector.Update();
		}

		// Only the first focused element in this order takes input each frame, and a running
		// rating effect blocks all of them. Card zones update only in the target, tap and default
		// cases.
		if (matchingRateEffector.isFocus)
		{
		}
		else if (improvementPlan.isFocus)
		{
			improvementPlan.Update();
		}
		else if(dreamDivination.isFocus)
		{
			dreamDivination.Update();
		}
		else if(payAddSelector.isFocus)
		{
			payAddSelector.Update();
		}
		else if (TargetSelector.isFocus)
		{
			UpdateAllObject();
			TargetSelector.Update();
		}
		else if (cardViewer.isOpen)
		{
			cardViewer.Update();
		}
		else if (garbageViewer.IsOpen())
		{
			garbageViewer.Update();
		}
		else if (SupplySelector.isFocus)
		{
			SupplySelector.Update();
		}
		else if (isSelectViewCard)
		{
			// View mode: a left click on a drawn card opens it in the viewer and tells the
			// opponent this player is looking at a card.
			Card card = GetCard(mx, my);
			if (Input.GetMouseButtonDown(0))
			{
				if (card != null)
				{
					cardViewer.type = CardViewer.Type.Normal;
					cardViewer.card = card;
					cardViewer.isOpen = true;
					GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);
				}
			}
		}
		else if (isSelectTapCard)
		{
			UpdateAllObject();

			// Tap mode: the click only flips the tapped state of the card under the pointer.
			Card card = GetCard(mx, my);
			if (Input.GetMouseButtonDown(0))
			{
				if (card != null)
				{
					if (card.isTap)
					{
						card.Untap();
					}
					else
					{
						card.Tap();
					}
				}
			}
		}
		else
		{
			UpdateAllObject ();
		}

		// Own side of the turn chain. Each branch does one step and sets the next mode, so a turn
		// advances at most one step per frame.
		if (GlobalRPC.modeOwn == GlobalRPC.Mode.StartGame)
		{
			//ゲーム開始
			if (GlobalRPC.IsOwnTurn())
			{
				GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartTurn);
			}
			else
			{
				GlobalRPC.SetModeOwn(GlobalRPC.Mode.WaitOpponentEndTurn);
			}
		}
		else if (GlobalRPC.modeOwn == GlobalRPC.Mode.StartTurn)
		{
			GlobalRPC.StartTurnRPC();
			
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.UntapStep);
		}
		else if (GlobalRPC.modeOwn == GlobalRPC.Mode.UntapStep)
		{
			// Turn-start card handling and start-of-turn skills run before the untap is sent.
			CardGlobal.playerDataOwn.OnStartTurn();
			InitInStartTurn();

			GlobalRPC.UntapStepRPC();
			
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.UpkeepStep);
		}
		else if (GlobalRPC.modeOwn == GlobalRPC.Mode.UpkeepStep)
		{
			GlobalRPC.UpkeepStepRPC();
			
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.MainPhase);
			
			//チュートリアルチェック
			GameTutorialSystem.StartTutorial_StartTurn();			
		}
		else if (GlobalRPC.modeOwn == GlobalRPC.Mode.StartAttackPhase)
		{
			GlobalRPC.StartAttackPhaseRPC();

			// This player picks attackers while the opponent waits.
			GlobalRPC.SetMode(GlobalRPC.Mode.StartSelectAttackerStep,GlobalRPC.Mode.WaitOpponentSelectAttacker);
			
			CardGlobal.playerDataOwn.field.StartAttackerSelector();

			//チュートリアルチェック
			GameTutorialSystem.StartTutorial_StartAttack();
		}
		else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.FinishSelectAttackerStep)
		{
			// When the opponent finishes choosing attackers, this player gets a blocker step only
			// if something attacks and something here can block; otherwise blocking closes at once
			// with no blockers.
			if ((AttackerManager.GetCardNum() > 0) && CardGlobal.playerDataOwn.CanBlock(CardGlobal.playerDataOpponent))
			{
				GlobalRPC.StartSelectBlockerStepRPC();

				GlobalRPC.SetMode(GlobalRPC.Mode.StartSelectBlockerStep,GlobalRPC.Mode.WaitOpponentSelectBlocker);
				
				CardGlobal.playerDataOwn.field.StartBlockerSelector();
			}
			else
			{
				CardGlobal.playerDataOwn.field.StartBlockerSelector();
				CardGlobal.playerDataOwn.field.EndBlockerSelector();
				GlobalRPC.SetMode(GlobalRPC.Mode.FinishSelectBlockerStep,GlobalRPC.Mode.WaitOpponentSelectBlocker);
			}
		}
		else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.FinishSelectBlockerStep)
		{
			// Same flying bonus and damage-order check as the offline branch, with this player as
			// the attacker choosing the order.
			Hashtable tableBlocker = BlockerManager.GetCardTable();
			foreach (DictionaryEntry entry in tableBlocker)
			{
				Card blocker = (Card)entry.Key;
				Card attacker = (Card)entry.Value;
				if (blocker.IsExistSkill(Card.SkillID.FlyingBlockRevise) && attacker.IsExistSkill(Card.SkillID.Flying))
				{
					blocker.AddReviseInTurn(blocker.param, blocker.param2);
				}
			}
			bool isNeedSelectOrder = false;
			Hashtable table = BlockerManager.GetCardTable();
			Hashtable blockerNums = new Hashtable();
			foreach (DictionaryEntry entry in table)
			{
				if (blockerNums[entry.Value] == null)
				{
					blockerNums[entry.Value] = new List<Card>();
				}

				((List<Card>)blockerNums[entry.Value]).Add(entry.Key as Card);
			}
			foreach (DictionaryEntry entry in blockerNums)
			{
				if (((List<Card>)entry.Value).Count >= 2)
				{
					isNeedSelectOrder = true;
					break;
				}
			}

			if (isNeedSelectOrder)
			{
				GlobalRPC.StartSelectCombatDamageOrderStepRPC();
				GlobalRPC.SetMode(GlobalRPC.Mode.StartSelectCombatDamageOrderStep, GlobalRPC.Mode.WaitOpponentSelectCombatDamageOrder);
				CardGlobal.playerDataOwn.field.StartCombatDamageOrderSelector();
			}
			else
			{
				CardGlobal.playerDataOwn.field.StartCombatDamageOrderSelector();
				CardGlobal.playerDataOwn.field.EndCombatDamageOrderSelector();
				GlobalRPC.SetMode(GlobalRPC.Mode.FinishSelectCombatDamageOrderStep, GlobalRPC.Mode.WaitOpponentSelectCombatDamageOrder);
			}
		}
		else if (GlobalRPC.modeOpponent == GlobalRPC.Mode.FinishSelectCombatDamageOrderStep)
		{
			// Both sides move to combat damage once the opponent has set the order.
			GlobalRPC.SetMode(GlobalRPC.Mode.StartCombatDamageStep,GlobalRPC.Mode.StartCombatDamageStep);
		}
		else if ((GlobalRPC.modeOwn == GlobalRPC.Mode.StartCombatDamageStep) && GlobalRPC.IsOwnTurn())
		{
			// Own attack: combat damage is resolved on this side, then both sides move to
			// FinishCombatDamageStep.
			ExecCombatDamageStep(CardGlobal.playerDataOwn, CardGlobal.playerDataOpponent);
			
			GlobalRPC.SetMode(GlobalRPC.Mode.FinishCombatDamageStep,GlobalRPC.Mode.FinishCombatDamageStep);
		}
		else if ((GlobalRPC.modeOwn == GlobalRPC.Mode.FinishCombatDamageStep) && GlobalRPC.IsOwnTurn())
		{
			GlobalRPC.FinishAttackPhaseRPC();

			GlobalRPC.SetMode(GlobalRPC.Mode.MainPhase,GlobalRPC.Mode.WaitOpponentEndTurn);
			
			//アタック中に発生した、捨て札クラッシャー対応
			if (registDiscardNum > 0)
			{
				// Discards owed from this combat start only after the attack phase ends.
				GlobalRPC.StartDiscardSelectorRPC(registDiscardNum, true);
				registDiscardNum = 0;
			}
		}
		else if (GlobalRPC.modeOwn == GlobalRPC.Mode.EndTurn)
		{
			// Same clean-up and 5-card draw as the CPU branch, followed by the tutorial hook.
			GlobalRPC.CleanUpStepRPC();
			
			CardGlobal.playerDataOwn.TranslateAllCardHandToGarbage();
			CardGlobal.playerDataOwn.TranslateAllCardGarbageTmpToGarbage();
			
			CardGlobal.playerDataOwn.DealCardDeckToHand(5);
			
			GlobalRPC.SetModeOwn(GlobalRPC.Mode.WaitOpponentEndTurn);

			//チュートリアルチェック
			GameTutorialSystem.StartTutorial_EndTurn();
		}
		else if (Network.isServer && (GlobalRPC.modeOpponent == GlobalRPC.Mode.EndGame))
		{
			// On the server, the client reaching EndGame moves both sides to Result.
			GlobalRPC.SetMode(GlobalRPC.Mode.Result, GlobalRPC.Mode.Result);
		}

		//ゲーム終了
		if (Network.isServer || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			// Only the server or offline instance judges the end, and only while both sides are in
			// an active turn mode. Winners are named from the server's view, the own side being
			// the server: a give-up decides first, then both lives at 0 or below is a draw, then
			// whichever life is at 0 or below loses.
			if ((((int)GlobalRPC.modeOwn >= (int)GlobalRPC.Mode.StartTurn) && (int)GlobalRPC.modeOwn < (int)GlobalRPC.Mode.EndGame) || (GlobalRPC.modeOwn == GlobalRPC.Mode.WaitOpponentEndTurn))
			{
				if ((((int)GlobalRPC.modeOpponent >= (int)GlobalRPC.Mode.StartTurn) && (int)GlobalRPC.modeOpponent < (int)GlobalRPC.Mode.EndGame) || (GlobalRPC.modeOpponent == GlobalRPC.Mode.WaitOpponentEndTurn))
				{
					if (GlobalRPC.isGiveupOwn)
					{
						GlobalRPC.SetWinnerRPC(GlobalRPC.Winner.Client);
						GlobalRPC.SetMode(GlobalRPC.Mode.EndGame, GlobalRPC.Mode.EndGame);
					}
					else if (GlobalRPC.isGiveupOpponent)
					{
						GlobalRPC.SetWinnerRPC(GlobalRPC.Winner.Server);
						GlobalRPC.SetMode(GlobalRPC.Mode.EndGame, GlobalRPC.Mode.EndGame);
					}
					else if ((CardGlobal.playerDataOwn.life <= 0) && (CardGlobal.playerDataOpponent.life <= 0))
					{
						GlobalRPC.SetWinnerRPC(GlobalRPC.Winner.Draw);
						GlobalRPC.SetMode(GlobalRPC.Mode.EndGame, GlobalRPC.Mode.EndGame);
					}
					else if (CardGlobal.playerDataOwn.life <= 0)
					{
						GlobalRPC.SetWinnerRPC(GlobalRPC.Winner.Client);
						GlobalRPC.SetMode(GlobalRPC.Mode.EndGame, GlobalRPC.Mode.EndGame);
					}
					else if (CardGlobal.playerDataOpponent.life <= 0)
					{
						GlobalRPC.SetWinnerRPC(GlobalRPC.Winner.Server);
						GlobalRPC.SetMode(GlobalRPC.Mode.EndGame, GlobalRPC.Mode.EndGame);
					}
				}
			}
		}

		if (Network.isServer || GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
		{
			// Creatures at 0 HP or below that are not yet dead are killed on the deciding side;
			// Card.onDead then moves each one away after half a second.
			List<Card> fieldCardList = CardGlobal.playerDataOwn.field.GetCardList();
			
			foreach (Card card in fieldCardList)
			{
				if (card.IsCreature() && (card.totalHp <= 0) && !card.isDead)
				{
					card.Dead();
				}
			}
			
			fieldCardList = CardGlobal.playerDataOpponent.field.GetCardList();
			
			foreach (Card card in fieldCardList)
			{
				if (card.IsCreature() && (card.totalHp <= 0) && !card.isDead)
				{
					card.Dead();
				}
			}
		}
	}

	/// <summary>
	/// カードを墓地に送る
	/// </summary>
	/// <param name="card">Card.</param>
	private void OnDeadCard(Card card)
	{
		// Uses the card's controller as the player to move it from, after a 0.5-second wait.
		StartCoroutine(WaitAndDeadCard(card.controller, card, 0.5f));
	}
	
	/// <summary>
	/// カードを墓地に送る
	/// </summary>
	/// <returns>The and dead card.</returns>
	/// <param name="card">Card.</param>
	/// <param name="waitTime">Wait time.</param>
	private IEnumerator WaitAndDeadCard(NetworkPlayerData playerData, Card card, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		playerData.DeadCard(card);
	}
	
	/// <summary>
	/// 全オブジェクトのUpdate
	/// </summary>
	private void UpdateAllObject()
	{
		// Updates every card zone of both players in a fixed order, then the copy effect.
		CardGlobal.playerDataOwn.deck.Update();
		CardGlobal.playerDataOpponent.deck.Update();
		CardGlobal.playerDataOwn.hand.Update();
		CardGlobal.playerDataOpponent.hand.Update();
		CardGlobal.playerDataOwn.field.Update();
		CardGlobal.playerDataOpponent.field.Update();
		CardGlobal.playerDataOwn.garbageTmp.Update();
		CardGlobal.playerDataOpponent.garbageTmp.Update();
		CardGlobal.playerDataOwn.garbage.Update();
		CardGlobal.playerDataOpponent.garbage.Update();

		//コピー
		CardCopyEffect.Update();
	}

	/// <summary>
	/// Late update of the screen.
	/// </summary>
	protected override void LateUpdateScreen()
	{
		//カード履歴をクリア
		CardDrawHistory.RemoveAllCard();
	}

	/// <summary>
	/// Draws the screen.
	/// </summary>
	protected override void DrawScreen()
	{
		// Drawing follows the game phase: restart banner, waiting, setup, disconnect, then the
		// board; each earlier phase returns before the later drawing.
		Rect screenRect = GUIHelper.GetScreenAreaRect();
		
		GUIHelper.DrawTexture(screenRect, CardTextureManager.GetBackTexture());

		// Debug builds print network role, both modes, CPU modes and selectable card counts down
		// the right edge, 20 px per line.
		if (Env.GetEnvKind() == Env.Kind.debug)
		{
			float y = 0.0f;
			GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "Network.isClient : " + Network.isClient, 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
			y += 20.0f;
			GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "Network.isServer : " + Network.isServer, 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
			y += 20.0f;
			GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "modeOwn : " + GlobalRPC.modeOwn, 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
			y += 20.0f;
			GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "modeOpponent : " + GlobalRPC.modeOpponent, 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
			y += 20.0f;
			GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "cpuTurnMode : " + CardCPU.cpuTurnMode, 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
			y += 20.0f;
			GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "ownTurnMode : " + CardCPU.ownTurnMode, 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
			y += 20.0f;
			if ((CardGlobal.playerDataOwn != null) && (CardGlobal.playerDataOwn.field != null))
			{
				GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "OwnSelectableCard : " + CardGlobal.playerDataOwn.field.GetSelectableCardNum(), 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
				y += 20.0f;
			}
			if ((CardGlobal.playerDataOpponent != null) && (CardGlobal.playerDataOpponent.field != null))
			{
				GUIHelper.LabelOutline(new Vector2(screenRect.width, y), "OpponentSelectableCard : " + CardGlobal.playerDataOpponent.field.GetSelectableCardNum(), 20, Color.white, Color.black, GUIHelper.TextAlign.Right);
				y += 20.0f;
			}
		}
		
		if (restartGame > 0.0f)
		{
			Rect barRect = new Rect(screenRect.x + screenRect.width * 0.02f, screenRect.y + screenRect.height * 0.4f, 
			                        screenRect.width * 0.96f, screenRect.height * 0.3f);
			GUIHelper.FillRect(barRect, Colors.darkOrange);
			GUIHelper.DrawRect(barRect, Color.black, 5.0f);
			
			GUIHelper.LabelOutline(barRect.center, CardStrings.GetString(CardStrings.ID.マッチング相手が見つかりましたリスタートします, CardGlobal.langage), 
			                       60, Color.white, Color.black, GUIHelper.TextAlign.Center);
			
			return;
		}
		
		// Until both sides finish card creation only a waiting message shows; until card sync
		// finishes, only the decks and a setup message.
		if ((int)GlobalRPC.modeOwn < (int)GlobalRPC.Mode.FinishCreateAllCard ||
		    (int)GlobalRPC.modeOpponent < (int)GlobalRPC.Mode.FinishCreateAllCard) 
		{
			Nowloading.Draw (CardStrings.GetString (CardStrings.ID.対戦相手を待っています, CardGlobal.langage));
			return;
		}
		else if ((int)GlobalRPC.modeOwn < (int)GlobalRPC.Mode.FinishSyncAllCard ||
		         (int)GlobalRPC.modeOpponent < (int)GlobalRPC.Mode.FinishSyncAllCard) 
		{
			CardGlobal.playerDataOpponent.deck.Draw();
			CardGlobal.playerDataOwn.deck.Draw();

			Nowloading.Draw (CardStrings.GetString (CardStrings.ID.セットアップしています, CardGlobal.langage));
			return;
		}
		else if ((GlobalRPC.modeOwn == GlobalRPC.Mode.Disconnect) || (GlobalRPC.modeOpponent == GlobalRPC.Mode.Disconnect))
		{
			// On a disconnect, the rating effect, talk and share button show while a talk is
			// active; otherwise a banner and a full-screen button back to the title.
			if (isEnableTalk)
			{
				matchingRateEffector.Draw();
				TalkSystem.Draw();
				DrawShareButton();
			}
			else
			{
				Rect barRect = new Rect(screenRect.x + screenRect.width * 0.02f, screenRect.y + screenRect.height * 0.66f, 
				                        screenRect.width * 0.96f, screenRect.height * 0.3f);
				GUIHelper.FillRect(barRect, Colors.darkOrange);
				GUIHelper.DrawRect(barRect, Color.black, 5.0f);
				
				GUIHelper.LabelOutline(barRect.center, CardStrings.GetString(CardStrings.ID.マッチング相手との接続が切れましたタイトルへ戻ります, CardGlobal.langage), 60, Color.white, Color.black, GUIHelper.TextAlign.Center);
	
				if (GUIHelper.Button(screenRect))
				{
					SE.Play(SE.ID.MenuOK);
					ApplicationHelper.LoadLevelWithEffect("Title");
				}
			}
			return;
		}
		else if ((int)GlobalRPC.modeOwn < (int)GlobalRPC.Mode.StartGame ||
		         (int)GlobalRPC.modeOpponent < (int)GlobalRPC.Mode.StartGame) 
		{
			return;
		}
		else
		{
			// Opponent items are drawn before own ones and hands last, so the own hand appears on
			// top of the board.
			CardGlobal.playerDataOpponent.DrawStatus();
			CardGlobal.playerDataOwn.DrawStatus();
			
			CardGlobal.playerDataOpponent.garbage.Draw();
			CardGlobal.playerDataOwn.garbage.Draw();
			CardGlobal.playerDataOpponent.garbageTmp.Draw();
			CardGlobal.playerDataOwn.garbageTmp.Draw();
			CardGlobal.playerDataOpponent.deck.Draw();
			CardGlobal.playerDataOwn.deck.Draw();
			CardGlobal.playerDataOpponent.field.Draw();
			CardGlobal.playerDataOwn.field.Draw();
			DrawBlockStatus();
			DrawCombatDamageOrderStatus();
			CardGlobal.playerDataOpponent.hand.Draw();
			CardGlobal.playerDataOwn.hand.Draw();

			CardCopyEffect.Draw();

			FireEffectManager.Draw ();
			DamageEffectManager.Draw ();
			RecoveryEffectManager.Draw ();

			// After the result, a tap anywhere returns to the title.
			if (mode == Mode.Result)
			{
				if (GUIHelper.Button(screenRect))
				{
					SE.Play(SE.ID.MenuOK);
					ApplicationHelper.LoadLevelWithEffect("Title");
				}
			}

			if (DiscardSelector.isFocus)
			{
				DiscardSelector.Draw();
			}
			if (HandSelector.isFocus)
			{
				HandSelector.Draw();
			}
			
			// While the opponent picks discards, the rest of the board overlay is skipped, time
			// labels included.
			if (GlobalRPC.modeOpponent == GlobalRPC.Mode.DiscardSelector)
			{
				Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手が捨て札を選んでいます, CardGlobal.langage));
				return;
			}
			else if (GlobalRPC.modeOwn == GlobalRPC.Mode.WaitOpponentSelectAttacker)
			{
				Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手がアタッカーを選んでいます, CardGlobal.langage));
			}
			else if (GlobalRPC.modeOwn == GlobalRPC.Mode.WaitOpponentSelectBlocker)
			{
				Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手がブロッカーを選んでいます, CardGlobal.langage));
			}
			else if (GlobalRPC.modeOwn == GlobalRPC.Mode.WaitOpponentEndTurn)
			{
				// During the opponent's turn the waiting message names what the opponent is doing,
				// read from its sub mode.
				if (GlobalRPC.subModeOpponent == GlobalRPC.SubMode.Null)
				{
					Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手のターンです, CardGlobal.langage));
				}
				else if (GlobalRPC.subModeOpponent == GlobalRPC.SubMode.LookCard)
				{
					Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手がカードを見ています, CardGlobal.langage));
				}
				else if (GlobalRPC.subModeOpponent == GlobalRPC.SubMode.LookSupply)
				{
					Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手がマーケットを見ています, CardGlobal.langage));
				}
				else if (GlobalRPC.subModeOpponent == GlobalRPC.SubMode.SelectDiscard)
				{
					Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手がすてふだをえらんでいます, CardGlobal.langage));
				}
				else if (GlobalRPC.subModeOpponent == GlobalRPC.SubMode.SelectHand)
				{
					Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手が手札を選んでいます, CardGlobal.langage));
				}
				else if (GlobalRPC.subModeOpponent == GlobalRPC.SubMode.SelectTarget)
				{
					Nowloading.Draw(CardStrings.GetString(CardStrings.ID.対戦相手が対象を選んでいます, CardGlobal.langage));
				}
			}
			
			// Own clock label near the left edge. The seconds are truncated, so on a normal turn
			// the strong warning colour begins when the label reads 10 and the first warning at
			// 20; blocker time uses 5 and 10.
			if (IsAdvanceOwnTime())
			{
				bool isDraw = true;
				
				if (isDraw)
				{
					Color color = CardConsts.ColorRestTimeNormal;

					if (IsAdvanceOwnTimeNormal())
					{
						if (restOwnTime < 11.0f)
						{
							color = CardConsts.ColorRestTimeWarning2;
						}
						else if (restOwnTime < 21.0f)
						{
							color = CardConsts.ColorRestTimeWarning;
						}
					}
					else
					{
						if (restOwnTime < 6.0f)
						{
							color = CardConsts.ColorRestTimeWarning2;
						}
						else if (restOwnTime < 11.0f)
						{
							color = CardConsts.ColorRestTimeWarning;
						}
					}
					
					//残り時間表示
					float x = 120;
					Vector2 pos = screenRect.center;
					GUIHelper.LabelOutline(new Vector2(x, pos.y + 5.0f) , string.Empty + (int)restOwnTime + CardStrings.GetString(CardStrings.ID.秒, CardGlobal.langage), 60, color, Color.black, GUIHelper.TextAlign.HCenter);
				}
			}
			
			// Opponent clock, drawn above the centre line with the same thresholds; at most one of
			// the two opponent clocks is shown.
			if (IsAdvanceOpponentTimeNormal())
			{
				bool isDraw = true;

				if (isDraw)
				{
					Color color = CardConsts.ColorRestTimeNormal;
					
					//残り時間表示
					if (restOpponentTimeNormal < 11.0f)
					{
						color = CardConsts.ColorRestTimeWarning2;
					}
					else if (restOpponentTimeNormal < 21.0f)
					{
						color = CardConsts.ColorRestTimeWarning;
					}
					
					float x = 120;
					Vector2 pos = screenRect.center;
					GUIHelper.LabelOutline(new Vector2(x, pos.y - 100.0f) , string.Empty + (int)restOpponentTimeNormal + CardStrings.GetString(CardStrings.ID.秒, CardGlobal.langage), 60, color, Color.black, GUIHelper.TextAlign.Right);
				}
			}
			else if (IsAdvanceOpponentTimeBlocker())
			{
				bool isDraw = true;

				if (isDraw)
				{
							Color color = CardConsts.ColorRestTimeNormal;

					
							//残り時間表示
							if (restOpponentTimeBlocker < 6.0f)
							{
								color = CardConsts.ColorRestTimeWarning2;
							}
							else if (restOpponentTimeBlocker < 11.0f)
							{
								color = CardConsts.ColorRestTimeWarning;
							}
					
							float x = 120;
							Vector2 pos = screenRect.center;
							GUIHelper.LabelOutline(new Vector2(x, pos.y - 100.0f) , string.Empty + (int)restOpponentTimeBlocker + CardStrings.GetString(CardStrings.ID.秒, CardGlobal.langage), 60, color, Color.black, GUIHelper.TextAlign.Right);
				}
			}

			// A hand card in CopyOnSummon mode means the player is choosing a creature to copy.
			bool isCopySelectMode = false;
			foreach (Card card in CardGlobal.playerDataOwn.hand.GetCardList())
			{
				if (card.mode == Card.Mode.CopyOnSummon)
				{
					isCopySelectMode = true;
					break;
				}
			}
			
			// Only one centre prompt or panel is drawn, in this priority order, so sacrifice,
			// target and copy prompts hide the viewer, market and action buttons.
			CardSkillUse.Mode skillUseMode = CardSkillUse.GetMode();
			if (isSelectSacrifice)
			{
				GUIHelper.LabelOutline(screenRect.center, CardStrings.GetString(CardStrings.ID.生贄にする使い魔を選んでください, CardGlobal.langage), 28, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else if (isSelectAGoodDream)
			{
				// Example: two good dream skills still pending shows 3, counting the one being
				// resolved.
				GUIHelper.LabelOutline(screenRect.center, string.Format(CardStrings.GetString(CardStrings.ID.良い夢を_の対象を選んでください_残り体, CardGlobal.langage), GetAGoodDreamSkillNum() + 1), 28, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else if (skillUseMode == CardSkillUse.Mode.FlingSacrifice)
			{
				GUIHelper.LabelOutline(screenRect.center, CardStrings.GetString(CardStrings.ID.生贄にする使い魔を選んでください, CardGlobal.langage), 28, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else if (skillUseMode == CardSkillUse.Mode.FlingDamage)
			{
				GUIHelper.LabelOutline(screenRect.center, CardStrings.GetString(CardStrings.ID.ダメージを与える対象を選んでください, CardGlobal.langage), 28, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else if (CardUse.GetAddDamageMultipleNum() > 0)
			{
				GUIHelper.LabelOutline(screenRect.center, string.Format(CardStrings.GetString(CardStrings.ID.あと発, CardGlobal.langage), CardUse.GetAddDamageMultipleNum()), 28, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else if (isCopySelectMode)
			{
				GUIHelper.LabelOutline(screenRect.center, CardStrings.GetString(CardStrings.ID.コピーする対象の使い魔を選んでください, CardGlobal.langage), 28, Color.white, Color.black, GUIHelper.TextAlign.Center);
			}
			else if (TargetSelector.isFocus)
			{
				TargetSelector.Draw();
			}
			else if (cardViewer.isOpen)
			{
				cardViewer.Draw();
			}
			else if (garbageViewer.IsOpen())
			{
				garbageViewer.Draw();
			}
			else if (SupplySelector.isFocus)
			{
				// With the market open, the own clock is drawn larger at its lower right so it
				// stays visible.
				SupplySelector.Draw();
				
				if (IsAdvanceOwnTime())
				{
					bool isDraw = true;
					
					if (isDraw)
					{
						Color color = CardConsts.ColorRestTimeNormal;

						if (IsAdvanceOwnTimeNormal())
						{
							if (restOwnTime < 11.0f)
							{
								color = CardConsts.ColorRestTimeWarning2;
							}
							else if (restOwnTime < 21.0f)
							{
								color = CardConsts.ColorRestTimeWarning;
							}
						}
						else
						{
							if (restOwnTime < 6.0f)
							{
								color = CardConsts.ColorRestTimeWarning2;
							}
							else if (restOwnTime < 11.0f)
							{
								color = CardConsts.ColorRestTimeWarning;
							}
						}
						
						//残り時間表示
						Vector2 pos = screenRect.center;
						GUIHelper.LabelOutline(new Vector2(pos.x + 290.0f, screenRect.yMax - 5.0f) , string.Empty + (int)restOwnTime + CardStrings.GetString(CardStrings.ID.秒, CardGlobal.langage), 70, color, Color.black, GUIHelper.TextAlign.Right);
					}
				}
			}
			else
			{
				// Buttons sit on a grid of 200x100 cells with 10 px gaps from (20, 20): column c
				// and row r is at x 20 plus 210c, y 20 plus 110r. Example: column 1, row 1 is at
				// (230, 130).
				float x0 = 20.0f;
				float y0 = 20.0f;
				float width = 200.0f;
				float height = 100.0f;
				
				if (isSelectViewCard)
				{
					if (GUIHelper.Button(new Rect(x0 + (width + 10.0f) * 0.0f, y0 + (height + 10.0f) * 1.0f, width, height), 
					                     CardStrings.GetString(CardStrings.ID.戻る, CardGlobal.langage), 
					                     CardConsts.ColorButtonBack2, 
					                     CardConsts.ColorButtonText))
					{
						SE.Play(SE.ID.MenuDisable);
						isSelectViewCard = false;
					}
				}
				else if (isSelectTapCard)
				{
					if (GUIHelper.Button(new Rect(x0 + (width + 10.0f) * 1.0f, y0 + (height + 10.0f) * 2.0f, width, height), 
					                     CardStrings.GetString(CardStrings.ID.戻る, CardGlobal.langage), 
					                     CardConsts.ColorButtonBack, 
					                     CardConsts.ColorButtonText))
					{
						SE.Play(SE.ID.MenuDisable);
						isSelectTapCard = false;
					}
				}
				else if (CardGlobal.playerDataOwn.hand.isManaExtractionSelector)
				{
					// Cancel leaves selection mode and clears the selection flags of every hand
					// card.
					if (GUIHelper.Button(new Rect(x0 + (width + 10.0f) * 0.0f, y0 + (height + 10.0f) * 1.0f, width, height), CardStrings.GetString(CardStrings.ID.キャンセル, CardGlobal.langage), CardConsts.ColorButtonBack2, CardConsts.ColorButtonText))
					{
						SE.Play(SE.ID.MenuDisable);
						CardGlobal.playerDataOwn.hand.isManaExtractionSelector = false;
						
						foreach (Card card in CardGlobal.playerDataOwn.hand.GetCardList())
						{
							card.isSelector = card.isSelectInHand = false;
						}
					}

					// English labels use a smaller font, 24 instead of 30.
					int handFontSize = 30;
					if (CardGlobal.langage == CardLangage.English)
					{
						handFontSize = 24;
					}
					if (GUIHelper.Button(new Rect(x0 + (width + 10.0f) * 1.0f, y0 + (height + 10.0f) * 1.0f, width, height), CardStrings.GetString(CardStrings.ID.抽出実行, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText, handFontSize, 3.0f))
					{
						// The selection is collected and every flag cleared before any extraction
						// runs, so extraction works through a separate, fixed list.
						CardGlobal.playerDataOwn.hand.isManaExtractionSelector = false;

						//逆コントロール発動対応
						List<Card> handList = new List<Card>();
						foreach (Card card in CardGlobal.playerDataOwn.hand.GetCardList())
						{
							if (card.isSelectInHand)
							{
								handList.Add(card);
							}
							card.isSelector = card.isSelectInHand = false;
						}
						foreach (Card card in handList)
						{
							CardGlobal.playerDataOwn.ManaExtraction(card);
						}
					}
				}
				else
				{
					//ターン終了
					if ((GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase) && 
						(GlobalRPC.subModeOwn == GlobalRPC.SubMode.Null) && 
						GlobalRPC.IsOwnTurn() &&
						GUIHelper.Button(new Rect(x0 + (width + 10.0f) * 0.0f, y0 + (height + 10.0f) * 0.0f, width, height), 
						                 CardStrings.GetString(CardStrings.ID.ターン終了, CardGlobal.langage), 
						                 CardConsts.ColorButtonBack, 
						                 CardConsts.ColorButtonText))
					{
						// Ends the turn directly, or only after a yes in a confirmation window
						// when the saved setting asks for one.
						SE.Play(SE.ID.Click);

						if (CardGlobal.isTurnEndConrirm)
						{
							WindowManager.AddWindow(YesNoWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.ターン終了しますか, CardGlobal.langage), 36, 
								CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage), CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage), delegate(YesNoWindow.Result result)
							{
								if (result == YesNoWindow.Result.Yes)
								{
									GlobalRPC.ChangeTurn();
								}
							}), true, Consts.CommonWindowOpenCloseTime);
						}
						else
						{
							GlobalRPC.ChangeTurn();
						}
					}

					//購入
					if ((GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase) && 
						(GlobalRPC.subModeOwn == GlobalRPC.SubMode.Null) && 
						CardGlobal.playerDataOwn.CanGetSupplyOwn() &&
						GUIHelper.Button (new Rect (x0 + (width + 10.0f) * 1.0f, y0 + (height + 10.0f) * 0.0f, width, height), 
						                 string.Format (CardStrings.GetString (CardStrings.ID.マーケットから購入, CardGlobal.langage), CardGlobal.playerDataOwn.supplyGetLeft), 
						                 CardConsts.ColorButtonBack2, 
						                 CardConsts.ColorButtonText, 20, 3.0f))
					{
						// Purchases are limited by the current mana; the label shows how many
						// purchases remain.
						SE.Play(SE.ID.MenuOK);

						SupplySelector.type = SupplySelector.Type.Normal;
						SupplySelector.getMax = CardGlobal.playerDataOwn.mana;
						SupplySelector.StartSelector();
					}
					
					if ((GlobalRPC.modeOwn == GlobalRPC.Mode.WaitOpponentEndTurn) && 
						(GlobalRPC.subModeOwn == GlobalRPC.SubMode.Null) &&
					    GUIHelper.Button (new Rect (x0 + (width + 10.0f) * 1.0f, y0 + (height + 10.0f) * 1.0f, width, height), 
					                      CardStrings.GetString (CardStrings.ID.マーケットを確認, CardGlobal.langage), 
					                      CardConsts.ColorButtonBack, 
					                      CardConsts.ColorButtonText,
					                      22, 3.0f))
					{
						// Outside the own turn the same grid cell offers a look-only market;
						// getMax of -1 goes with that type.
						SE.Play(SE.ID.MenuOK);

						SupplySelector.type = SupplySelector.Type.LookOnly;
						SupplySelector.getMax = -1;
						SupplySelector.StartSelector();
					}

					//アタック
					if ((GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase) && 
						(GlobalRPC.subModeOwn == GlobalRPC.SubMode.Null) &&
						CardGlobal.playerDataOwn.CanAttackOwn() &&
						GUIHelper.Button(new Rect(x0 + (width + 10.0f) * 1.0f, y0 + (height + 10.0f) * 1.0f, width, height), 
						                 CardStrings.GetString(CardStrings.ID.アタック開始, CardGlobal.langage), 
						                 CardConsts.ColorButtonBack, 
						                 CardConsts.ColorButtonText))
					{
						// The attack button shares that cell but only appears in MainPhase, so the
						// two never show together.
						SE.Play(SE.ID.Click);

						if (CardGlobal.isAttackConrirm)
						{
							WindowManager.AddWindow(YesNoWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.アタック開始しますか, CardGlobal.langage), 36, 
								CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage), CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage), delegate(YesNoWindow.Result result)
							{
								if (result == YesNoWindow.Result.Yes)
								{
									GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartAttackPhase);
								}
							}), true, Consts.CommonWindowOpenCloseTime);
						}
						else
						{
							GlobalRPC.SetModeOwn(GlobalRPC.Mode.StartAttackPhase);
						}
					}

					//まとめて魔力抽出
					if ((GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase) && 
						(GlobalRPC.subModeOwn == GlobalRPC.SubMode.Null) &&
						CardGlobal.playerDataOwn.CanMultiManaExtraction() &&
						GUIHelper.Button(new Rect(x0 + (width + 10.0f) * 0.0f, y0 + (height + 10.0f) * 1.0f, width, height), CardStrings.GetString(CardStrings.ID.まとめて魔力抽出, CardGlobal.langage), CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, 20, 3.0f))
					{
						// Turns the hand into a multi-select; the Cancel and Extract buttons above
						// then replace the main buttons.
						SE.Play(SE.ID.MenuOK);

						CardGlobal.playerDataOwn.hand.isManaExtractionSelector = true;
					}
				}

				string buttonText = CardStrings.GetString(CardStrings.ID.ギブアップ, CardGlobal.langage);
				string windowText = CardStrings.GetString(CardStrings.ID.本当にギブアップしますか, CardGlobal.langage);
				string window0IndexText = CardStrings.GetString(CardStrings.ID.します, CardGlobal.langage);
				string window1IndexText = CardStrings.GetString(CardStrings.ID.しません, CardGlobal.langage);
				bool isOffline = false;

				// Offline with both lives still at 25 the button only quits; otherwise it gives up
				// and the match gets a result.
				if ((GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline) && (CardGlobal.playerDataOwn.life == 25) && (CardGlobal.playerDataOpponent.life == 25))
				{
					isOffline = true;

					buttonText = CardStrings.GetString(CardStrings.ID.やめる, CardGlobal.langage);
					windowText = CardStrings.GetString(CardStrings.ID.本当にやめますか, CardGlobal.langage);
					window0IndexText = CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage);
					window1IndexText = CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage);
				}
				
				//ギブアップ
				float giveupX0 = 20.0f;
				float giveupY0 = 70.0f;
				float giveupWidth = 200.0f;
				float giveupHeight = 100.0f;
				// The give-up button is 150x80, 20 px from the right edge and 70 px from the top.
				// Online it shows only on the player's own turn.
				giveupWidth -= 50.0f;
				giveupHeight -= 20.0f;
				if (isOffline || GlobalRPC.IsOwnTurn())
				{
					if (GUIHelper.Button (new Rect (screenRect.width - (giveupWidth + giveupX0) * 1.0f, giveupY0 + (giveupHeight + 10.0f) * 0.0f, giveupWidth, giveupHeight), 
					                 buttonText, 
					                 CardConsts.ColorButtonBack, 
					                 CardConsts.ColorButtonText, 26, 3.0f))
					{
						SE.Play(SE.ID.Click);
						
						WindowManager.AddWindow(YesNoWindow.CreateWindow(windowText, 30, 
							window0IndexText, window1IndexText, delegate(YesNoWindow.Result result)
						{
							if (result == YesNoWindow.Result.Yes)
							{
								// The condition is checked again on confirmation, since lives can
								// change while the window is open.
								if ((GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline) && (CardGlobal.playerDataOwn.life == 25) && (CardGlobal.playerDataOpponent.life == 25))
								{
									RevertMatchingDisconnect();
									GlobalRPC.RevertMatchingDisconnectRPC();
									if (Network.peerType != NetworkPeerType.Disconnected)
									{
										Network.Disconnect();
									}
									ApplicationHelper.LoadLevelWithEffect("Title");
								}
								else
								{
									// Online, or once a life has changed, the confirmed choice is
									// a give-up sent to both sides.
									GlobalRPC.GiveupRPC();
								}
							}
						}), true, Consts.CommonWindowOpenCloseTime);
					}
				}
			}
		}
		
		// These overlays, the talk and the share button are drawn on top of every board phase that
		// did not return early.
		improvementPlan.Draw();
		dreamDivination.Draw();
		payAddSelector.Draw();
		slideTextureManager.Draw();
		EmotionManager.Draw();
		matchingRateEffector.Draw();
		TalkSystem.Draw();
		DrawShareButton();
	}

	/// <summary>
	/// シェアボタンを描画
	/// </summary>
	private void DrawShareButton()
	{
		Rect screenRect = GUIHelper.GetScreenAreaRect();
		// A 140x140 button 40 px in from the lower-right corner. One press hides it and shares the
		// result text together with the screenshot taken in WaitAndGameResult.
		if (isShowShareButton)
		{
			float width = 140;
			float height = 140;
			float x = screenRect.width - 40 - width;
			float y = screenRect.height - 40 - height;
			Rect twitterButtonRect = new Rect(x, y, width, height);

			if (GUIHelper.Button(twitterButtonRect, CardTextureManager.texTwitterLogo, GUIHelper.ButtonEffectType.None))
			{
				isShowShareButton = false;
				string text = GetResultTweetText2();

				string urlLink = "https://share.example/app";
				
				SocialConnector.Share(text, urlLink, ApplicationHelper.GetLocalImagePath("shareImage.png"));
			}
		}
	}

	/// <summary>
	/// エモーションボタンの描画
	/// </summary>
	private void DrawEmotionButton()
	{
		Rect screenRect = GUIHelper.GetScreenAreaRect();
		// Toggles a saved expanded or collapsed state. Expanded shows a 320x160 box, four by two
		// cells of 80 px with no gaps, and a 60 px collapse button above it; collapsed shows a
		// 70x160 expand tab at the right edge.
		if (CardGlobal.isEmotionButton)
		{
			float interval = 0.0f;
			float buttonWidth = 80.0f;
			float buttonHeight = 80.0f;
			float width = buttonWidth * 4.0f + interval * 3.0f;
			float height = buttonHeight * 2.0f + interval;
			float x = screenRect.width - width;
			float y = screenRect.height - height - 10.0f;
			GUIHelper.Box(new Rect(x, y, width, height), string.Empty);

			float height0 = 60.0f;
			if (GUIHelper.Button(new Rect(x, y - height0, width, height0), ">>", CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
			{
				CardGlobal.isEmotionButton = false;
				CardGlobal.Save();
			}
		}
		else
		{
			float width = 70.0f;
			float height = 160.0f;
			float x = screenRect.width - width;
			float y = screenRect.height - height - 10.0f;
			if (GUIHelper.Button(new Rect(x, y, width, height), "<<", CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
			{
				CardGlobal.isEmotionButton = true;
				CardGlobal.Save();
			}
		}
	}
	
	/// <summary>
	/// ブロックの状態を描画
	/// </summary>
	void DrawBlockStatus()
	{
		// Draws an arrow for each blocker table entry from a point 64,90 into the key card to the
		// same point in the value card; a tapped value card moves its end point to 38,116.
		Hashtable table = BlockerManager.GetCardTable();
		
		foreach (DictionaryEntry entry in table)
		{
			Card cardOffense = entry.Key as Card;
			Card cardDefense = entry.Value as Card;
			Vector2 pos0 = cardOffense.pos + new Vector2(64, 90);
			Vector2 pos1 = cardDefense.pos + new Vector2(64, 90);
			if (cardDefense.isTap)
			{
				pos1 = cardDefense.pos + new Vector2(38, 116);
			}
			Texture2D arrowTex = CardTextureManager.texArrow;

			GUIHelper.DrawLineTexture(pos0, pos1, arrowTex);
		}
	}
	
	/// <summary>
	/// ダメージ順の状態を描画
	/// </summary>
	void DrawCombatDamageOrderStatus()
	{
		// For the attacker currently being ordered, numbers its blockers 1, 2 and so on in list
		// order, centred on each card in 48-point text; a null entry still takes up a number.
		Hashtable table = CombatDamageOrderManager.GetCardTable();
		
		foreach (DictionaryEntry entry in table)
		{
			Card cardOffense = entry.Key as Card;
			List<Card> cardDefenseList = entry.Value as List<Card>;
			if (cardOffense == CombatDamageOrderManager.selectCard)
			{
				//全てに番号ふってみる
				int i = 1;
				foreach (Card card in cardDefenseList)
				{
					string text = string.Empty + i;

					GUIStyle labelStyle = new GUIStyle();
					labelStyle.normal.textColor = Color.black;
					labelStyle.fontSize = 48;
					Vector2 textSize = labelStyle.CalcSize(new GUIContent(text));

					if (card != null)
					{
						float x = card.pos.x + (CardImageManager.GAME_SIZE_WIDTH - textSize.x) / 2.0f;
						float y = card.pos.y + (CardImageManager.GAME_SIZE_HEIGHT - textSize.y) / 2.0f;
						
						GUIHelper.LabelOutline(new Vector2(x, y), text, labelStyle.fontSize, Color.white, Color.black);
					}
					i++;
				}
			}
		}
	}

	/// <summary>
	/// 魔力抽出
	/// </summary>
	/// <param name="card">Card.</param>
	void OnButtonManaExtraction(Card card)
	{
		// Extracts mana from the chosen hand card.
		CardGlobal.playerDataOwn.ManaExtraction(card);
	}
	
	/// <summary>
	/// スキルの使用
	/// </summary>
	/// <param name="card">Card.</param>
	void OnButtonUseCard(Card card)
	{
		// Hands the chosen card to CardUse.
		CardUse.UseCard(card);
	}
	
	/// <summary>
	/// ディスカード
	/// </summary>
	/// <param name="card">Card.</param>
	void OnButtonDiscard(Card card)
	{
		// Moves the card from hand to discard by guid and counts one discard off the selector's
		// remaining total.
		SE.Play(SE.ID.Deal);

		CardGlobal.playerDataOwn.TranslateCardHandToGarbage(card.guid);
		card.isSelector = false;
		DiscardSelector.discardLeft--;
	}
	
	/// <summary>
	/// その他で使う時の選択ボタン
	/// </summary>
	/// <param name="card">Card.</param>
	void OnButtonExcessManaExtraction(Card card)
	{
		// Extracts using the param of the card being used, then counts one choice off the hand
		// selector.
		CardGlobal.playerDataOwn.ExcessManaExtraction(card, CardUse.useCard.param);
		card.isSelector = false;
		HandSelector.selectLeft--;
	}

	/// <summary>
	/// リモデリング
	/// </summary>
	/// <param name="card">Card.</param>
	void OnButtonRemodel(Card card)
	{
		// Records the card as remodel source and opens the market with a cost limit of the card's
		// cost plus the using card's param2. Example: cost 3 and param2 of 2 allows cards costing
		// up to 5.
		CardGlobal.playerDataOwn.SelectRemodelOrigin(card);
		
		//リモデリング用マーケット画面開く
		SupplySelector.type = SupplySelector.Type.Remodel;
		SupplySelector.getMax = card.getCost + CardUse.useCard.param2;
		SupplySelector.StartSelector();
		
		card.isSelector = false;
		
		HandSelector.selectLeft--;
	}
	
	/// <summary>
	/// マーケットにカードを戻す
	/// </summary>
	/// <param name="card">Card.</param>
	void OnButtonBackToMarket(Card card)
	{
		// Returns the card to the market and counts one choice off the hand selector.
		CardGlobal.playerDataOwn.BackToMarket(card);
		card.isSelector = false;
		
		HandSelector.selectLeft--;
	}
	
	/// <summary>
	/// 指定座標に表示されるカードを取得する関数
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	Card GetCard(float x, float y)
	{
		// Returns whatever CardDrawHistory recorded at that position; LateUpdateScreen clears the
		// history each frame.
		return CardDrawHistory.GetCard(x, y);
	}

	/// <summary>
	/// サーバー接続が切れたら
	/// </summary>
	/// <param name="info">Info.</param>
	void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		// Only logs the event.
		DebugUtils.Log("OnDisconnectedFromServer : " + info);
	}

	/// <summary>
	/// クライアントが接続をしたら
	/// </summary>
	/// <param name="player">Player.</param>
	void OnPlayerConnected(NetworkPlayer player)
	{
		// Runs on the host when a client joins, which replaces the CPU game in progress with a
		// restart.
		DebugUtils.Log("OnPlayerConnected : " + player.ipAddress + ":" + player.port);

		this.RestartGame();
	}

	/// <summary>
	/// 再起動
	/// </summary>
	private void RestartGame()
	{
		SE.Play(SE.ID.Success);

		//対戦開始時に1ハートだけ苦痛
		if (CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦)
		{
			// Matching games spend one heart at the start of the match.
			CardGlobal.UseHeart(1);
		}
		
		if (Network.isServer)
		{
			Tweet( DateTime.Now.ToString("HH:mm") + " MatchingVer6.0 マッチング成功！");
		}

		// UpdateScreen counts this down and reloads the Game scene after 2 seconds; DrawScreen
		// shows the match-found banner meanwhile.
		restartGame = 2.0f;
	}
	
	/// <summary>
	/// クライアントが切断したら
	/// </summary>
	/// <param name="player">Player.</param>
	void OnPlayerDisconnected(NetworkPlayer player)
	{
		DebugUtils.Log("OnPlayerDisconnected : " + player.ipAddress + ":" + player.port);

		// Reverts the disconnect record and closes the connection if it is still open.
		RevertMatchingDisconnect();

		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			Network.Disconnect();
		}
	}

	/// <summary>
	/// ゲーム終了
	/// </summary>
	/// <returns>The and game result.</returns>
	IEnumerator WaitAndGameResult()
	{
		// The screenshot is taken before any result overlay appears; the share button uses it
		// later.
		ApplicationHelper.CaptureScreenshot("shareImage.png");
		
		// Clears the reserved disconnect flag and saves it right away.
		CardGlobal.matchingDisconnectReserved = false;
		CardGlobal.Save();

		//たまに真っ白
		DiscardSelector.EndSelector();

		if ((CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦) && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online))
		{
			//回線切り無効・マッチング結果
			RevertMatchingDisconnect();
			
			{
				// The rating change uses the ratings captured at match start, passed as winner and
				// loser to CalculateDeltaRate. The winner gains and the loser loses that amount, a
				// draw keeps the rating, and the result is floored at 1. Example: a rating of 3
				// losing 5 ends at 1.
				int winR = GlobalRPC.IsWinnerOwn() ? matchingRateOwnOld : matchingRateOpponentOld;
				int loseR = GlobalRPC.IsWinnerOwn() ? matchingRateOpponentOld : matchingRateOwnOld;
				int deltaR = MatchingRateCalculator.CalculateDeltaRate(winR, loseR);
				matchingRateOld = CardGlobal.matchingRate;
				if (GlobalRPC.IsWinnerOwn())
				{
					//勝ったら上がる
					CardGlobal.matchingWin++;
					CardGlobal.matchingRate += deltaR;
				}
				else if (GlobalRPC.IsWinnerOpponent())
				{
					//負けたら下がる
					CardGlobal.matchingLose++;
					CardGlobal.matchingRate -= deltaR;
				}
				else
				{
					//引き分たら変わらず
					CardGlobal.matchingDraw++;
				}

				//1が最低！
				if (CardGlobal.matchingRate < 1)
				{
					CardGlobal.matchingRate = 1;
				}

				CardGlobal.Save();
			}

			// The updated record goes into own player data and to the other side.
			CardGlobal.playerDataOwn.matchingWin = CardGlobal.matchingWin;
			CardGlobal.playerDataOwn.matchingLose = CardGlobal.matchingLose;
			CardGlobal.playerDataOwn.matchingDraw = CardGlobal.matchingDraw;
			CardGlobal.playerDataOwn.matchingDisconnect = CardGlobal.matchingDisconnect;
			CardGlobal.playerDataOwn.matchingRate = CardGlobal.matchingRate;
			GlobalRPC.SetOpponentPlayerStatusRPC(CardGlobal.playerName, CardGlobal.matchingWin, CardGlobal.matchingLose, CardGlobal.matchingDraw, CardGlobal.matchingDisconnect, CardGlobal.matchingRate);
		}

		// Closes any attack phase and takes away input before the result plays.
		GlobalRPC.FinishAttackPhaseRPC();
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.hand.isControl = false;
			CardGlobal.playerDataOwn.field.isControl = false;
		}

		yield return new WaitForSeconds(0.8f);

		isShowShareButton = true;

		if (GlobalRPC.IsWinnerOwn())
		{
			SE.Play(SE.ID.Win);
			SE.Play(SE.ID.univ1193);
		}
		else if (GlobalRPC.IsWinnerOpponent())
		{
			SE.Play(SE.ID.Lose);
			SE.Play(SE.ID.univ0010);
		}
		else
		{
			SE.Play(SE.ID.Lose);
		}

		// Any phrase still queued is dropped so the result message shows at once.
		TalkSystem.ClearPhrase();

		// Each result phrase passes EndGame as its second callback, which disconnects and returns
		// to the title.
		if (GlobalRPC.IsWinnerOwn())
		{
			if (GlobalRPC.isGiveupOpponent)
			{
				TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Egao, TalkSystem.FacePlace.OverCenter, CardStrings.GetString(CardStrings.ID.対戦相手がギブアップしたよあなたの勝利おめでとう, CardGlobal.langage), null, EndGame);
			}
			else
			{
				TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Egao, TalkSystem.FacePlace.OverCenter, CardStrings.GetString(CardStrings.ID.やったー勝ったよおめでとう, CardGlobal.langage), null, EndGame);
			}
			GameTutorialSystem.StartTutorial_Win();
		}
		else if (GlobalRPC.IsWinnerOpponent())
		{
			if (GlobalRPC.isGiveupOwn)
			{
				TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Kanashimi, TalkSystem.FacePlace.OverCenter, CardStrings.GetString(CardStrings.ID.ギブアップだね次は勝とうね, CardGlobal.langage), null, EndGame);
			}
			else
			{
				TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Kanashimi, TalkSystem.FacePlace.OverCenter, CardStrings.GetString(CardStrings.ID.そんなぁ負けちゃった次は勝とうね, CardGlobal.langage), null, EndGame);
			}
		}
		else
		{
			TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Bisyou, TalkSystem.FacePlace.OverCenter, CardStrings.GetString(CardStrings.ID.あちゃあ引き分けだよ次は勝ちましょう, CardGlobal.langage), null, EndGame);
		}

		if ((CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦) && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online))
		{
			// Animates from the pre-result rating by the change actually applied after the floor;
			// in the example above that is -2.
			matchingRateEffector.StartEffect(matchingRateOld, CardGlobal.matchingRate - matchingRateOld);
		}

		// Only the server or the offline instance passes the result text to Tweet.
		if (GlobalRPC.isServer || (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline))
		{
			Tweet (GetResultTweetText());
		}
	}

	/// <summary>
	/// リザルトのツイートメッセージ
	/// </summary>
	/// <returns>The result tweet text.</returns>
	string GetResultTweetText()
	{
		// Text holds the time as HH:mm, the game mode, the network mode in matching games, and
		// both lives with ratings online or lives only offline.
		string onlineTypeText = string.Empty;
		if (CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦)
		{
			onlineTypeText = "（" + GlobalRPC.GetNetworkModeText() + "）";
		}

		string scoreText = CardGlobal.playerDataOwn.life + "[Rate:" + CardGlobal.playerDataOwn.matchingRate + "]対" + CardGlobal.playerDataOpponent.life + "[Rate:" + CardGlobal.playerDataOpponent.matchingRate + "]";
		if ((GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline))
		{
			scoreText = CardGlobal.playerDataOwn.life + "対" + CardGlobal.playerDataOpponent.life;
		}
		return DateTime.Now.ToString("HH:mm") + " MatchingVer6.0 " + CardGlobal.gameMode + onlineTypeText + "モードにて" 
			+ scoreText + "で決着！ #PumpkinMatching ";
	}

	/// <summary>
	/// リザルトのツイートメッセージ2
	/// </summary>
	/// <returns>The result tweet text.</returns>
	string GetResultTweetText2()
	{
		// The shared text is written from this player's side: lives as own versus opponent and a
		// win, loss or neutral result phrase.
		string onlineTypeText = string.Empty;
		if (CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦)
		{
			onlineTypeText = "（" + GlobalRPC.GetNetworkModeText() + "）";
		}
		
		string scoreText = CardGlobal.playerDataOwn.life + "対" + CardGlobal.playerDataOpponent.life;

		string resultText = "決着！";
		if (GlobalRPC.IsWinnerOwn())
		{
			resultText = "勝ちました！";
		}
		else if (GlobalRPC.IsWinnerOpponent())
		{
			resultText = "負けました...。";
		}
		return DateTime.Now.ToString("HH:mm") + " MatchingVer6.0" + CardConsts.GetRCVersionText() + " " + CardGlobal.gameMode + onlineTypeText + "モードにて" + scoreText + "で" + resultText + " #WitchDuelPumpkin ";
	}	

	/// <summary>
	/// ゲーム終了
	/// </summary>
	void EndGame()
	{
		// Disconnects if still connected, then loads the title scene.
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			Network.Disconnect();
		}
		
		ApplicationHelper.LoadLevelWithEffect("Title");
	}

	/// <summary>
	/// バックグラウンドに行ったとき
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// Going to the background during online matching play asks the other side to revert
			// its disconnect record and reserves one locally again.
			if ((CardGlobal.gameMode == CardGlobal.GameMode.マッチング対戦) && (GlobalRPC.networkMode == GlobalRPC.NetworkMode.Online) && (mode == Mode.Playing))
			{
				GlobalRPC.RevertMatchingDisconnectRPC();
				ReserveMatchingDisconnect();
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// セレクターをリセットする
	/// </summary>
	void ResetSelector()
	{
		// Clears every combat table and closes every selector and viewer; used at init and at each
		// turn start.
		AttackerManager.RemoveAllCard();
		BlockerManager.RemoveAllCard();
		CardViewer.GetInstance().isOpen = false;
		CombatDamageOrderManager.RemoveAllCard();
		DiscardSelector.EndSelector();
		HandSelector.EndSelector();
		SupplySelector.EndSelector();
		GarbageViewer.GetInstance().Close();
		TargetSelector.ForceEndSelector();
	}

	/// <summary>
	/// Order matters: combat loops step from First to Second with ++ and compare steps with
	/// less-than tests.
	/// </summary>
	enum CombatDamageStep
	{
		First,
		Normal,
		Second
	}

	/// <summary>
	/// Playing until the result coroutine starts, then Result.
	/// </summary>
	enum Mode
	{
		Playing,
		Result
	}

	/// <summary>
	/// Resolves one combat between the attacking and defending player using the damage-order table,
	/// which maps each attacker to its ordered blockers. Card damage goes straight to the cards,
	/// blocker strikes are gathered on the attacker and committed per attacker, and all player
	/// damage is summed and applied once at the end. On-hit skills trigger here, and discards owed
	/// are left in registDiscardNum for the attack phase's end.
	/// </summary>
	void ExecCombatDamageStep(NetworkPlayerData playerOffense, NetworkPlayerData playerDefense)
	{
		// Damage reactions of both players are paused until all damage has been applied at the
		// end.
		playerOffense.DamageReactionPause();
		playerDefense.DamageReactionPause();
		
		// Discards owed are recounted for this combat.
		registDiscardNum = 0;
		int playerDamageTotal = 0;

		Hashtable table = CombatDamageOrderManager.GetCardTable();
		
		foreach (DictionaryEntry entry in table)
		{
			Card cardOffense = entry.Key as Card;
			List<Card> cardDefenseList = entry.Value as List<Card>;
			
			//初期化
			cardOffense.isCompleteCombat = 
				false;
			
			// Prey: a card with this skill first takes damage equal to its revisedHp; if that
			// brings it to 0 HP it is marked complete and neither strikes nor is struck back at.
			// The skill is removed locally and on the other side, so it applies once.
			if (cardOffense.IsExistSkill(Card.SkillID.Prey))
			{
				cardOffense.AddDamage(cardOffense.revisedHp, null, null);
				if (cardOffense.totalHp <= 0)
				{
					cardOffense.isCompleteCombat = true;
				}
					
				cardOffense.RemoveSkill(Card.SkillID.Prey);
				GlobalRPC.RemoveCardSkillRPC(cardOffense.guid,Card.SkillID.Prey);
			}
					
			foreach (Card cardDefense in cardDefenseList)
			{
				cardDefense.isCompleteCombat = 
					false;
				
				if (cardDefense.IsExistSkill(Card.SkillID.Prey))
				{
					cardDefense.AddDamage(cardDefense.revisedHp, null, null);
					if (cardDefense.totalHp <= 0)
					{
						cardDefense.isCompleteCombat = true;
					}
					
					cardDefense.RemoveSkill(Card.SkillID.Prey);
					GlobalRPC.RemoveCardSkillRPC(cardDefense.guid,Card.SkillID.Prey);
				}
			}
		}
		
		// Each attacker acts in the step its skills set: First for FirstStrike only, Second for
		// SecondStrike only, Normal for neither or both. Example: a card with both skills acts in
		// Normal.
		for (CombatDamageStep cdStep = CombatDamageStep.First; cdStep <= CombatDamageStep.Second; cdStep++)
		{
			Hashtable tableC = CombatDamageOrderManager.GetCardTable();
			int idx = 0;
			foreach (DictionaryEntry entry in tableC)
			{
				Card cardOffense = entry.Key as Card;
				List<Card> cardDefenseList = entry.Value as List<Card>;
				
				if (cdStep == CombatDamageStep.First)
				{
					//先制攻撃編
					if (!cardOffense.IsExistSkill(Card.SkillID.FirstStrike) || cardOffense.IsExistSkill(Card.SkillID.SecondStrike))
					{
						continue;
					}
				}
				else if (cdStep == CombatDamageStep.Normal)
				{
					//通常編
					if (cardOffense.IsExistSkill(Card.SkillID.FirstStrike) ^ cardOffense.IsExistSkill(Card.SkillID.SecondStrike))
					{
						continue;
					}
				}
				else
				{
					//超過撃編
					if (!cardOffense.IsExistSkill(Card.SkillID.SecondStrike) || cardOffense.IsExistSkill(Card.SkillID.FirstStrike))
					{
						continue;
					}
				}
				
				// Blocker strikes are gathered with TmpAddDamage and applied together by
				// CommitAddDamage once this attacker is done.
				cardOffense.InitAddDamage();
				
				DebugUtils.Log("" + idx + " orderList:" + cardDefenseList.Count);
				idx++;
				
				int damageOld = playerDamageTotal;
				int totalSt = cardOffense.totalSt;
				// A dead attacker deals nothing.
				if (cardOffense.totalHp <= 0)
				{
					totalSt = 0;
				}

				//ブロッカーがいないなら
				if (cardDefenseList.Count == 0)
				{
					// Unblocked: all strength goes to the defending player.
					playerDamageTotal += totalSt;
				}
				else
				{
					//ダメージ計算			
					for (CombatDamageStep cdStepInloop = CombatDamageStep.First; cdStepInloop <= CombatDamageStep.Second; cdStepInloop++)
					{
						if (cardOffense.totalHp <= 0)
						{
							totalSt = 0;
						}
						
						// The attacker strikes once, in the first inner step at or after its own
						// step, and only while alive and not yet complete.
						if (cardOffense.totalHp > 0 && (cdStep <= cdStepInloop) && !cardOffense.isCompleteCombat)
						{
							cardOffense.isCompleteCombat = true;
							
							int damageRest = totalSt;
							foreach (Card cardDefense in cardDefenseList)
							{
								//一回やられたら終わり
								if (damageRest <= 0)
								{
									break;
								}
								
								// Blockers take damage in order. When the remainder covers a
								// blocker's HP, it is dealt exactly that HP and the rest moves on,
								// unless it is the last blocker and the attacker lacks OverAttack;
								// otherwise the blocker takes everything left. Example: strength 7
								// against HP 2 then 4 deals 2 and 5, or 2 and 4 with 1 to the
								// player under OverAttack.
								if (damageRest >= cardDefense.totalHp)
								{
									//すべて使い切るなら超過ダメージ判定
									if (cardDefense != cardDefenseList[cardDefenseList.Count - 1] || cardOffense.IsExistSkill(Card.SkillID.OverAttack))
									{
										damageRest -= cardDefense.totalHp;
										cardDefense.AddDamage(cardDefense.totalHp, cardOffense, null);
										
										continue;
									}
								}
									
								cardDefense.AddDamage(damageRest, cardOffense, null);
								damageRest = 0;
								break;
							}
							
							//超過ダメージ判定
							if (damageRest > 0)
							{
								if (cardOffense.IsExistSkill(Card.SkillID.OverAttack))
								{
									playerDamageTotal += damageRest;
								}
							}
						}
						
						// Each blocker strikes back in its own step. One marked complete by Prey
						// is skipped, and a blocker already at 0 HP is skipped only when its step
						// comes after the attacker's step.
						foreach (Card cardDefense in cardDefenseList)
						{
							if (cdStepInloop == CombatDamageStep.First)
							{
								//先制攻撃編
								if (!cardDefense.IsExistSkill(Card.SkillID.FirstStrike) || cardDefense.IsExistSkill(Card.SkillID.SecondStrike))
								{
									continue;
								}
							}
							else if (cdStepInloop == CombatDamageStep.Normal)
							{
								//通常編
								if (cardDefense.IsExistSkill(Card.SkillID.FirstStrike) ^ cardDefense.IsExistSkill(Card.SkillID.SecondStrike))
								{
									continue;
								}
							}
							else
							{
								//超過撃編
								if (!cardDefense.IsExistSkill(Card.SkillID.SecondStrike) || cardDefense.IsExistSkill(Card.SkillID.FirstStrike))
								{
									continue;
								}
							}
							
							//すでに計算した奴は行わない
							if (cardDefense.isCompleteCombat)
							{
								continue;
							}
							
							if (cardDefense.totalHp <= 0)
							{
								if ((int)cdStep < (int)cdStepInloop)
								{
									continue;
								}
							}
							
							cardOffense.TmpAddDamage(cardDefense.totalSt, cardDefense, null);
						}
					}
				}

				//ダメージを実際に与える
				if (damageOld < playerDamageTotal)
				{
					//吸血（計算後にアンタップ）
					if (cardOffense.IsExistSkill(Card.SkillID.Vampire))
					{
						// These on-hit effects fire only when this attacker added player damage,
						// either unblocked or through OverAttack.
						cardOffense.Untap();
					}
					
					if (cardOffense.IsExistSkill(Card.SkillID.AddBuy))
					{
						//値下げした状態でのマーケット購入
						playerOffense.supplyGetLeft++;
						// AddBuy grants one more purchase and one more price reduction.
						playerOffense.supplyPriceDown++;
					}
					
					//破滅的な破壊
					if (cardOffense.IsExistSkill(Card.SkillID.Funsho))
					{
						// Each Funsho hit adds one discard owed, started after the attack phase.
						registDiscardNum++;
					}

					//集魂
					if (cardOffense.IsExistSkill(Card.SkillID.集魂))
					{
						// 集魂 heals the attacking player by the player damage this attacker dealt.
						playerOffense.AddLife(playerDamageTotal - damageOld);
					}

					//プレゼントフォーユー
					if (cardOffense.IsExistSkill(Card.SkillID.PresentForYou))
					{
						//相手ターンのCPUの場合、即座にカード入手
						if (GlobalRPC.IsOpponentTurn() && GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline)
						{	
							//補助魔力と補助魔力リモデル(コストは1)
							bool isGet = false;
							// Offline on the CPU's turn the CPU takes a card at once: ManaSeed if
							// a copy remains, otherwise BlackCat, otherwise the cheapest card in
							// stock.
							if (!isGet)
							{
								foreach (KeyValuePair<Card.ID, int> cardIDAndNum in SupplySelector.GetCardIdList())
								{
									if (cardIDAndNum.Key == Card.ID.ManaSeed && cardIDAndNum.Value >= 1)
									{
										CardGlobal.playerDataOpponent.GetSupplyToOpponentHand(cardIDAndNum.Key);
										isGet = true;
										break;
									}
								}
							}

							//黒猫
							if (!isGet)
							{
								foreach (KeyValuePair<Card.ID, int> cardIDAndNum in SupplySelector.GetCardIdList())
								{
									if (cardIDAndNum.Key == Card.ID.BlackCat && cardIDAndNum.Value >= 1)
									{
										CardGlobal.playerDataOpponent.GetSupplyToOpponentHand(cardIDAndNum.Key);
										isGet = true;
										break;
									}
								}
							}

							//無ければ最も下位コストを貰う
							if (!isGet)
							{
								Card.ID getCardId = Card.ID.Null;
								int getCost = 9999;

								foreach (KeyValuePair<Card.ID, int> cardIDAndNum in SupplySelector.GetCardIdList())
								{
									Card card = CardFactory.CreateCard(cardIDAndNum.Key,CardGlobal.langage);

									// Cheapest search: the first stocked card is taken, a cheaper
									// one replaces it, and an equal cost replaces it with a 60
									// percent chance, so ties are settled at random.
									if (cardIDAndNum.Value >= 1)
									{
										//初期化済みか、現在取得より安い場合、もしくはコストが同じでランダム値に引っかかれば抽選に入る
										if ((getCardId == Card.ID.Null) || (card.getCost < getCost) || ((card.getCost == getCost) && (UnityEngine.Random.Range(0,100) < 60)))
										{
											getCardId = card.id;
											getCost = card.getCost;
										}
									}
								}

								//低いコストを見つけた場合は取得
								if (getCardId != Card.ID.Null)
								{
									CardGlobal.playerDataOpponent.GetSupplyToOpponentHand(getCardId);
									isGet = true;
								}
							}
						}
						else
						{
							// Otherwise each hit adds one round to the market selector, which
							// opens once after all attackers.
							SupplySelector.type = SupplySelector.Type.PresentForYou;
							SupplySelector.loop++;
						}
					}
				}

				// Applies the strikes this attacker received from its blockers.
				cardOffense.CommitAddDamage();
			}
		}
		
		if (SupplySelector.loop > 0)
		{
			SupplySelector.StartSelector();
		}
		
		DebugUtils.Log ("playerDamageTotal:" + playerDamageTotal);
		// All player damage from this combat is applied in one call.
		playerDefense.AddDamage(playerDamageTotal);

		playerOffense.DamageReactionPlay();
		playerDefense.DamageReactionPlay();
	}

	/// <summary>
	/// 残り時間ペナルティ更新
	/// </summary>
	private void UpdateRestTimePenalty()
	{
		//自分ターン
		if (GlobalRPC.IsOwnTurn())
		{
			// A turn ending with under 10 seconds left counts as slow. From the third slow turn
			// on, each slow turn adds 10 seconds of penalty, up to 40. Example: slow turns 3 to 6
			// give penalties of 10, 20, 30 and 40, so turn time falls from 60 to 20. The count is
			// never reset here.
			if (restOwnTime < InitRestOpponentTimeByBlocker)
			{
				restOwnTimePenaltyCount++;
				if (restOwnTimePenaltyCount >= 3)
				{
					restOwnTimePenaltyTime += InitRestOpponentTimeByBlocker;
					if (restOwnTimePenaltyTime >= 40.0f)
					{
						restOwnTimePenaltyTime = 40.0f;
					}
				}
			}
		}
		else
		{
			// The opponent's slowness is tracked the same way from its normal clock, so this
			// side's display of its turn time matches.
			if (restOpponentTimeNormal < InitRestOpponentTimeByBlocker)
			{
				restOpponentTimePenaltyCount++;
				if (restOpponentTimePenaltyCount >= 3)
				{
					restOpponentTimePenaltyTime += InitRestOpponentTimeByBlocker;
					if (restOpponentTimePenaltyTime >= 40.0f)
					{
						restOpponentTimePenaltyTime = 40.0f;
					}
				}
			}
		}
	}
}
