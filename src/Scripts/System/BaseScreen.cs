/*
 * Common MonoBehaviour base for the screens. Unity's Start, Update, FixedUpdate, LateUpdate, OnGUI
 * and OnDestroy are handled here and forwarded to virtual hooks. Start initialises shared helpers
 * and runs a coroutine that calls InitScreen; until it finishes, the static isLoading flag limits
 * Update and OnGUI to input, requests and screen effects. After that, each frame runs the screen's
 * update, windows, button effects and screen effects, and draws everything in a fixed layer order.
 * The class also holds the matching-disconnect penalty bookkeeping, ad banner wrappers and the
 * local notification scheduled on pause or exit.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 各シーンのInitAsyncのベースのクラス
/// </summary>
public class BaseScreen : MonoBehaviour
{
	public delegate void OnScreenEffectFinishHandler();
	public OnScreenEffectFinishHandler onScreenEffectFinish;
	public static readonly Color DarkScreenColor = Consts.CommonDarkScreenColor;
	bool isDarkScreen = false;
	Texture2D texDarkScreen = null;

	/// <summary>
	/// Static, so the screen that starts most recently replaces it; GetActiveScreen returns it.
	/// </summary>
	static BaseScreen activeScreen = null;
	static bool isLoading = false;

	private void Start()
	{
		FPS.Init();

		activeScreen = this;

		isLoading = true;

		TextureHelper.Init();
		GUIHelper.InitScreen();

		BGM.Init();
		SE.Init();

		// Texture for the dark overlay drawn over the windows while isDarkScreen is set.
		texDarkScreen = TextureHelper.CreateColorTexture(DarkScreenColor);
		ScreenEffectManager.Init();

		StartCoroutine(BaseLoadResources());
	}

	IEnumerator BaseLoadResources()
	{
		// Managers are reset before InitScreen, so the screen's own init can already add windows.
		WindowManager.Init();
		BtnEffectManager.Init();
		PullDownListManager.Init();

		//個別のInitを呼ぶ
		InitScreen();

		// Resumes on a later frame, so the screen counts as loaded no earlier than the frame after
		// InitScreen.
		yield return new WaitForSeconds(0);

		// Hooked only after InitScreen, so effect-finish callbacks reach this screen from here on.
		ScreenEffectManager.OnPostEffectFinish = _OnScreenEffectFinish;

		ScreenEffectManager.SetIsEffectPause(false);
		isLoading = false;
	}

	private void OnDestroy()
	{
		//終了
		PullDownListManager.Release();

		ReleaseScreen();
	}

	//システムで用意されているUpdateから呼ばれる継承先で呼ばれる関数
	virtual protected void InitScreen() { }
	virtual protected void ReleaseScreen() { }
	virtual protected void UpdateScreen() { }
	virtual protected void FixedUpdateScreen() { }
	virtual protected void LateUpdateScreen() { }
	virtual protected void DrawScreen() { }
	virtual protected void PreWindowDraw() { }
	virtual protected void ForegroundScreenDraw() { }
	virtual protected void OnScreenEffectFinish() { }

	/// <summary>
	/// エフェクト終了時に呼ばれる関数
	/// フレームに一回しか呼ばれない
	/// DelegateはScreenEffect呼び出し毎にリセットされる
	/// </summary>
	private void _OnScreenEffectFinish()
	{
		OnScreenEffectFinish();
		if (onScreenEffectFinish != null) {
			onScreenEffectFinish();
			// Cleared after the call, so a delegate that a screen sets fires once.
			onScreenEffectFinish = null;
		}
	}

	//システムで用意されているUpdateから呼ばれる継承先関数おわり--------------------------

	void Update()
	{
		FPS.Update();

		//各フレーム始めの処理をやる
		GUIHelper.InitScreen();
		//入力管理のアップデートを行う
		InputWrapper.Update();
		//通信
		WWWRequest.Update();

		//個別の初期化処理が終わる前にUpdateが呼ばれないようにする
		if (isLoading) {

			// While loading, only screen effects advance here; UpdateScreen and windows wait. The
			// request helper above still runs, so requests made in InitScreen make progress.
			ScreenEffectManager.Update();

			return;
		}

		//各シーンはこのメソッドをオーバーライドして更新する
		UpdateScreen();

		//ウィンドウマネージャアップデート
		WindowManager.Update();

		BtnEffectManager.Update();
		//画面効果
		ScreenEffectManager.Update();

		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			// The quit prompt opens only when no window is shown, so the key does nothing while a
			// dialog is up.
			if (WindowManager.GetWindowNum() == 0) {
				//終了確認
				GUIHelper.isControl = true;
				WindowManager.AddWindow(YesNoWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.ゲームを終了しますか, CardGlobal.langage), 40, CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage), CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage),
					(YesNoWindow.Result result) => {
						if (result == YesNoWindow.Result.Yes) {
							// During a network session, a Yes first calls the matching revert RPC
							// and then disconnects.
							if (Network.peerType != NetworkPeerType.Disconnected) {
								GlobalRPC.RevertMatchingDisconnectRPC();
								Network.Disconnect();
							}
							GUIHelper.isControl = false;

							StartLocalNotification();

							ApplicationHelper.ExitApplication();
						}
					}), true, Consts.CommonWindowOpenCloseTime);
				return;
			}
		}
	}

	private void FixedUpdate()
	{
		FixedUpdateScreen();
	}

	private void LateUpdate()
	{
		LateUpdateScreen();
	}

	/// <summary>
	/// 継承側では使わなです
	/// </summary>
	void OnGUI()
	{
		if (isLoading) {
			//画像ロード
			ScreenEffectManager.Draw();
			return;
		}

		GUIHelper.BeginButton();

		DrawScreen();

		PreWindowDraw();

		//ウィンドウマネージャ描画処理
		WindowManager.Draw();

		//ボタンエフェクトは絶対上
		BtnEffectManager.Draw();

		if (isDarkScreen) {
			// Drawn after the windows and before EndButton, so the overlay sits above the windows
			// but below the screen effects.
			GUIHelper.Button(GUIHelper.GetScreenAreaRect(), texDarkScreen, null, null, false, true);
		}

		// もしボタンのRect外にdraw系の命令で描画した場合実はボタンがおかしく成るのでForeground描画が終わったら領域外描画を行う
		GUIHelper.EndButton();

		//画面効果はウィンドウから見て一番上に表示したいので最後に書く
		ScreenEffectManager.Draw();

		// Foreground drawing comes after screen effects. After that, the area outside the screen
		// rectangle is filled with black.
		ForegroundScreenDraw();

		//スクリーンサイズ外の余り領域を黒で埋める
		GUIHelper.DrawOutOfScreen(Color.black);
	}

	/// <summary>
	/// 現在シーンを取得する
	/// </summary>
	/// <returns>現在シーンのBaseSceneAsyncを返す</returns>
	public static BaseScreen GetActiveScreen()
	{
		return BaseScreen.activeScreen;
	}

	/// <summary>
	/// つぶやく
	/// </summary>
	/// <param name="text">ツイートするテキスト</param>
	public void Tweet(string text)
	{
		if (Env.GetEnvKind() == Env.Kind.Retail) {
			Singleton<SysTwitter>.I.PostTweet(text);
		}
	}

	/// <summary>
	/// マッチングの際に回線切断のフラグを立てる
	/// </summary>
	public void ReserveMatchingDisconnect()
	{
		// Saved at once, so the reservation is still set on the next launch if the app ends
		// without RevertMatchingDisconnect.
		CardGlobal.matchingDisconnectReserved = true;
		CardGlobal.Save();
	}

	/// <summary>
	/// ゲーム終了処理の際に、回線切断のフラグが立っていたらペナルティを与える
	/// </summary>
	public void CommitMatchingDisconnect()
	{
		if (CardGlobal.matchingDisconnectReserved) {
			CardGlobal.matchingDisconnectReserved = false;
			CardGlobal.matchingDisconnect += 1;
			// For example, a rate of 5 becomes -5 and is then raised to the floor of 1.
			CardGlobal.matchingRate -= 10;
			if (CardGlobal.matchingRate < 1)
				CardGlobal.matchingRate = 1;

			CardGlobal.matchingRatePenaltyFlag = true;

			CardGlobal.Save();
		}
	}

	/// <summary>
	/// 対戦レートペナルティ演出を行う
	/// </summary>
	public void ExecMatchingRatePenaltyEffect()
	{
		// Shown once: the flag is cleared and saved before the talk and rate effect start.
		if (CardGlobal.matchingRatePenaltyFlag == true) {
			CardGlobal.matchingRatePenaltyFlag = false;
			CardGlobal.Save();

			TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Egao, TalkSystem.FacePlace.OverCenter, CardStrings.GetString(CardStrings.ID.前回の対戦が切断になってしまったペナルティね仕方ないからなるべく通信環境の良い所でプレイしてね, CardGlobal.langage), null, () => {
				MatchingRateEffector.GetInstance().EndEffect();
			});

			MatchingRateEffector.GetInstance().StartEffect(CardGlobal.matchingRate+10, -10);
		}
	}

	/// <summary>
	/// マッチングの際に立てた回線切断のフラグをもとに戻す
	/// </summary>
	public void RevertMatchingDisconnect()
	{
		if (CardGlobal.matchingDisconnectReserved) {
			CardGlobal.matchingDisconnectReserved = false;
			CardGlobal.Save();
		}
	}

	protected void InitAdBanner()
	{
		if (AdManager.instance != null) {
			AdManager.instance.InitAd();
		}
	}

	protected void ShowAdBanner()
	{
		if (AdManager.instance != null) {
			AdManager.instance.ShowAdBanner();
		}
	}
	protected void HideAdBanner()
	{
		if (AdManager.instance != null) {
			AdManager.instance.HideAdBanner();
		}
	}

	/// <summary>
	/// アプリのローカル通知を起動する
	/// </summary>
	private void StartLocalNotification()
	{
		System.DateTime nextRecovery = CardGlobal.GetHeartRecoveryDateTime();
		// Schedules the notification only when the full-recovery time is still in the future.
		if (0 < nextRecovery.CompareTo(System.DateTime.Now)) {
			LocalNotification.instance.SendNotification(nextRecovery, "ウィッチ・デュエル・パンプキン", "ハートが全回復したよ！");
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		// Pausing schedules the reminder, and resuming cancels it, as the boot screen also does.
		if (pauseStatus) {
			StartLocalNotification();
		} else {
			LocalNotification.instance.ClearNotification();
		}
	}
}
