/*
 * Keeps the shared match state of a two-player card game and mirrors every game change to the
 * other peer through Unity's legacy NetworkView RPCs. Static fields hold the local view of both
 * players' modes, sub-modes, turn, winner and give-up flags. Most features come as a pair: an
 * [RPC] instance method that applies a change on the machine that receives it, and a static …RPC
 * wrapper that sends that call through the NetworkView of the object captured in Start. Names are
 * from the receiver's side, so a caller's "own" data arrives as "Opponent". Offline, some wrappers
 * run the instance method locally instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// The static wrappers fetch the NetworkView from the stored game object, so this attribute makes
/// Unity add one to any object that carries this component.
/// </summary>
[RequireComponent (typeof (NetworkView))]
public class GlobalRPC : MonoBehaviour {
	/// <summary>
	/// Offline means both players share this machine. Several wrappers then call the local instance
	/// method instead of sending, and the mode wrappers send nothing.
	/// </summary>
	public enum NetworkMode
	{
		Online,
		Offline
	}
	/// <summary>
	/// Read by most static wrappers to choose between a local call and a network send, and by
	/// IsOwnTurn and IsWinnerOwn to treat the local player as the server side.
	/// </summary>
	public static NetworkMode networkMode = NetworkMode.Online;

	/// <summary>
	/// Turn and Winner values name the server or the client rather than a player, so these flags
	/// are what IsOwnTurn and the winner checks use to map them to "own" or "opponent".
	/// </summary>
	public static  bool isServer = false;
	public static  bool isClient = false;

	/// <summary>
	/// Selects which player GetNetworkPlayerPreAttack and GetNetworkPlayerPostAttack return.
	/// </summary>
	public enum AttackPrePos
	{
		Pre,
		Post
	}
	/// <summary>
	/// With Pre the local player is the pre-attack player and the opponent is the post-attack
	/// player; Post swaps the two.
	/// </summary>
	public static  AttackPrePos attackPrePost= AttackPrePos.Pre;
	
	/// <summary>
	/// Fetched once when the component is created and used by every method that shows a sliding
	/// banner or card image.
	/// </summary>
	private SlideTextureManager slideTextureManager = SlideTextureManager.GetInstance();

	// 接続もろもろ
	const RPCMode rpcMode = RPCMode.Others;
	
	/// <summary>
	/// Set in Start. Until then every wrapper that checks it for null silently sends nothing, and
	/// wrappers that call own directly without a check need Start to have run.
	/// </summary>
	private static GameObject goOwn = null;
	/// <summary>
	/// The instance used when a static wrapper applies a change on this machine as well as, or
	/// instead of, sending it to the peer.
	/// </summary>
	private static GlobalRPC own = null;

	/// <summary>
	/// SetTurn calls onEndTurn before it changes turn and onStartTurn after, so end handlers still
	/// see the old turn and start handlers see the new one.
	/// </summary>
	public delegate void OnChangeTurn();
	public static OnChangeTurn onStartTurn = null;
	public static OnChangeTurn onEndTurn = null;

	/// <summary>
	/// IsModeInRange compares these values by their declared order, so inserting or reordering
	/// members changes which modes a range covers.
	/// </summary>
	public enum Mode
	{
		Null,								// モード未設定
		WaitJoinOpponent,					// 対戦相手が来るの待ち

		StartInitPlayerData,				// プレイヤーデータ初期化開始
		FinishInitPlayerData,				// プレイヤーデータ初期化完了

		StartSetupDeck,						// デッキセットアップ開始
		FinishSetupDeck,					// デッキセットアップ完了

		StartCreateAllCard,					// カード生成開始
		FinishCreateAllCard,				// カード生成完了

		StartSyncAllCard,					// カードの状態更新開始
		FinishSyncAllCard,					// カードの状態更新完了

		StartGame,							// ゲーム開始
		WaitOpponentEndTurn,				// 対戦相手のターン終了待ち
		DiscardSelector,					// 手札選択中
		
		WaitOpponentSelectAttacker,			// 対戦相手の攻撃者選択待ち
		StartSelectBlockerStep,				// ブロッカー選択開始
		FinishSelectBlockerStep,			// ブロッカー選択完了
		WaitOpponentSelectCombatDamageOrder,// 対戦相手の戦闘ダメージを与える順序待ち

		StartTurn,							// ターン開始

		UntapStep,
		UpkeepStep,

		MainPhase,

		StartAttackPhase,					// 攻撃フェイズ開始
		StartSelectAttackerStep,			// 攻撃者選択開始
		FinishSelectAttackerStep,			// 攻撃者選択完了
		WaitOpponentSelectBlocker,			// 対戦相手のブロッカー選択待ち
		StartSelectCombatDamageOrderStep,	// 戦闘ダメージを与える順序選択開始
		FinishSelectCombatDamageOrderStep,	// 戦闘ダメージを与える順序選択完了
		StartCombatDamageStep,				// 戦闘ダメージステップ開始
		FinishCombatDamageStep,				// 戦闘ダメージステップ完了
		FinishAttackPhase,					// 攻撃フェイズ完了

		EndTurn,							// ターン終了

		EndGame,							// ゲーム終了
		Result,								// リザルト画面

		Disconnect,							// 切断
	}
	/// <summary>
	/// modeOwn is the local player's mode and modeOpponent the peer's. SetModeOwn writes modeOwn
	/// here and the peer's modeOpponent, so online both machines hold the same pair seen from
	/// opposite sides.
	/// </summary>
	public static Mode modeOwn, modeOpponent;

	/// <summary>
	/// A finer state inside a Mode, kept in step with the peer like Mode but through its own pair
	/// of RPCs.
	/// </summary>
	public enum SubMode
	{
		Null,
		LookCard,							// カード鑑賞モード
		LookSupply,							// サプライを見てるときのモード
		SelectHand,							// 手札を選んでいるモード(PC破壊など)
		SelectDiscard,						// 手札を捨てるモード(P&P)
		SelectTarget,						// ターゲットを選んでいるモード(指先からビームなど)
	};
	/// <summary>
	/// Mirrored like the modes: SetSubModeOwn changes subModeOwn here and subModeOpponent on the
	/// peer.
	/// </summary>
	public static SubMode subModeOwn, subModeOpponent;

	/// <summary>
	/// Starts true. SetIsTimeLimitRPC sets it here and on the peer, and it is passed to the discard
	/// selector.
	/// </summary>
	public static bool isTimeLimit = true;

	public enum Turn
	{
		Server,
		Client
	}
	/// <summary>
	/// Names the side whose turn it is (server or client), not a player; use IsOwnTurn to learn
	/// whether it is the local player's turn.
	/// </summary>
	public static Turn turn;
	/// <summary>
	/// Set while ChangeTurnCoroutine runs, so a second ChangeTurn call during that time is ignored
	/// instead of swapping the turn twice.
	/// </summary>
	private static bool isChangingTurn = false;

	public enum Winner
	{
		Null,
		Server,
		Client,
		Draw
	}
	/// <summary>
	/// Like turn, names a side; IsWinnerOwn and IsWinnerOpponent map it to the local player. Null
	/// and Draw make both checks return false.
	/// </summary>
	public static Winner winner;

	/// <summary>
	/// Cleared only by Reset. Online, isGiveupOpponent is set on the peer that receives Giveup, and
	/// isGiveupOwn on the player who gave up once the peer's reply comes back.
	/// </summary>
	public static bool isGiveupOwn, isGiveupOpponent;

	/// <summary>
	/// Picks the localized label for the current network mode in the language CardGlobal.langage
	/// selects.
	/// </summary>
	public static string GetNetworkModeText()
	{
		return (networkMode == NetworkMode.Online) ? CardStrings.GetString(CardStrings.ID.オンライン, CardGlobal.langage) : CardStrings.GetString(CardStrings.ID.オフライン, CardGlobal.langage);
	}

	/// <summary>
	/// Returns the local player's data when attackPrePost is Pre and the opponent's when it is
	/// Post.
	/// </summary>
	public static NetworkPlayerData GetNetworkPlayerPreAttack()
	{
		if (attackPrePost == AttackPrePos.Pre)
		{
			return CardGlobal.playerDataOwn;
		}
		else
		{
			return CardGlobal.playerDataOpponent;
		}
	}

	/// <summary>
	/// Always the other player from GetNetworkPlayerPreAttack, so the two calls together cover both
	/// players.
	/// </summary>
	public static NetworkPlayerData GetNetworkPlayerPostAttack()
	{
		if (attackPrePost == AttackPrePos.Pre)
		{
			return CardGlobal.playerDataOpponent;
		}
		else
		{
			return CardGlobal.playerDataOwn;
		}
	}

	/// <summary>
	/// Because the object survives scene loads, goOwn and own stay valid across restarts once Start
	/// has run.
	/// </summary>
	void Awake () {
		// このクラスのオブジェクトは、リスタートで削除されうないようにする
		GameObject.DontDestroyOnLoad (this);
	}
	
	// Use this for initialization
	void Start () {
		// Storing the object and instance in statics is what lets the static wrappers reach the
		// NetworkView and the instance methods.
		goOwn = gameObject;
		own = this;
	}

	/// <summary>
	/// Only the give-up flags are cleared; modes, sub-modes, turn, winner and time limit keep their
	/// values.
	/// </summary>
	public static void Reset()
	{
		isGiveupOwn = false;
		isGiveupOpponent = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	// プレイヤーデータ設定 RPC
	[RPC]
	void SetOpponentPlayerStatus(string name, int matchingWin, int matchingLose, int matchingDraw, int matchingDisconnect, int matchingRate)
	{
		// The stats sent by the peer describe the peer's player, so they are written into the
		// local opponent data and saved with CardGlobal.Save. If there is no opponent data the
		// message is dropped and nothing is saved.
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.name = name;
			CardGlobal.playerDataOpponent.matchingWin = matchingWin;
			CardGlobal.playerDataOpponent.matchingLose = matchingLose;
			CardGlobal.playerDataOpponent.matchingDraw = matchingDraw;
			CardGlobal.playerDataOpponent.matchingDisconnect = matchingDisconnect;
			CardGlobal.playerDataOpponent.matchingRate = matchingRate;

			CardGlobal.Save();
		}
	}
	/// <summary>
	/// Send the local player's stats; they land in the opponent data on the other machine.
	/// </summary>
	public static void SetOpponentPlayerStatusRPC(string name, int matchingWin, int matchingLose, int matchingDraw, int matchingDisconnect, int matchingRate)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOpponentPlayerStatus", rpcMode, name, matchingWin, matchingLose, matchingDraw, matchingDisconnect, matchingRate);
		}
	}

	
	// デッキ設定 RPC
	[RPC]
	void SetupOpponentDeck(string deckCardListString)
	{
		// Runs on the receiver: it calls Setup on the opponent's deck and then sets the local mode
		// to FinishSetupDeck, which SetModeOwn also passes to the sender as its opponent mode.
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.deck.Setup();
		}
		// Reached even when there is no opponent data, so the mode step still completes.
		SetModeOwn(Mode.FinishSetupDeck);
	}
	/// <summary>
	/// Sends only to the peer; the local opponent deck is not touched by this call.
	/// </summary>
	public static void SetupOpponentDeckRPC(string deckCardListString)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetupOpponentDeck", rpcMode, deckCardListString);
		}
	}

	

	// カード生成 RPC
	[RPC]
	void CreateCard(string guid, int id, int player)
	{
		// すでに存在するカードは何もしない
		if (CardManager.GetCard(guid) == null)
		{
			// The sender passes 1 for cards it owns, so the owner flips across the wire. For
			// example, a card owned by the sender arrives with player 1 and is created for the
			// receiver's opponent; a card the sender sees as its opponent's arrives with 0 and
			// becomes the receiver's own.
			NetworkPlayerData playerData = (player == 0) ? CardGlobal.playerDataOwn : CardGlobal.playerDataOpponent;
			CardFactory.CreateCard((Card.ID)id, CardGlobal.langage, guid, playerData);
		}
	}
	/// <summary>
	/// The card keeps its guid on both machines, which lets later RPCs find it by guid. Because the
	/// receiver skips guids it already has, sending the same card twice creates it only once.
	/// </summary>
	public static void CreateCardRPC(Card card)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("CreateCard", rpcMode, card.guid, (int)card.id, (card.owner == CardGlobal.playerDataOwn) ? 1 : 0);
		}
	}


	
	// すべてのカードを作る RPC
	[RPC]
	void CreateAllCardRPC()
	{
		// 作られたカードを作り出す
		for (int i = 0; i < CardManager.GetCardNum(); i++)
		{
			// Walks CardManager by index and sends one CreateCard per card, with the same owner
			// flip as CreateCardRPC.
			Card card = CardManager.GetCard(i);
			GetComponent<NetworkView>().RPC("CreateCard", rpcMode, card.guid, (int)card.id, (card.owner == CardGlobal.playerDataOwn) ? 1 : 0);
		}
		// Reached after every card has been sent. When the method runs locally this also tells the
		// peer, through SetModeOwn, that this side has finished creating cards.
		SetModeOwn(Mode.FinishCreateAllCard);
	}

	/// <summary>
	/// Pulls the peer's cards here. The local CardManager is emptied first so that the CreateCard
	/// messages coming back are not skipped as duplicates. The peer then runs CreateAllCardRPC and
	/// pushes its whole card list to this machine.
	/// </summary>
	public static void CreateAllCardRPCRecieve()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			CardManager.RemoveAllCard();
			goOwn.GetComponent<NetworkView>().RPC("CreateAllCardRPC", rpcMode);
		}
	}
	
	/// <summary>
	/// Pushes this machine's cards to the peer. The clear request is sent before any CreateCard
	/// message, so the peer starts from an empty CardManager; then the local instance sends every
	/// card.
	/// </summary>
	public static void CreateAllCardRPCSend()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			// まず相手のカード情報を一旦削除する
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardCardManager", rpcMode);
			// Uses own without a null check, so this needs Start to have run.
			own.CreateAllCardRPC();
		}
	}

	


	// デッキにカードを追加
	[RPC]
	void AddCardDeckOwn(string guid)
	{
		// The receiver's "own" deck is the one the sender sees as its opponent's deck. The card is
		// found by guid in CardManager, so it must already have been created on this machine.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.deck.AddCard(CardManager.GetCard(guid));
		}
	}
	/// <summary>
	/// Changes the deck the peer regards as its own, the same player this side calls the opponent.
	/// </summary>
	public static void AddCardDeckOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardDeckOwn", rpcMode, guid);
		}
	}
	/// <summary>
	/// Changes the receiver's opponent deck, which is the sender's own deck seen from the other
	/// machine.
	/// </summary>
	[RPC]
	void AddCardDeckOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.deck.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardDeckOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardDeckOpponent", rpcMode, guid);
		}
	}
	
	/// <summary>
	/// The same pattern as the deck RPCs, but for the temporary deck list deckTmp.
	/// </summary>
	[RPC]
	void AddCardDeckTmpOwn(string guid)
	{
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.deckTmp.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardDeckTmpOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardDeckTmpOwn", rpcMode, guid);
		}
	}
	[RPC]
	void AddCardDeckTmpOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.deckTmp.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardDeckTmpOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardDeckTmpOpponent", rpcMode, guid);
		}
	}
	
	/// <summary>
	/// Uses the deck's InsertCard rather than AddCard, so where the card goes follows the deck's
	/// own rules for InsertCard.
	/// </summary>
	[RPC]
	void InsertCardDeckOwn(string guid)
	{
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.deck.InsertCard(CardManager.GetCard(guid));
		}
	}
	public static void InsertCardDeckOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("InsertCardDeckOwn", rpcMode, guid);
		}
	}
	[RPC]
	void InsertCardDeckOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.deck.InsertCard(CardManager.GetCard(guid));
		}
	}
	public static void InsertCardDeckOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("InsertCardDeckOpponent", rpcMode, guid);
		}
	}



	// ハンドにカードを追加
	[RPC]
	void AddCardHandOwn(string guid)
	{
		// Adds the card to the receiver's own hand, the hand the sender sees as its opponent's.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.hand.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardHandOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardHandOwn", rpcMode, guid);
		}
	}
	[RPC]
	void AddCardHandOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.hand.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardHandOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardHandOpponent", rpcMode, guid);
		}
	}



	// 墓場にカードを追加
	[RPC]
	void AddCardGarbageOwn(string guid)
	{
		// Adds the card to the receiver's own discard pile (garbage).
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.garbage.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardGarbageOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardGarbageOwn", rpcMode, guid);
		}
	}
	[RPC]
	void AddCardGarbageOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.garbage.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardGarbageOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardGarbageOpponent", rpcMode, guid);
		}
	}


	
	// 墓場に一時的にカードを追加
	[RPC]
	void AddCardGarbageTmpOwn(string guid)
	{
		// Adds the card to garbageTmp, the temporary discard list, rather than the main garbage
		// list.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.garbageTmp.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardGarbageTmpOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardGarbageTmpOwn", rpcMode, guid);
		}
	}
	[RPC]
	void AddCardGarbageTmpOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.garbageTmp.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardGarbageTmpOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardGarbageTmpOpponent", rpcMode, guid);
		}
	}

	
	
	// 場にカードを追加
	[RPC]
	void AddCardFieldOwn(string guid)
	{
		// Adds the card to the receiver's own field. The card must already exist in CardManager on
		// the receiver.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.field.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardFieldOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardFieldOwn", rpcMode, guid);
		}
	}
	[RPC]
	void AddCardFieldOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.field.AddCard(CardManager.GetCard(guid));
		}
	}
	public static void AddCardFieldOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardFieldOpponent", rpcMode, guid);
		}
	}

	// カードのコントローラーを変化させる RPC
	[RPC]
	void AddCardControllerOwn(string guid)
	{
		// Only the controller reference changes; which zone list holds the card is handled by the
		// separate add and remove RPCs. An unknown guid is ignored.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.controller = CardGlobal.playerDataOwn;
		}
	}
	public static void AddCardControllerOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardControllerOwn", rpcMode, guid);
		}
	}
	[RPC]
	void AddCardControllerOpponent(string guid)
	{
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			// The receiver's opponent is the sender's own player, so this hands control to the
			// sender's side.
			card.controller = CardGlobal.playerDataOpponent;
		}
	}
	public static void AddCardControllerOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardControllerOpponent", rpcMode, guid);
		}
	}



	// 攻撃者管理クラスにカードを追加
	[RPC]
	void AddCardAttackerManager(string guid)
	{
		// An unknown guid is ignored, so the attacker list is not changed.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			AttackerManager.AddCard(card);
		}
	}
	public static void AddCardAttackerManagerRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardAttackerManager", rpcMode, guid);
		}
	}



	// ブロック管理クラスにカードを追加
	[RPC]
	void AddCardBlockerManager(string guid, string guidTarget)
	{
		// Both the blocking card and the card it blocks must exist on the receiver, or the pair is
		// not recorded.
		Card card = CardManager.GetCard(guid);
		Card cardTarget = CardManager.GetCard(guidTarget);
		if (card != null && cardTarget != null)
		{
			BlockerManager.AddCard(card, cardTarget);
		}
	}
	public static void AddCardBlockerManagerRPC(string guid, string guidTarget)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardBlockerManager", rpcMode, guid, guidTarget);
		}
	}



	// 戦闘ダメージ順序管理クラスにカードを追加
	[RPC]
	void AddCardCombatDamageOrderManager(string guid, string strOrderList)
	{
		// The order list travels as one string built by CardManager.GetStrCardGuidList and is
		// rebuilt here by CardManager.GetCardList. Only the card itself is checked for null before
		// the entry is added.
		Card card = CardManager.GetCard(guid);
		List<Card> orderList = CardManager.GetCardList(strOrderList);
		if (card != null)
		{
			CombatDamageOrderManager.AddCard(card, orderList);
		}
	}
	/// <summary>
	/// Turns the card list into a single string because the RPC call carries simple values rather
	/// than card objects.
	/// </summary>
	public static void AddCardCombatDamageOrderManagerRPC(string guid, List<Card> orderList)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardCombatDamageOrderManager", rpcMode, guid, CardManager.GetStrCardGuidList(orderList));
		}
	}

	// 戦闘ダメージ順序管理クラスのカードの順番を更新
	[RPC]
	void UpdateOrderCardCombatDamageOrderManager(string guid, string guidTarget)
	{
		// Both cards must exist, or the order is not changed.
		Card card = CardManager.GetCard(guid);
		Card cardTarget = CardManager.GetCard(guidTarget);
		if (card != null && cardTarget != null)
		{
			CombatDamageOrderManager.UpdateOrderCard(card, cardTarget);
		}
	}
	public static void UpdateOrderCardCombatDamageOrderManagerRPC(string guid, string guidTarget)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("UpdateOrderCardCombatDamageOrderManager", rpcMode, guid, guidTarget);
		}
	}
	
	// カードマネージャからカードを削除 RPC
	[RPC]
	void RemoveCardByCardManager(string guid)
	{
		// Removes the card from the receiver's CardManager; the zone lists are changed by their
		// own RPCs.
		CardManager.RemoveCard(guid);
	}
	public static void RemoveCardByCardManagerRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardByCardManager", rpcMode, guid);
		}
	}
	
	
	// デッキからカードを削除
	[RPC]
	void RemoveCardDeckOwn(string guid)
	{
		if (CardGlobal.playerDataOwn != null)
		{
			// Zone removals take the guid directly, so no CardManager lookup happens on the
			// receiver.
			CardGlobal.playerDataOwn.deck.RemoveCard(guid);
		}
	}
	public static void RemoveCardDeckOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardDeckOwn", rpcMode, guid);
		}
	}
	[RPC]
	void RemoveCardDeckOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.deck.RemoveCard(guid);
		}
	}
	public static void RemoveCardDeckOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardDeckOpponent", rpcMode, guid);
		}
	}



	
	// デッキに一時的に入っているカードを削除
	[RPC]
	void RemoveCardDeckTmpOwn(string guid)
	{
		// Removes the card from the receiver's own temporary deck list.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.deckTmp.RemoveCard(guid);
		}
	}
	public static void RemoveCardDeckTmpOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardDeckTmpOwn", rpcMode, guid);
		}
	}
	[RPC]
	void RemoveCardDeckTmpOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.deckTmp.RemoveCard(guid);
		}
	}
	public static void RemoveCardDeckTmpOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardDeckTmpOpponent", rpcMode, guid);
		}
	}

	
	
	// ハンドからカードを削除
	[RPC]
	void RemoveCardHandOwn(string guid)
	{
		// Removes the card from the receiver's own hand.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.hand.RemoveCard(guid);
		}
	}
	public static void RemoveCardHandOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardHandOwn", rpcMode, guid);
		}
	}
	[RPC]
	void RemoveCardHandOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.hand.RemoveCard(guid);
		}
	}
	public static void RemoveCardHandOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardHandOpponent", rpcMode, guid);
		}
	}

	

	// 墓場からカードを削除
	[RPC]
	void RemoveCardGarbageOwn(string guid)
	{
		// Removes the card from the receiver's own discard pile.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.garbage.RemoveCard(guid);
		}
	}
	public static void RemoveCardGarbageOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardGarbageOwn", rpcMode, guid);
		}
	}
	[RPC]
	void RemoveCardGarbageOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.garbage.RemoveCard(guid);
		}
	}
	public static void RemoveCardGarbageOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardGarbageOpponent", rpcMode, guid);
		}
	}



	// 場からカードを削除
	[RPC]
	void RemoveCardFieldOwn(string guid)
	{
		// Removes the card from the receiver's own field.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.field.RemoveCard(guid);
		}
	}
	public static void RemoveCardFieldOwnRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardFieldOwn", rpcMode, guid);
		}
	}
	[RPC]
	void RemoveCardFieldOpponent(string guid)
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.field.RemoveCard(guid);
		}
	}
	public static void RemoveCardFieldOpponentRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardFieldOpponent", rpcMode, guid);
		}
	}

	
	
	// 攻撃者管理クラスからカードを削除
	[RPC]
	void RemoveCardAttackerManager(string guid)
	{
		// An unknown guid leaves the attacker list unchanged.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			AttackerManager.RemoveCard(card);
		}
	}
	public static void RemoveCardAttackerManagerRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardAttackerManager", rpcMode, guid);
		}
	}



	// ブロッカー管理クラスからカードを削除
	[RPC]
	void RemoveCardBlockerManager(string guid)
	{
		// Removes the card from the blocker list. Only the blocking card is named, so whatever
		// target it had is removed along with it through BlockerManager.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			BlockerManager.RemoveCard(card);
		}
	}
	public static void RemoveCardBlockerManagerRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardBlockerManager", rpcMode, guid);
		}
	}



		
	// 全てのカードを削除 RPC
	[RPC]
	void RemoveAllCardCardManager()
	{
		// Empties the receiver's CardManager. CreateAllCardRPCSend uses this to clear the peer
		// before it resends every card.
		CardManager.RemoveAllCard();
	}
	public static void RemoveAllCardCardManagerRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardCardManager", rpcMode);
		}
	}
	
	
	// デッキからすべてカードを削除
	[RPC]
	void RemoveAllCardDeckOwn()
	{
		// Empties the receiver's own deck list; SyncAllCard sends this and the three other clears
		// before it rebuilds the lists.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.deck.RemoveAllCard();
		}
	}
	public static void RemoveAllCardDeckOwnRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardDeckOwn", rpcMode);
		}
	}
	[RPC]
	void RemoveAllCardDeckOpponent()
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.deck.RemoveAllCard();
		}
	}
	public static void RemoveAllCardDeckOpponentRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardDeckOpponent", rpcMode);
		}
	}
	
	
	// ハンドからすべてカードを削除
	[RPC]
	void RemoveAllCardHandOwn()
	{
		// Empties the receiver's own hand list.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.hand.RemoveAllCard();
		}
	}
	public static void RemoveAllCardHandOwnRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardHandOwn", rpcMode);
		}
	}
	[RPC]
	void RemoveAllCardHandOpponent()
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.hand.RemoveAllCard();
		}
	}
	public static void RemoveAllCardHandOpponentRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardHandOpponent", rpcMode);
		}
	}
	
	
	// 墓場からすべてカードを削除
	[RPC]
	void RemoveAllCardGarbageOwn()
	{
		// Empties the receiver's own discard pile list.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.garbage.RemoveAllCard();
		}
	}
	public static void RemoveAllCardGarbageOwnRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardGarbageOwn", rpcMode);
		}
	}
	[RPC]
	void RemoveAllCardGarbageOpponent()
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.garbage.RemoveAllCard();
		}
	}
	public static void RemoveAllCardGarbageOpponentRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardGarbageOpponent", rpcMode);
		}
	}
	
	// 墓場に一時的に入っているカードを削除
	[RPC]
	void RemoveAllCardGarbageTmpOwn()
	{
		// Empties only garbageTmp; the main garbage list is untouched.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.garbageTmp.RemoveAllCard();
		}
	}
	public static void RemoveAllCardGarbageTmpOwnRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardGarbageTmpOwn", rpcMode);
		}
	}
	[RPC]
	void RemoveAllCardGarbageTmpOpponent()
	{
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.garbageTmp.RemoveAllCard();
		}
	}
	public static void RemoveAllCardGarbageTmpOpponentRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardGarbageTmpOpponent", rpcMode);
		}
	}


	
	
	// スクリーン座標を相手目線に反転させる
	public static Vector2 GetOpponentCardPos(Vector2 pos)
	{
		// Turns a position into the peer's view, which is rotated half a turn. The card's size is
		// subtracted because the position is the card's corner. For example, with a 1000-wide
		// area, a 100-wide card and x = 200, the new x is 1000 - 200 - 100 = 700, so the card's
		// far edge sits 200 from the other side.
		Rect rect = GUIHelper.GetScreenAreaRect();

		float x = rect.width - pos.x - CardImageManager.GAME_SIZE_WIDTH;
		float y = rect.height - pos.y - CardImageManager.GAME_SIZE_HEIGHT;
		
		return new Vector2(x, y);
	}

	// カードを移動する
	[RPC]
	void MoveToCard(string guid, float x, float y)
	{
		// The coordinates arrive already flipped by MoveToCardRPC, so they are used unchanged
		// here.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.MoveTo(new Vector2(x, y));
		}
	}
	/// <summary>
	/// Flips the position before sending it; the caller passes the position in its own view.
	/// </summary>
	public static void MoveToCardRPC(string guid, Vector2 pos)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			Vector2 opponentPos = GetOpponentCardPos(pos);
			goOwn.GetComponent<NetworkView>().RPC("MoveToCard", rpcMode, guid, opponentPos.x, opponentPos.y);
		}
	}


	
	// カードのStを変更する RPC
	[RPC]
	void SetCardSt(string guid, int st)
	{
		// Overwrites the card's st value. The revise fields below have separate Set and Add
		// variants.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.st = st;
		}
	}
	public static void SetCardStRPC(string guid, int st)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardSt", rpcMode, guid, st);
		}
	}


	
	// カードのHpを変更する RPC
	[RPC]
	void SetCardHp(string guid, int hp)
	{
		// Writes hp directly, without the damage reaction that SetCardDamageTotal triggers.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.hp = hp;
		}
	}
	public static void SetCardHpRPC(string guid, int hp)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardHp", rpcMode, guid, hp);
		}
	}
	
	// カードのHpMaxを変更する RPC
	[RPC]
	void SetCardHpMax(string guid, int hpMax)
	{
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.hpMax = hpMax;
		}
	}
	public static void SetCardHpMaxRPC(string guid, int hpMax)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardHpMax", rpcMode, guid, hpMax);
		}
	}

	// カードのdamageTotalを変更する RPC
	[RPC]
	void SetCardDamageTotal(string guid, int damageTotal)
	{
		// Plays a reaction only for the increase, using the old total still stored on the card.
		// For example, with a total of 2 and an incoming 5 the card reacts to 3 damage and then
		// stores 5; an incoming 1 just stores 1 with no reaction.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			// ダメージを受けたときの反応を起こして
			if (damageTotal - card.damageTotal > 0)
			{
				card.DamageReaction(damageTotal - card.damageTotal);
			}
			
			card.damageTotal = damageTotal;
		}
	}
	/// <summary>
	/// Send the full new total rather than the change; the receiver works out the difference
	/// itself.
	/// </summary>
	public static void SetCardDamageTotalRPC(string guid, int damageTotal)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardDamageTotal", rpcMode, guid, damageTotal);
		}
	}

	// カードのダメージ反応を直接起こさせる RPC
	[RPC]
	void StartCardDamageReaction(string guid, int damage)
	{
		// Plays the reaction without changing any stored damage value.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.DamageReaction(damage);
		}
	}
	public static void StartCardDamageReactionRPC(string guid, int damage)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("StartCardDamageReaction", rpcMode, guid, damage);
		}
	}
	
	// カードのreviseInTurnStを変更する RPC
	[RPC]
	void SetCardReviseInTurnSt(string guid, int reviseInTurnSt)
	{
		// The Set variant replaces the value. Use it when the peer should match exactly.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.reviseInTurnSt = reviseInTurnSt;
		}
	}
	public static void SetCardReviseInTurnStRPC(string guid, int reviseInTurnSt)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardReviseInTurnSt", rpcMode, guid, reviseInTurnSt);
		}
	}

	/// <summary>
	/// Adds to the receiver's current value. Sending the same message twice applies it twice,
	/// unlike the Set variant.
	/// </summary>
	[RPC]
	void AddCardReviseInTurnSt(string guid, int reviseInTurnSt)
	{
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.reviseInTurnSt += reviseInTurnSt;
		}
	}
	public static void AddCardReviseInTurnStRPC(string guid, int reviseInTurnSt)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardReviseInTurnSt", rpcMode, guid, reviseInTurnSt);
		}
	}


	
	// カードのreviseInTurnHpを変更する RPC
	[RPC]
	void SetCardReviseInTurnHp(string guid, int reviseInTurnHp)
	{
		// Replaces reviseInTurnHp; the Add variant below adds to it instead.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.reviseInTurnHp = reviseInTurnHp;
		}
	}
	public static void SetCardReviseInTurnHpRPC(string guid, int reviseInTurnHp)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardReviseInTurnHp", rpcMode, guid, reviseInTurnHp);
		}
	}
	[RPC]
	void AddCardReviseInTurnHp(string guid, int reviseInTurnHp)
	{
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.reviseInTurnHp += reviseInTurnHp;
		}
	}
	public static void AddCardReviseInTurnHpRPC(string guid, int reviseInTurnHp)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardReviseInTurnHp", rpcMode, guid, reviseInTurnHp);
		}
	}
	
	
	// カードのreviseAllTurnStを変更する RPC
	[RPC]
	void SetCardReviseAllTurnSt(string guid, int reviseAllTurnSt)
	{
		// Replaces reviseAllTurnSt; the Add variant below adds to it instead.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.reviseAllTurnSt = reviseAllTurnSt;
		}
	}
	public static void SetCardReviseAllTurnStRPC(string guid, int reviseAllTurnSt)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardReviseAllTurnSt", rpcMode, guid, reviseAllTurnSt);
		}
	}
	[RPC]
	void AddCardReviseAllTurnSt(string guid, int reviseAllTurnSt)
	{
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.reviseAllTurnSt += reviseAllTurnSt;
		}
	}
	public static void AddCardReviseAllTurnStRPC(string guid, int reviseAllTurnSt)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardReviseAllTurnSt", rpcMode, guid, reviseAllTurnSt);
		}
	}
	
	// カードのreviseAllTurnHpを変更する RPC
	[RPC]
	void SetCardReviseAllTurnHp(string guid, int reviseAllTurnHp)
	{
		// Only a Set variant exists for reviseAllTurnHp.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.reviseAllTurnHp = reviseAllTurnHp;
		}
	}
	public static void SetCardReviseAllTurnHpRPC(string guid, int reviseAllTurnHp)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardReviseAllTurnHp", rpcMode, guid, reviseAllTurnHp);
		}
	}

	
	
	
	// カードのisSummonDrankを変更する RPC
	[RPC]
	void SetCardIsSummonDrank(string guid, bool isSummonDrank)
	{
		// Copies the flag as sent, with no effects.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.isSummonDrank = isSummonDrank;
		}
	}
	public static void SetCardIsSummonDrankRPC(string guid, bool isSummonDrank)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardIsSummonDrank", rpcMode, guid, isSummonDrank);
		}
	}
	
	
	
	// カードのisTapを変更する RPC
	[RPC]
	void SetCardIsTap(string guid, bool isTap)
	{
		// The click sound plays only when the tap state really changes on a card with hp above 0,
		// so a repeated message, or a card at 0 hp, changes the flag silently.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			if (card.isTap != isTap && card.hp > 0)
			{
				SE.Play(SE.ID.Click);
			}
			card.isTap = isTap;
		}
	}
	public static void SetCardIsTapRPC(string guid, bool isTap)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardIsTap", rpcMode, guid, isTap);
		}
	}

	
	
	// カードのisSelectorを変更する RPC
	[RPC]
	void SetCardIsSelector(string guid, bool isSelector)
	{
		// Copies the selection flag as sent.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.isSelector = isSelector;
		}
	}
	public static void SetCardIsSelectorRPC(string guid, bool isSelector)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardIsSelector", rpcMode, guid, isSelector);
		}
	}

	/// <summary>
	/// Every skill on the card whose id matches gets all three parameters, so a card holding the
	/// same skill more than once has each copy overwritten.
	/// </summary>
	[RPC]
	void SetCardSkillParam(string guid, int skillId, int param, int param2, int param3)
	{
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			foreach(Card.Skill skill in card.GetSkillAll())
			{
				if (((int)skill.id) == skillId)
				{
					skill.param = param;
					skill.param2 = param2;
					skill.param3 = param3;
				}
			}
		}
	}
	/// <summary>
	/// The skill goes out as its id plus three integers; the receiver finds the skill by id and
	/// does not create it.
	/// </summary>
	public static void SetCardSkillParamRPC(string guid, Card.Skill skill)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCardSkillParam", rpcMode, guid, (int)skill.id, skill.param, skill.param2, skill.param3);
		}
	}
	

	
	// プレイヤーのライフを変更するRPC
	[RPC]
	void SetOwnLife(int life)
	{
		// The reaction gets old life minus new life before the new value is stored. For example,
		// 20 to 17 passes 3, and a heal from 20 to 22 passes -2.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.DamageReaction(CardGlobal.playerDataOwn.life - life);
			CardGlobal.playerDataOwn.life = life;
		}
	}
	/// <summary>
	/// Changes the life the receiver holds for its own player, the sender's opponent.
	/// </summary>
	public static void SetOwnLifeRPC(int life)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOwnLife", rpcMode, life);
		}
	}
	
	
	// 対戦相手のプレイヤーのライフを変更するRPC
	[RPC]
	void SetOpponentLife(int life)
	{
		// Same reaction order as SetOwnLife, applied to the receiver's opponent, the sender's own
		// player.
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.DamageReaction(CardGlobal.playerDataOpponent.life - life);
			CardGlobal.playerDataOpponent.life = life;
		}
	}
	public static void SetOpponentLifeRPC(int life)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOpponentLife", rpcMode, life);
		}
	}

	
	
	
	// プレイヤーのマナを変更するRPC
	[RPC]
	void SetOwnMana(int mana)
	{
		// Sets the receiver's own mana with no sound, unlike SetOpponentMana.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.mana = mana;
		}
	}
	public static void SetOwnManaRPC(int mana)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOwnMana", rpcMode, mana);
		}
	}
	
	[RPC]
	void SetOpponentMana(int mana)
	{
		// The mana sound plays only when the opponent's mana goes up. A drop, such as the reset to
		// 0 at turn change, is silent.
		if (CardGlobal.playerDataOpponent != null)
		{
			if (CardGlobal.playerDataOpponent.mana < mana)
			{
				SE.Play(SE.ID.Mana);
			}
			CardGlobal.playerDataOpponent.mana = mana;
		}
	}
	public static void SetOpponentManaRPC(int mana)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOpponentMana", rpcMode, mana);
		}
	}



	
	// サプライを取得する残り回数を変更するRPC
	[RPC]
	void SetOwnSupplyGetLeft(int supplyGetLeft)
	{
		// Sets how many supply picks the receiver's own player has left.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.supplyGetLeft = supplyGetLeft;
		}
	}
	public static void SetOwnSupplyGetLeftRPC(int supplyGetLeft)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOwnSupplyGetLeft", rpcMode, supplyGetLeft);
		}
	}
	[RPC]
	void SetOpponentSupplyGetLeft(int supplyGetLeft)
	{
		// Sets the supply picks left for the receiver's opponent, the sender's own player.
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.supplyGetLeft = supplyGetLeft;
		}
	}
	public static void SetOpponentSupplyGetLeftRPC(int supplyGetLeft)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOpponentSupplyGetLeft", rpcMode, supplyGetLeft);
		}
	}



	
	// 攻撃回数を不正できないようにするRPC
	[RPC]
	void SetOwnAttackLeft(int attackLeft)
	{
		// Sets the attacks left for the receiver's own player.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.attackLeft = attackLeft;
		}
	}
	public static void SetOwnAttackLeftRPC(int attackLeft)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOwnAttackLeft", rpcMode, attackLeft);
		}
	}
	[RPC]
	void SetOpponentAttackLeft(int attackLeft)
	{
		// Sets the attacks left for the receiver's opponent, the sender's own player.
		if (CardGlobal.playerDataOpponent != null)
		{
			CardGlobal.playerDataOpponent.attackLeft = attackLeft;
		}
	}
	public static void SetOpponentAttackLeftRPC(int attackLeft)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetOpponentAttackLeft", rpcMode, attackLeft);
		}
	}



	// ダメージ順序管理クラスのselectCardを変更する RPC
	[RPC]
	void SetCombatDamageOrderManagerSelectCard(string guid)
	{
		// The selection is assigned even when the guid is not found, so an unknown guid clears it.
		Card card = CardManager.GetCard(guid);
		CombatDamageOrderManager.selectCard = card;
	}
	public static void SetCombatDamageOrderManagerSelectCardRPC(string guid)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetCombatDamageOrderManagerSelectCard", rpcMode, guid);
		}
	}

	

	// カードのスキルを追加する RPC
	[RPC]
	void AddCardSkill(string guid, int skillId)
	{
		// Adds a new skill built from the id only; the skill's constructor decides its parameters.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.AddSkill(new Card.Skill((Card.SkillID)skillId));
		}
	}
	public static void AddCardSkillRPC(string guid, Card.SkillID skillId)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardSkill", rpcMode, guid, (int)skillId);
		}
	}


	
	// カードにパラメータ付きのスキルを追加する RPC
	[RPC]
	void AddCardSkillWithParam(string guid, int skillId, int param)
	{
		// Adds a new skill built with one parameter; param2 and param3 are not sent.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.AddSkill(new Card.Skill((Card.SkillID)skillId, param));
		}
	}
	public static void AddCardSkillWithParamRPC(string guid, Card.SkillID skillId, int param)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardSkillWithParam", rpcMode, guid, (int)skillId, param);
		}
	}


	
	// カードのスキルを追加する（ターン中のみ効果を発揮） RPC
	[RPC]
	void AddCardSkillInTurn(string guid, int skillId)
	{
		// Uses AddSkillInTurn, so the skill is kept apart from the permanent skills that AddSkill
		// adds.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.AddSkillInTurn(new Card.Skill((Card.SkillID)skillId));
		}
	}
	public static void AddCardSkillInTurnRPC(string guid, Card.SkillID skillId)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddCardSkillInTurn", rpcMode, guid, (int)skillId);
		}
	}

	
	
	// カードのスキルを削除する
	[RPC]
	void RemoveCardSkill(string guid, int skillId)
	{
		// Removes by skill id through the card's RemoveSkill.
		Card card = CardManager.GetCard(guid);
		if (card != null)
		{
			card.RemoveSkill((Card.SkillID)skillId);
		}
	}
	public static void RemoveCardSkillRPC(string guid, Card.SkillID skillId)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RemoveCardSkill", rpcMode, guid, (int)skillId);
		}
	}

	

	// カード情報を同期させる
	[RPC]
	void SyncAllCard()
	{
		// Rebuilds the peer's deck and hand lists from this machine's view. Both decks and both
		// hands are cleared on the peer first, then every card is re-added with its side swapped,
		// so the peer ends with the same card order as this machine.
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			// 相手側のデッキ、ハンドを一旦すべて空にする
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardDeckOwn", rpcMode);
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardDeckOpponent", rpcMode);
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardHandOwn", rpcMode);
			goOwn.GetComponent<NetworkView>().RPC("RemoveAllCardHandOpponent", rpcMode);
			
			// 自分のデッキを相手のデッキ、相手のデッキを自分のデッキに置く
			if (CardGlobal.playerDataOwn != null)
			{
				for (int i = 0; i < CardGlobal.playerDataOwn.deck.GetCardNum(); i++)
				{
					Card card = CardGlobal.playerDataOwn.deck.GetCard(i);
					// The local deck is the peer's opponent deck, hence the Opponent RPC.
					goOwn.GetComponent<NetworkView>().RPC("AddCardDeckOpponent", rpcMode, card.guid);
				}
			}
			if (CardGlobal.playerDataOpponent != null)
			{
				for (int i = 0; i < CardGlobal.playerDataOpponent.deck.GetCardNum(); i++)
				{
					Card card = CardGlobal.playerDataOpponent.deck.GetCard(i);
					// The local opponent deck is the peer's own deck.
					goOwn.GetComponent<NetworkView>().RPC("AddCardDeckOwn", rpcMode, card.guid);
				}
			}


			// 自分のハンドを相手のハンド、相手のハンドを自分のハンドに置く
			if (CardGlobal.playerDataOwn != null)
			{
				for (int i = 0; i < CardGlobal.playerDataOwn.hand.GetCardNum(); i++)
				{
					Card card = CardGlobal.playerDataOwn.hand.GetCard(i);
					goOwn.GetComponent<NetworkView>().RPC("AddCardHandOpponent", rpcMode, card.guid);
				}
			}
			if (CardGlobal.playerDataOpponent != null)
			{
				for (int i = 0; i < CardGlobal.playerDataOpponent.hand.GetCardNum(); i++)
				{
					Card card = CardGlobal.playerDataOpponent.hand.GetCard(i);
					goOwn.GetComponent<NetworkView>().RPC("AddCardHandOwn", rpcMode, card.guid);
				}
			}
		}
		// Reached even when nothing could be sent, so the sync step still completes; SetModeOwn
		// also tells the peer.
		SetModeOwn(Mode.FinishSyncAllCard);
	}
	/// <summary>
	/// Asks the peer to run SyncAllCard, so the peer's view overwrites this machine's deck and hand
	/// lists.
	/// </summary>
	public static void SyncAllCardRPCRecieve()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SyncAllCard", rpcMode);
		}
	}
	

	/// <summary>
	/// Runs SyncAllCard here, so this machine's view overwrites the peer's.
	/// </summary>
	public static void SyncAllCardRPCSend()
	{
		if (own != null)
		{
			own.SyncAllCard();
		}
	}


	// ゲームモード 自設定
	[RPC]
	void _SetModeOwn(int mode)
	{
		// Receiving side of SetModeOpponent: the sender's idea of its opponent's mode becomes this
		// machine's own mode.
		modeOwn = (Mode)mode;
	}
	/// <summary>
	/// Does nothing offline, because both modes are then kept in this one process.
	/// </summary>
	public static void SetModeOwnRPC(Mode mode)
	{
		if (networkMode == NetworkMode.Offline)
		{
			return;
		}
		
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("_SetModeOwn", rpcMode, (int)mode);
		}
	}
	
	
// ゲームモード 相手設定
	[RPC]
	void _SetModeOpponent(int mode)
	{
		// Receiving side of SetModeOwn: the sender's own mode becomes this machine's opponent
		// mode.
		modeOpponent = (Mode)mode;
	}
	public static void SetModeOpponentRPC(Mode mode)
	{
		if (networkMode == NetworkMode.Offline)
		{
			return;
		}

		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("_SetModeOpponent", rpcMode, (int)mode);
		}
	}
	
	// 自側Modeを設定し、相手側に送信する
	public static void SetModeOwn(Mode mode)
	{
		// 自分側を変更
		modeOwn = mode;
		// オンラインなら相手側に送信
		SetModeOpponentRPC(mode);
		// 相手の攻撃者決定クリックのrpcは本体処理を先に設定しないといけないので、ここに記述（相手のrpcでこちらのattackerManagerを操作するので）
		if (modeOwn == GlobalRPC.Mode.FinishSelectAttackerStep && IsOwnTurn())
		{
			AttackerManager.OnFinishSelectAttackerStep();
		}
	}
	
	// 相手側Modeを設定し、自分側に送信する
	public static void SetModeOpponent(Mode mode)
	{
		// 自分側を変更
		modeOpponent = mode;
		// オンラインなら相手側に送信
		SetModeOwnRPC(mode);
		// 相手の攻撃者決定クリックのrpcは本体処理を先に設定しないといけないので、ここに記述（相手のrpcでこちらのattackerManagerを操作するので）
		if (networkMode == NetworkMode.Offline && modeOpponent == GlobalRPC.Mode.FinishSelectAttackerStep && IsOpponentTurn())
		{
			AttackerManager.OnFinishSelectAttackerStep();
		}
	}
	
	// 相手と自分側を指定した値に設定する
	public static void SetMode(Mode _modeOwn, Mode _modeOpponent)
	{
		// Own is set first, then opponent; online this sends two separate messages in that order.
		SetModeOwn(_modeOwn);
		SetModeOpponent(_modeOpponent);
	}

	/// <summary>
	/// True only when both sides are in exactly this mode, which works as a wait until both players
	/// reach a step.
	/// </summary>
	public static bool IsModeEquals(Mode mode)
	{
		if ((modeOwn == mode) && (modeOpponent == mode))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The bounds are inclusive and may be given in either order. For example,
	/// IsModeInRange(FinishAttackPhase, StartAttackPhase) is swapped to
	/// StartAttackPhase..FinishAttackPhase and is true only when both modes lie in that span of the
	/// enum.
	/// </summary>
	public static bool IsModeInRange(Mode min, Mode max)
	{
		if (min > max)
		{
			Mode tmp = min;
			min = max;
			max = tmp;
		}
		
		if ((min <= modeOwn) && (modeOwn <= max) && (min <= modeOpponent) && (modeOpponent <= max))
		{
			return true;
		}
		return false;
	}
	


	// ローカルプレイヤーのゲーム状態を設定 RPC
	[RPC]
	void _SetSubModeOwn(int mode)
	{
		// Receiving side of SetSubModeOpponent.
		subModeOwn = (SubMode)mode;
	}
	/// <summary>
	/// Unlike the Mode wrappers this has no offline check, but offline it sends nothing anyway
	/// unless a connection exists.
	/// </summary>
	public static void SetSubModeOwnRPC(SubMode mode)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("_SetSubModeOwn", rpcMode, (int)mode);
		}
	}



	// サブモードを設定してrpcで送信する
	public static void SetSubModeOwn(SubMode mode)
	{
		// Only a real change is stored and sent, so setting the same sub-mode again creates no
		// traffic.
		if (subModeOwn != mode)
		{
			subModeOwn = mode;
			SetSubModeOpponentRPC(mode);
		}
	}

	
	
	// 対戦相手のプレイヤーのゲーム状態を設定 RPC
	[RPC]
	void _SetSubModeOpponent(int mode)
	{
		// Receiving side of SetSubModeOwn: the sender's own sub-mode becomes this machine's
		// opponent sub-mode.
		subModeOpponent = (SubMode)mode;
	}
	public static void SetSubModeOpponentRPC(SubMode mode)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("_SetSubModeOpponent", rpcMode, (int)mode);
		}
	}

	
	
	// サブモードを設定してrpcで送信する
	public static void SetSubModeOpponent(SubMode mode)
	{
		// Also skips sending when the value is unchanged; it sets the peer's own sub-mode.
		if (subModeOpponent != mode)
		{
			subModeOpponent = mode;
			SetSubModeOwnRPC(mode);
		}
	}

	

	// ターンを設定 RPC
	[RPC]
	void SetTurn(int _turn)
	{
		// The handlers run in this order: end handlers with the old turn, the new turn value, the
		// turn sound, then start handlers with the new turn.
		if (onEndTurn != null)
		{
			onEndTurn();
		}

		turn = (Turn)_turn;

		SE.Play(SE.ID.CreateRoom);
		
		if (onStartTurn != null)
		{
			onStartTurn();
		}
	}
	
	/// <summary>
	/// Applies the turn here first and then sends it, so both machines run the end and start
	/// handlers for the change.
	/// </summary>
	public static void SetTurnRPC(Turn _turn)
	{
		if (own != null)
		{
			own.SetTurn((int)_turn);
		}
		
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetTurn", rpcMode, (int)_turn);
		}
	}
	
	/// <summary>
	/// Offline the local player always plays the server side. For example, on a client with turn ==
	/// Client this returns true, and on a server with turn == Client it returns false. Online, if
	/// neither isServer nor isClient is set, it is always false.
	/// </summary>
	public static bool IsOwnTurn()
	{
		if (networkMode == NetworkMode.Offline && turn == Turn.Server)
		{
			return true;
		}
		if (isServer && turn == Turn.Server)
		{
			return true;
		}
		if (isClient && turn == Turn.Client)
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// There is no third case, so every call returns the opposite of IsOwnTurn.
	/// </summary>
	public static bool IsOpponentTurn()
	{
		return !IsOwnTurn();
	}
	
	

	// ターン交代処理
	public static void ChangeTurn()
	{
		// Without this guard a second call while the coroutine waits would swap the turn a second
		// time.
		if (isChangingTurn)
		{
			return;
		}
		isChangingTurn = true;

		// The coroutine runs on the active screen's MonoBehaviour, since these methods are static
		// and have no host of their own.
		BaseScreen.GetActiveScreen().StartCoroutine(ChangeTurnCoroutine());
	}
	
	private static IEnumerator ChangeTurnCoroutine()
	{
		// エンドターン前に墓場が一杯のときは、墓場選択ほげが始まっろのでちょっとまつ
		bool isLoop = true;
		// Polls every 0.1 seconds and has no time limit: the turn does not change while any
		// creature on the opponent's field is marked dead.
		while(isLoop)
		{
			isLoop = false;

			List<Card> fieldCardListOpponent = CardGlobal.playerDataOpponent.field.GetCardList();
			foreach(Card card in fieldCardListOpponent)
			{
				if (card.IsCreature() && card.isDead)
				{
					isLoop = true;
					break;
				}
			}

			if (isLoop)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}

		// エンドターン前にスキルを適用する
		if (IsOwnTurn())
		{
			// Each ContractRenewalFee skill on the turn player's field is paid in field order, so
			// earlier payments reduce the mana left for later ones. For example, with 3 mana and
			// two skills of 2, the first pays, leaving 1, and the second deals 2 damage instead.
			List<Card> fieldCardList = CardGlobal.playerDataOwn.field.GetCardList();
			foreach(Card card in fieldCardList)
			{
				foreach(Card.Skill skill in card.GetSkillAll())
				{
					if (skill.id == Card.SkillID.ContractRenewalFee)
					{
						if (skill.param <= CardGlobal.playerDataOwn.mana)
						{
							CardGlobal.playerDataOwn.mana -= skill.param;

							// The local player's mana is the peer's opponent mana, so the peer is
							// updated through SetOpponentManaRPC.
							SetOpponentManaRPC(CardGlobal.playerDataOwn.mana);
						}
						else
						{
							CardGlobal.playerDataOwn.AddDamage(skill.param);
						}
					}
				}
			}
		}
		// Offline the opponent's fees are handled here with no RPC, because there is no peer.
		if (networkMode == NetworkMode.Offline && IsOpponentTurn())
		{
			List<Card> fieldCardList = CardGlobal.playerDataOpponent.field.GetCardList();
			foreach(Card card in fieldCardList)
			{
				foreach(Card.Skill skill in card.GetSkillAll())
				{
					if (skill.id == Card.SkillID.ContractRenewalFee)
					{
						if (skill.param <= CardGlobal.playerDataOpponent.mana)
						{
							CardGlobal.playerDataOpponent.mana -= skill.param;
						}
						else
						{
							CardGlobal.playerDataOpponent.AddDamage(skill.param);
						}
					}
				}
			}
		}

		// プレイヤーのマナをリセット
		if (IsOwnTurn())
		{
			// Mana resets only after the fees have been paid, so unspent mana can still pay them.
			CardGlobal.playerDataOwn.mana = 0;
			SetOpponentManaRPC(CardGlobal.playerDataOwn.mana);
		}
		if (networkMode == NetworkMode.Offline && IsOpponentTurn())
		{
			CardGlobal.playerDataOpponent.mana = 0;
		}

		// SetTurnRPC runs before SetMode, so anything that reads IsOwnTurn during SetMode already
		// sees the new turn. On the server, and offline, Server is the local player, so a Server
		// turn ending gives EndTurn to the local player and StartTurn to the opponent; a client
		// gets the mirror image.
		if (turn == Turn.Server)
		{
			SetTurnRPC(Turn.Client);

			if (isServer || networkMode == NetworkMode.Offline)
			{
				SetMode(Mode.EndTurn, Mode.StartTurn);
			}
			else
			{
				SetMode(Mode.StartTurn, Mode.EndTurn);
			}
		}
		else
		{
			SetTurnRPC(Turn.Server);

			if (isServer || networkMode == NetworkMode.Offline)
			{
				SetMode(Mode.StartTurn, Mode.EndTurn);
			}
			else
			{
				SetMode(Mode.EndTurn, Mode.StartTurn);
			}
		}

		// Cleared only at the very end, so ChangeTurn stays blocked during the whole wait and fee
		// phase.
		isChangingTurn = false;
	}

	// ウィナー設定 RPC
	[RPC]
	void SetWinner(int _winner)
	{
		// Stores the side that won; IsWinnerOwn and IsWinnerOpponent map it to a player.
		winner = (Winner)_winner;
	}
	
	/// <summary>
	/// Set here first and then sent, so both machines hold the same winner value.
	/// </summary>
	public static void SetWinnerRPC(Winner _winner)
	{
		if (own != null)
		{
			own.SetWinner((int)_winner);
		}
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetWinner", rpcMode, (int)_winner);
		}
	}

	/// <summary>
	/// Same mapping as IsOwnTurn. Offline, a Server win is the local player's win.
	/// </summary>
	public static bool IsWinnerOwn()
	{
		if (networkMode == NetworkMode.Offline && winner == Winner.Server)
		{
			return true;
		}
		if (isServer && winner == Winner.Server)
		{
			return true;
		}
		if (isClient && winner == Winner.Client)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Mirror of IsWinnerOwn. Null and Draw make both functions return false.
	/// </summary>
	public static bool IsWinnerOpponent()
	{
		if (networkMode == NetworkMode.Offline && winner == Winner.Client)
		{
			return true;
		}
		if (isServer && winner == Winner.Client)
		{
			return true;
		}
		if (isClient && winner == Winner.Server)
		{
			return true;
		}

		return false;
	}
	
	
	// アンタップステップをターンに合わせてRPCで送信
	public static void UntapStepRPC()
	{
		
		// Sends nothing itself. It calls Untap on every card on the field of the player whose turn
		// it is, on this machine only.
		if (IsOwnTurn())
		{
			List<Card> cardList = CardGlobal.playerDataOwn.field.GetCardList();
			foreach(Card card in cardList)
			{
				card.Untap();
			}
		}
		else
		{
			List<Card> cardList = CardGlobal.playerDataOpponent.field.GetCardList();
			foreach(Card card in cardList)
			{
				card.Untap();
			}
		}
	}
	
	
	// メンテナンスステップをターンに合わせてRPCで送信
	public static void UpkeepStepRPC()
	{
		// The player's upkeep runs before the upkeep of each of that player's field cards.
		if (IsOwnTurn())
		{
			// プレイヤーのメンテナンスステップ処理
			CardGlobal.playerDataOwn.Upkeep();
			
			// フィールドのメンテナンスステップ処理
			List<Card> cardList = CardGlobal.playerDataOwn.field.GetCardList();
			foreach(Card card in cardList)
			{
				card.Upkeep();
			}
		}
		else
		{
			// プレイヤーのメンテナンスステップ処理
			CardGlobal.playerDataOpponent.Upkeep();

			// フィールドのメンテナンスステップ処理
			List<Card> cardList = CardGlobal.playerDataOpponent.field.GetCardList();
			foreach(Card card in cardList)
			{
				card.Upkeep();
			}
		}
	}
	
	
	// cleanupStep ターンに合わせてのRPC送信はなし
	[RPC]
	void CleanUpStep()
	{
		// すべてのカードのcleanupStepを処理
		List<Card> cardList = CardManager.GetCardList();
		// Covers every card in CardManager, both players' cards included, not only the turn
		// player's.
		foreach(Card card in cardList)
		{
			card.CleanUp();
		}
		// Each machine resets only its own player's supply discount, so running this on both peers
		// resets both players.
		CardGlobal.playerDataOwn.supplyPriceDown = 0;
	}
	/// <summary>
	/// Runs here and on the peer, so each machine cleans up all cards and resets its own discount.
	/// </summary>
	public static void CleanUpStepRPC()
	{
		if (goOwn != null && own != null)
		{
			own.CleanUpStep();
			if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
			{
				goOwn.GetComponent<NetworkView>().RPC("CleanUpStep", rpcMode);
			}
		}
	}



	// 攻撃フェイズ開始（各プレイヤーにRPCで送信）
	[RPC]
	void StartAttackPhase()
	{
		// クライアント側でも初期化しておく
		AttackerManager.RemoveAllCard();
		// Runs on both machines through StartAttackPhaseRPC, so both start the attack phase with
		// empty attacker and blocker lists.
		BlockerManager.RemoveAllCard();
		// スライド表示する
		Rect rect = GUIHelper.GetScreenAreaRect();
		slideTextureManager.AddSlideTexture(SlideTextureManager.TYPE.LEFT_TO_RIGHT, null, CardStrings.GetString(CardStrings.ID.アタック宣言, CardGlobal.langage), 50, rect.center, 0, 0.2f, 1, 0.1f, 0);
		
		// 切り札選択をやめる
		SupplySelector.EndSelector();

		GarbageViewer.GetInstance().Close();
	}
	/// <summary>
	/// Only the calling machine runs the player-level StartAttackPhase for the turn player; the
	/// peer receives just the shared reset and banner below.
	/// </summary>
	public static void StartAttackPhaseRPC()
	{
		if (goOwn != null && own != null)
		{
			if (IsOwnTurn())
			{
				CardGlobal.playerDataOwn.StartAttackPhase();
			}
			else
			{
				CardGlobal.playerDataOpponent.StartAttackPhase();
			}
			own.StartAttackPhase();
			if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
			{
				goOwn.GetComponent<NetworkView>().RPC("StartAttackPhase", rpcMode);
			}
		}
	}
	
	// ターン開始 スライド表示するだけ（他の処理はmainPhaseStep RPCで送信してるのでここでは不要）
	[RPC]
	void StartTurn()
	{
		// 両サイドで同じスライド表示する（どとらも自プレイヤーからみて自分なので）
		// ただし、自分ターンのみ
		if (IsOwnTurn())
		{
			// Shows the banner only to the player whose turn it is.
			Rect rect = GUIHelper.GetScreenAreaRect();
			slideTextureManager.AddSlideTexture(SlideTextureManager.TYPE.LEFT_TO_RIGHT, null, CardStrings.GetString(CardStrings.ID.ターン開始, CardGlobal.langage), 50, rect.center, 0, 0.2f, 1, 0.1f, 0);
		}
	}
	/// <summary>
	/// Runs only on this machine; nothing is sent to the peer.
	/// </summary>
	public static void StartTurnRPC()
	{
		if (goOwn != null && own != null)
		{
			own.StartTurn();
		}
	}
	
	
	// 
	// クライアント側の処理
	// - ブロッカー選択開始表示のスライド
	//
	[RPC]
	void StartSelectBlockerStep()
	{
		// Shows the blocker-selection banner on the machine that receives the call.
		Rect rect = GUIHelper.GetScreenAreaRect();
		slideTextureManager.AddSlideTexture(SlideTextureManager.TYPE.LEFT_TO_RIGHT, null, CardStrings.GetString(CardStrings.ID.ブロッカー選択, CardGlobal.langage), 50, rect.center, 0, 0.2f, 1, 0.1f, 0);
	}
	//
	// サーバ側の処理
	// - 画面にブロッカー選択開始の表示をする
	// - 相手側にも表示させる
	//
	public static void StartSelectBlockerStepRPC()
	{
		// Shows the banner here first, then on the peer.
		if (goOwn != null && own != null)
		{
			own.StartSelectBlockerStep();
			if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
			{
				goOwn.GetComponent<NetworkView>().RPC("StartSelectBlockerStep", rpcMode);
			}
		}
	}
	
	// サーバ前提
	// クライアント側の処理
	// - 画面に戦闘ダメージ順序選択開始の表示をする
	[RPC]
	void StartSelectCombatDamageOrderStep()
	{
		// Shows the damage-order banner on the machine that receives the call.
		Rect rect = GUIHelper.GetScreenAreaRect();
		slideTextureManager.AddSlideTexture(SlideTextureManager.TYPE.LEFT_TO_RIGHT, null, CardStrings.GetString(CardStrings.ID.戦闘ダメージ順序選択, CardGlobal.langage), 50, rect.center, 0, 0.2f, 1, 0.1f, 0);
	}
	//
	// サーバ側の処理
	// - 画面に戦闘ダメージ順序選択開始の表示をする
	//
	public static void StartSelectCombatDamageOrderStepRPC()
	{
		// Shows the banner here first, then on the peer.
		if (goOwn != null && own != null)
		{
			own.StartSelectCombatDamageOrderStep();
			if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
			{
				goOwn.GetComponent<NetworkView>().RPC("StartSelectCombatDamageOrderStep", rpcMode);
			}
		}
	}

	// 攻撃フェイズ終了（各プレイヤーにRPCで送信）
	[RPC]
	void FinishAttackPhase()
	{
		// カードのisSelectorを初期化
		List<Card> cardList = CardManager.GetCardList();
		// Clears the selection flag on every card in CardManager, whichever player owns it.
		foreach(Card card in cardList)
		{
			card.isSelector = false; 
		}
		// 選択中の攻撃者の管理情報を削除する
		AttackerManager.RemoveAllCard();
		// 選択中のプレイヤー防御者の管理情報を削除する
		BlockerManager.RemoveAllCard();
		// 選択中の防御クリーチャーのダメージを受ける順序情報を削除する
		CombatDamageOrderManager.RemoveAllCard();
	}
	/// <summary>
	/// Runs here and on the peer, so both machines end the attack phase with empty managers and no
	/// selected cards.
	/// </summary>
	public static void FinishAttackPhaseRPC()
	{
		if (goOwn != null && own != null)
		{
			own.FinishAttackPhase();
			if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
			{
				goOwn.GetComponent<NetworkView>().RPC("FinishAttackPhase", rpcMode);
			}
		}
	}
	
	// カードスライド RPC
	[RPC]
	void SlideCard(int id, int type)
	{
		// Uses the middle-size image of the given card id and plays the deal sound each time it
		// runs.
		Rect rect = GUIHelper.GetScreenAreaRect();
		
		Texture2D t = CardImageManager.GetCardImageMiddle((Card.ID)id);
		
		slideTextureManager.AddSlideTexture((SlideTextureManager.TYPE)type, t, null, 0, rect.center, new Vector2(CardImageManager.VIEWING_SIZE_WIDTH, CardImageManager.VIEWING_SIZE_HEIGHT), 0, 0.2f, 1.5f, 0.1f, 0);

		SE.Play(SE.ID.Deal);
	}
	
	/// <summary>
	/// Any type other than the four listed leaves the default BOTTOM_TO_TOP. The local display uses
	/// the flipped direction and the peer gets the type as passed. For example, LEFT_TO_RIGHT
	/// slides RIGHT_TO_LEFT here and LEFT_TO_RIGHT on the peer.
	/// </summary>
	public static void SlideCardRPC(Card.ID id, SlideTextureManager.TYPE type, bool withOwn)
	{
		// 対戦相手に対しては表示する位置を逆にする
		SlideTextureManager.TYPE typeOpponent = SlideTextureManager.TYPE.BOTTOM_TO_TOP;
		if (type == SlideTextureManager.TYPE.BOTTOM_TO_TOP)
		{
			typeOpponent = SlideTextureManager.TYPE.TOP_TO_BOTTOM;
		}
		if (type == SlideTextureManager.TYPE.TOP_TO_BOTTOM)
		{
			typeOpponent = SlideTextureManager.TYPE.BOTTOM_TO_TOP;
		}
		if (type == SlideTextureManager.TYPE.RIGHT_TO_LEFT)
		{
			typeOpponent = SlideTextureManager.TYPE.LEFT_TO_RIGHT;
		}
		if (type == SlideTextureManager.TYPE.LEFT_TO_RIGHT)
		{
			typeOpponent = SlideTextureManager.TYPE.RIGHT_TO_LEFT;
		}
		
		// Offline the slide always shows locally, whatever withOwn says.
		if (networkMode == NetworkMode.Offline)
		{
			own.SlideCard((int)id, (int)typeOpponent);
		}
		else
		{
			// 自分が引いたときもスライド表示
			if (withOwn)
			{
				own.SlideCard((int)id, (int)typeOpponent);
			}
			
			// 相手も引いた時だけスライド表示
			if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
			{
				goOwn.GetComponent<NetworkView>().RPC("SlideCard", rpcMode, (int)id, (int)type);
			}
		}
	}
	

	
	
	// DiscardSelectorを起動するrpc
	[RPC]
	void StartDiscardSelector(int discardNum, bool isTimeLimit)
	{
		// Opens the discard selector on the machine that receives the call.
		DiscardSelector.StartSelector(discardNum, isTimeLimit);
	}
	
	/// <summary>
	/// Offline, the local player discards when it is the opponent's turn and the CPU discards
	/// otherwise. Online, only the peer opens a selector and nothing runs here.
	/// </summary>
	public static void StartDiscardSelectorRPC(int discardNum, bool isTimeLimit)
	{
		if (networkMode == NetworkMode.Offline)
		{
			if (IsOpponentTurn())
			{
				own.StartDiscardSelector(discardNum, isTimeLimit);
			}
			else
			{
				CardCPU.StartDiscardSelector(discardNum);
			}
			return;
		}
		
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("StartDiscardSelector", rpcMode, discardNum, isTimeLimit);
		}
	}
	
	
	
	
	// 投了したときのRPCレシーブ
	[RPC]
	void GiveupReceived()
	{
		// Runs on the player who gave up, once the peer has received the give-up.
		isGiveupOwn = true;
	}
	
	[RPC]
	void Giveup()
	{
		// Offline there is no peer, so only isGiveupOwn is set and isGiveupOpponent stays false.
		if (networkMode == NetworkMode.Offline)
		{
			own.GiveupReceived();
			return;
		}

		// Runs on the peer: it marks the opponent as given up and sends GiveupReceived back so the
		// giving-up side sets its own flag.
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			isGiveupOpponent = true;
			goOwn.GetComponent<NetworkView>().RPC("GiveupReceived", rpcMode);
		}
	}
	
	/// <summary>
	/// Starts the give-up round trip. Online, the local flag is set only after the peer answers.
	/// </summary>
	public static void GiveupRPC()
	{
		if (networkMode == NetworkMode.Offline)
		{
			own.Giveup();
			return;
		}

		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("Giveup", rpcMode);
		}
	}
	
	
	
	// サプライに置く切り札を決めるrpc
	[RPC]
	void SetSupplyCardListText(string cardListText)
	{
		// Also loads the middle-size images ahead of time for the sorted card ids of the new list.
		SupplySelector.SetCardListText(cardListText);

		// ついでに画像を先読みする
		CardImageManager.InitMiddleImage(SupplySelector.GetCardIdListSorted());
	}
	
	public static void SetSupplyCardListTextRPC(string cardListText)
	{
		if (networkMode == NetworkMode.Offline)
		{
			own.SetSupplyCardListText(cardListText);
			return;
		}
		
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			// Sent with RPCMode.All, so the sender runs it through the network as well and both
			// machines build the same supply list.
			goOwn.GetComponent<NetworkView>().RPC("SetSupplyCardListText", RPCMode.All, cardListText);
		}
	}
	
	// サプライに切り札を追加するrpc
	[RPC]
	void AddSupplyCard(int id, int num)
	{
		// Adds the given count to the supply entry of that card id.
		SupplySelector.AddCardNum((Card.ID)id, num);
	}
	
	public static void AddSupplyCardRPC(Card.ID id, int num)
	{
		if (networkMode == NetworkMode.Offline)
		{
			own.AddSupplyCard((int)id, num);
			return;
		}
	
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			// Sent with RPCMode.All like the list text, so the sender is updated through the
			// network too.
			goOwn.GetComponent<NetworkView>().RPC("AddSupplyCard", RPCMode.All, (int)id, num);
		}
	}
	
	// 炎を撃ち出すrpc
	[RPC]
	void AddFireEffect(bool isOwn, int selected, string selectedCardGuid, int damage)
	{
		// One fire effect is started per point of damage, each delayed 0.1 seconds more than the
		// last. For example, 3 damage starts fires at 0, 0.1 and 0.2 seconds; 0 damage starts
		// none.
		TargetSelector.Selected selectedId = (TargetSelector.Selected)selected;
		float waitAdd = 0.1f;
		
		if (selectedId == TargetSelector.Selected.PlayerOwn)
		{
			for(int i = 0;i < damage;i++)
			{
				FireEffectManager.AddFirePlayerByTarget(isOwn, CardGlobal.playerDataOwn.pos.x + 110, CardGlobal.playerDataOwn.pos.y + 57, i * waitAdd);
			}
		}
		else if (selectedId == TargetSelector.Selected.PlayerOpponent)
		{
			for(int i = 0;i < damage;i++)
			{
				FireEffectManager.AddFirePlayerByTarget(isOwn, CardGlobal.playerDataOpponent.pos.x + 110, CardGlobal.playerDataOpponent.pos.y + 57, i * waitAdd);
			}
		}
		else if (selectedId == TargetSelector.Selected.Card)
		{
			Card selectedCard = CardManager.GetCard(selectedCardGuid);
			for(int i = 0;i < damage;i++)
			{
				FireEffectManager.AddFirePlayerByTarget(isOwn, selectedCard.pos.x + 64, selectedCard.pos.y + 90, i * waitAdd);
			}
		}
	}
	
	// プレイヤーから攻撃グラフィック付きでダメージを与えるrpc
	public static void AddFireEffectRPC(bool isOwn, TargetSelector.Selected selected, Card selectedCard, int damage)
	{
		// An empty guid stands for "no card" when the target is a player.
		string selectedCardGuid = string.Empty;
		if (selectedCard != null)
		{
			selectedCardGuid = selectedCard.guid;
		}
		
		
		if (networkMode == NetworkMode.Offline)
		{
			own.AddFireEffect(isOwn, (int)selected, selectedCardGuid, damage);
		}
		else if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			// Plays the effect here, then sends it with isOwn inverted and the two player targets
			// swapped, because the receiver sees the players the other way round. Card targets
			// keep their guid, since guids are the same on both machines.
			own.AddFireEffect(isOwn, (int)selected, selectedCardGuid, damage);
			
			int selectedId = (int)selected;
			if (selected == TargetSelector.Selected.PlayerOwn)
			{
				selectedId = (int)TargetSelector.Selected.PlayerOpponent;
			}
			else if (selected == TargetSelector.Selected.PlayerOpponent)
			{
				selectedId = (int)TargetSelector.Selected.PlayerOwn;
			}
			goOwn.GetComponent<NetworkView>().RPC("AddFireEffect", rpcMode, !isOwn, selectedId, selectedCardGuid, damage);
		}
	}
	
	// 攻撃グラフィック付き（カードから攻撃する場合）rpc
	[RPC]
	void AddFireEffectCardByCard(string sourceCardGuid, int selected, string selectedCardGuid, int damage)
	{
		// Nothing is shown when the source card is not known on this machine.
		Card sourceCard = CardManager.GetCard(sourceCardGuid);
		if (sourceCard == null)
		{
			return;
		}
		
		TargetSelector.Selected selectedId = (TargetSelector.Selected)selected;
		float waitAdd = 0.1f;
		
		// For player targets the fire starts at the source card's raw position; for a card target
		// both ends get the same card offset.
		if (selectedId == TargetSelector.Selected.PlayerOwn)
		{
			for(int i = 0;i < damage;i++)
			{
				FireEffectManager.AddFireTargetByTarget(sourceCard.pos.x, sourceCard.pos.y, CardGlobal.playerDataOwn.pos.x + 110, CardGlobal.playerDataOwn.pos.y + 57, i * waitAdd);
			}
		}
		else if (selectedId == TargetSelector.Selected.PlayerOpponent)
		{
			for(int i = 0;i < damage;i++)
			{
				FireEffectManager.AddFireTargetByTarget(sourceCard.pos.x, sourceCard.pos.y, CardGlobal.playerDataOpponent.pos.x + 110, CardGlobal.playerDataOpponent.pos.y + 57, i * waitAdd);
			}
		}
		else if (selectedId == TargetSelector.Selected.Card)
		{
			Card selectedCard = CardManager.GetCard(selectedCardGuid);
			for(int i = 0;i < damage;i++)
			{
				FireEffectManager.AddFireTargetByTarget(sourceCard.pos.x + 64, sourceCard.pos.y + 90, selectedCard.pos.x + 64, selectedCard.pos.y + 90, i * waitAdd);
			}
		}
	}
	
	// 攻撃グラフィック付きで相手にダメージを与えるrpc
	public static void AddFireEffectCardByCardRPC(Card sourceCard, TargetSelector.Selected selected, Card selectedCard, int damage)
	{
		// As in AddFireEffectRPC, missing cards are sent as empty guids.
		string sourceCardGuid = string.Empty;
		if (sourceCard != null)
		{
			sourceCardGuid = sourceCard.guid;
		}

		string selectedCardGuid = string.Empty;
		if (selectedCard != null)
		{
			selectedCardGuid = selectedCard.guid;
		}

		if (networkMode == NetworkMode.Offline)
		{
			own.AddFireEffectCardByCard(sourceCardGuid, (int)selected, selectedCardGuid, damage);
		}
		else if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			own.AddFireEffectCardByCard(sourceCardGuid, (int)selected, selectedCardGuid, damage);
			
			// Only the player targets are swapped for the peer; the source and card guids are sent
			// unchanged.
			int selectedId = (int)selected;
			if (selected == TargetSelector.Selected.PlayerOwn)
			{
				selectedId = (int)TargetSelector.Selected.PlayerOpponent;
			}
			else if (selected == TargetSelector.Selected.PlayerOpponent)
			{
				selectedId = (int)TargetSelector.Selected.PlayerOwn;
			}
			goOwn.GetComponent<NetworkView>().RPC("AddFireEffectCardByCard", rpcMode, sourceCardGuid, selectedId, selectedCardGuid, damage);
		}
	}
	
	// 相手に感情を送る rpc
	[RPC]
	void AddEmotion(bool isOwn, int index)
	{
		// Forwards the emotion to EmotionManager on the machine that receives it.
		EmotionManager.AddEmotion(isOwn, index);
	}
	/// <summary>
	/// Shown here first, then sent with isOwn inverted so the peer shows it on the same player from
	/// its side. It uses own without a null check.
	/// </summary>
	public static void AddEmotionRPC(bool isOwn, int index)
	{
		own.AddEmotion(isOwn, index);

		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("AddEmotion", rpcMode, !isOwn, index);
		}
	}
	
	// isTimeLimitを設定するrpc
	[RPC]
	void SetIsTimeLimit(bool flag)
	{
		// Overwrites the shared time-limit flag.
		isTimeLimit = flag;
	}
	/// <summary>
	/// Set here first, then sent, so both machines hold the same flag. It uses own without a null
	/// check.
	/// </summary>
	public static void SetIsTimeLimitRPC(bool flag)
	{
		own.SetIsTimeLimit(flag);

		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("SetIsTimeLimit", rpcMode, flag);
		}
	}
	
	// SEを流すrpc
	[RPC]
	void PlaySE(int seId)
	{
		// Plays the sound id on the machine that receives the call.
		SE.Play((SE.ID)seId);
	}
	/// <summary>
	/// Only the peer plays the sound; the caller plays its own separately if it wants one.
	/// </summary>
	public static void PlaySERPC(SE.ID seId)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("PlaySE", rpcMode, (int)seId);
		}
	}
	
	// マッチング待機状態不成立
	[RPC]
	void RevertMatchingDisconnect()
	{
		// Hands the matching revert to whichever screen is active on the receiver.
		BaseScreen.GetActiveScreen().RevertMatchingDisconnect();
	}
	public static void RevertMatchingDisconnectRPC()
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("RevertMatchingDisconnect", rpcMode);
		}
	}

	// カードのコピー演出を開始する rpc
	[RPC]
	void StartCopyCard(string guidBaseCard, string guidSelectedCard)
	{
		// Both cards must exist on this machine, or no copy effect starts.
		Card baseCard = CardManager.GetCard(guidBaseCard);
		Card selectedCard = CardManager.GetCard(guidSelectedCard);
		if (baseCard != null && selectedCard != null)
		{
			CardCopyEffect.StartCopyCard(baseCard, selectedCard);
		}
	}
	/// <summary>
	/// When connected, RPCMode.All makes the sender run it through the network too. Otherwise it
	/// runs directly here, whatever networkMode says.
	/// </summary>
	public static void StartCopyCardRPC(string guidBaseCard, string guidSelectedCard)
	{
		if (goOwn != null && goOwn.GetComponent<NetworkView>() != null && Network.peerType != NetworkPeerType.Disconnected)
		{
			goOwn.GetComponent<NetworkView>().RPC("StartCopyCard", RPCMode.All, guidBaseCard, guidSelectedCard);
		}
		else if (own != null)
		{
			own.StartCopyCard(guidBaseCard, guidSelectedCard);
		}
	}
}
