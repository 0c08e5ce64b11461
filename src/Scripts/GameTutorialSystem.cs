/*
 * Shows the tutorial character's advice at fixed points of a tutorial match. Game code calls the
 * StartTutorial methods at events such as a turn start or a purchase. Each method speaks only when
 * its conditions hold and IsStart confirms the step has not been used yet in this game. Talk
 * queues the phrases, locks hand and field control when the first phrase starts, and on the last
 * phrase either restores control or, after a win, leaves for the title scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チュートリアル中のユニティちゃんのアドバイス
/// </summary>
public class GameTutorialSystem
{
	// アドバイスの種類（1ゲームに1回ずつ）
	private enum Step
	{
		StartTurn,
		Refresh,
		ManaExtraction,
		Summon,
		StartSelector,
		GetCard,
		EndTurn,
		CombatDamage,
		StartAttack,
		DecideAttacker,
		Win,
	}

	/// <summary>
	/// Steps already spoken in the game tracked by playerData.
	/// </summary>
	private static List<Step> finishStepList = new List<Step>();
	private static NetworkPlayerData playerData = null;	// アドバイス済みのゲーム

	/// <summary>
	/// チュートリアル中か
	/// </summary>
	public static bool isTutorialNow
	{
		get
		{
			// Tutorial mode is read from the global game mode on every access.
			return (CardGlobal.gameMode == CardGlobal.GameMode.チュートリアル);
		}
	}

	// ターン開始
	public static void StartTutorial_StartTurn()
	{
		if (IsStart(Step.StartTurn))
		{
			Talk(FaceID.Normal, false,
				CardStrings.ID.このモードではこのゲームでの戦い方をあなたへお伝えするよ,
				CardStrings.ID.あなたにはこれからCPUと対戦してもらってそこに私が横からちょこちょことアドバイスしていきます,
				CardStrings.ID.それではしばしお付き合い下さいませ,
				CardStrings.ID.基本的には先攻になるか後攻になるかはランダムだけど説明のためにこのモードでは常にあなたが先攻スタートだよ,
				CardStrings.ID.勝利条件は対戦相手のライフを0にすることただひとつ,
				CardStrings.ID.まずは手札から魔力の種を選んで魔力抽出してみましょう);
		}
		else if (CardGlobal.playerDataOwn.CanAttackOwn() && IsStart(Step.Refresh))
		{
			Talk(FaceID.Normal, false,
				CardStrings.ID.自分のターンになるとリフレッシュとして自分がコントロールしている全ての使い魔がアンタップするよ,
				CardStrings.ID.アンタップっていうのは使い魔が元気でアタックにもブロックにも参加できる状態でカードが縦向きになっていることだよ,
				CardStrings.ID.逆にカードが横向きの状態をタップっていってこのときはアタックにもブロックにも参加できないの,
				CardStrings.ID.アタックに参加可能な使い魔がいるねじゃあアタック開始してみましょう);
		}
	}

	// 魔力抽出
	public static void StartTutorial_ManaExtraction()
	{
		// Runs only during the player's own turn.
		if (GlobalRPC.IsOwnTurn() && IsStart(Step.ManaExtraction))
		{
			Talk(FaceID.Egao, false,
				CardStrings.ID.魔力抽出に成功,
				CardStrings.ID.魔力抽出すると魔力を得ることが出来るよカードの下部の中央寄りに描かれている青い丸の中の数値と同じ量の魔力が得られます,
				CardStrings.ID.魔力抽出したカードは手札から無くなっちゃうけど捨て山へ移動するよこれを後で再利用するってことだけ覚えておいてね,
				CardStrings.ID.魔力があるから手札から黒猫を選んで召喚してみましょう);
		}
	}

	// 使い魔の召喚
	public static void StartTutorial_Summon()
	{
		if (IsStart(Step.Summon))
		{
			Talk(FaceID.Egao, false,
				CardStrings.ID.使い魔の召喚に成功,
				CardStrings.ID.使い魔はあなたの呼び声に応え寄り添う存在,
				CardStrings.ID.あなたを守る盾であると同時に敵を滅する剣でもあるのです,
				CardStrings.ID.なんてね,
				CardStrings.ID.ちなみに魔力抽出は手札を下にフリックカード使用は手札を上にフリックでも出来るよ,
				CardStrings.ID.次は全部の魔力の種から魔力抽出して新しいカードをマーケットから購入してみましょう);
		}
	}

	// マーケットを開いた
	public static void StartTutorial_StartSelector()
	{
		// This advice appears only for the normal market type on the player's own turn.
		if ((SupplySelector.type == SupplySelector.Type.Normal) && GlobalRPC.IsOwnTurn() && IsStart(Step.StartSelector))
		{
			Talk(FaceID.Normal, false,
				CardStrings.ID.ここがマーケットだよ,
				CardStrings.ID.カードの外枠に重なるように赤い枠が点滅しているカードが見えると思うけどそれが現在持っている魔力で購入可能なカードだよ,
				CardStrings.ID.カードの中央の数字は残り枚数を表しているよ枚のカードは買えないからね,
				CardStrings.ID.気になるカードがあったら選んでみて);
		}
	}

	// カードの購入
	public static void StartTutorial_GetCard()
	{
		if (IsStart(Step.GetCard))
		{
			Talk(FaceID.Egao, false,
				CardStrings.ID.カードの購入に成功,
				CardStrings.ID.カードを購入すると持っている魔力からカードの購入コスト分だけ引かれるよ購入コストはカードの左上の黒い丸の中の数値です,
				CardStrings.ID.購入したカードは一旦捨て山に移動するよこれは後で山札になってその後手札として配られるよ,
				CardStrings.ID.気の長い話みたいだけどより強いカードを山札に入れるために必要な手順だから覚えておいてね,
				CardStrings.ID.カードの購入はターンに枚まで,
				CardStrings.ID.だから良く考えて購入するカードを選んでね,
				CardStrings.ID.ターン終了を選ぶと自分のターンをおえ相手のターンになりますこのとき自分がもっている魔力はにリセットされるよ);
		}
	}

	// ターン終了
	public static void StartTutorial_EndTurn()
	{
		if (IsStart(Step.EndTurn))
		{
			Talk(FaceID.Normal, false,
				CardStrings.ID.もともと持っていた手札は全部捨て山へ捨てられて次に新しい手札として山札の上から枚のカードが配られるよ,
				CardStrings.ID.相手のターンでは基本的にこちらからアクションを仕掛けることは出来ないけど相手のアタックがあるから油断できないよ);
		}
		else if ((CardGlobal.playerDataOpponent.life < 25) && IsStart(Step.CombatDamage))
		{
			Talk(FaceID.Egao, false,
				CardStrings.ID.相手ウィッチに戦闘ダメージを与えることに成功したよ,
				CardStrings.ID.こうやってダメージをどんどん与えて相手のライフをにすればあなたの勝ち,
				CardStrings.ID.もし何もすることが無くなったなと思ったらターン終了してね);
		}
	}

	// アタック開始
	public static void StartTutorial_StartAttack()
	{
		if (IsStart(Step.StartAttack))
		{
			Talk(FaceID.Egao, false,
				CardStrings.ID.アタック開始に成功,
				CardStrings.ID.アタックはターンに回だけ出来るよ,
				CardStrings.ID.次はアタックに参加させる使い魔を選んでOKを押してみましょう);
		}
	}

	// アタックする使い魔の決定
	public static void StartTutorial_DecideAttacker()
	{
		// Requires at least one chosen attacker, so confirming with none leaves the step for
		// later.
		if ((AttackerManager.GetCardNum() > 0) && IsStart(Step.DecideAttacker))
		{
			Talk(FaceID.Egao, false,
				CardStrings.ID.使い魔のアタック参加に成功,
				CardStrings.ID.アタックに参加した使い魔は相手側に向かって攻撃を仕掛けるよ,
				CardStrings.ID.相手の使い魔がブロックしてきた場合は使い魔同士の戦闘になるよ,
				CardStrings.ID.使い魔同士の戦闘では基本的にお互い同時にダメージを与えあいその量はパワーの値と同じになります,
				CardStrings.ID.ダメージはそのターン内だけで蓄積して各ターンの終了時にリセットされるので注意,
				CardStrings.ID.そしてダメージがタフネスの値以上になった場合その使い魔は死亡し捨て山へ送られますタフネス自体が0以下になっても同様だね,
				CardStrings.ID.捨て山へ送られた使い魔も他のカードと同様に山札がリフレッシュしたときに山札の中へ戻ることになるのでどんどん戦闘へ参加させましょう,
				CardStrings.ID.アタックに参加してブロックされなかった使い魔は相手ウィッチプレイヤーに直接ダメージを与えるよ,
				CardStrings.ID.このダメージ量も同様に使い魔のパワーの値と同じだね,
				CardStrings.ID.じゃあ色々試してみて相手ウィッチに戦闘ダメージを与えてみてね);
		}
	}

	// 勝利（通常の勝利メッセージの代わりに締めのメッセージ）
	public static void StartTutorial_Win()
	{
		if (IsStart(Step.Win))
		{
			// Pending phrases are dropped without their callbacks, so the closing talk replaces
			// whatever remained.
			TalkSystem.ClearPhrase();
			Talk(FaceID.Egao, true,
				CardStrings.ID.やった勝ったよおめでとう,
				CardStrings.ID.次は対人戦のマッチング対戦やルーム対戦に挑戦してみてね,
				CardStrings.ID.マッチング対戦は不特定のマッチングした相手と対戦するモードだよ,
				CardStrings.ID.ルーム対戦は部屋を作ってそこで対戦できるからぜひ友達と一緒に対戦してみてね,
				CardStrings.ID.それじゃあまたね);
		}
	}

	// チュートリアル中で、このゲームでまだ出していないアドバイスか
	private static bool IsStart(Step step)
	{
		// Calling this also records the step as done. Callers therefore test their other
		// conditions first with &&, so the step is used only when the talk really starts. Returns
		// false outside tutorial mode.
		if (!isTutorialNow)
		{
			return false;
		}

		// 新しいゲームになったら最初から
		if (playerData != CardGlobal.playerDataOwn)
		{
			playerData = CardGlobal.playerDataOwn;
			finishStepList.Clear();
		}

		if (finishStepList.Contains(step))
		{
			return false;
		}
		finishStepList.Add(step);
		return true;
	}

	// 話している間は手札と場を操作できなくする（最後はゲーム終了かまた操作可能に）
	private static void Talk(FaceID faceId, bool isEndGame, params CardStrings.ID[] ids)
	{
		// The first phrase's start locks control, and the last phrase's end unlocks it or ends the
		// game. Middle phrases have no callbacks.
		for (int i = 0; i < ids.Length; i++)
		{
			string text = CardStrings.GetString(ids[i], CardGlobal.langage);
			if (i == 0)
			{
				TalkSystem.AddPhrase(CharaID.UnityChan, faceId, TalkSystem.FacePlace.OverCenter, text, delegate {
					// Control is locked when the first phrase starts to show, not when it is
					// queued.
					SetControl(false);
				}, null);
			}
			else if (i == ids.Length - 1)
			{
				TalkSystem.AddPhrase(CharaID.UnityChan, faceId, TalkSystem.FacePlace.OverCenter, text, null, delegate {
					if (isEndGame)
					{
						EndGame();
					}
					else
					{
						SetControl(true);
					}
				});
			}
			else
			{
				TalkSystem.AddPhrase(CharaID.UnityChan, faceId, TalkSystem.FacePlace.OverCenter, text);
			}
		}
	}

	private static void SetControl(bool isControl)
	{
		// Skipped when there is no own player data.
		if (CardGlobal.playerDataOwn != null)
		{
			CardGlobal.playerDataOwn.hand.isControl = isControl;
			CardGlobal.playerDataOwn.field.isControl = isControl;
		}
	}

	// GameScreenのゲーム終了と同じ
	private static void EndGame()
	{
		// Disconnects only while connected, then loads the title scene.
		if (Network.peerType != NetworkPeerType.Disconnected)
		{
			Network.Disconnect();
		}

		ApplicationHelper.LoadLevelWithEffect("Title");
	}
}
