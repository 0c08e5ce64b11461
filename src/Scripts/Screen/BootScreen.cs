/*
 * Runs once at start-up. It fixes landscape autorotation and sleep, loads and saves global
 * settings, picks the game language, and initialises ads, image and texture managers, sound and
 * the talk system. The move to the Logo scene then waits on network checks. For Japanese, an
 * ad-status request and a version-check request start together; the version check leads to a news
 * request, and the news request leads to the scene change, either at once or after queued talk
 * phrases finish. Other languages skip the checks and go straight on. UpdateScreen polls the three
 * requests each frame, and each is destroyed and its field set to null once it answers or fails;
 * DrawScreen uses the same fields to pick its status label.
 */
using System.Collections;
using UnityEngine;

public class BootScreen : BaseScreen
{
	//各プロジェクト毎のフォントを設定すること
	public Font useFont;

	/// <summary>
	/// A null field means the request was never started or has finished; non-null means it is still
	/// pending.
	/// </summary>
	WWWRequest wwwRequest_CheckUpdate;
	WWWRequest wwwRequest_CheckNews;
	WWWRequest wwwRequest_AdStatus;

	protected override void InitScreen()
	{
		//どの画面でもオリエンテーションは横で良い場合
		//すべてのオリエンテーションの対応OKならAutorotationのみ書けばOK
		//たとえば全対応したい場合は　ScreenOrientation.AutoRotation

		UnityEngine.Screen.orientation = ScreenOrientation.AutoRotation;

		// Only the two landscape orientations may autorotate.
		UnityEngine.Screen.autorotateToLandscapeLeft = true;
		UnityEngine.Screen.autorotateToLandscapeRight = true;
		UnityEngine.Screen.autorotateToPortrait = false;
		UnityEngine.Screen.autorotateToPortraitUpsideDown = false;

		//スリープさせない
		UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;

		//通知を消す
		LocalNotification.instance.ClearNotification();

		//ここにグローバルを作る
		CardGlobal.Init();
		// Settings are loaded before the boot count and other values change. They are saved once,
		// after the language is resolved.
		CardGlobal.Load();
		
		//起動回数カウント
		CardGlobal.bootCount++;

		//背景番号
		CardGlobal.backNo %= 1;

		//垂直同期
		QualitySettings.vSyncCount = 0;
		//フレームレート
		Application.targetFrameRate = CardGlobal.frameRate;

		// Each enum value from Japanese through English is compared with the saved language name
		// by its ToString text. With no match, as on a first run, the code falls through to the
		// system language.
		bool isLangageLoaded = false;
		//ゲーム言語をセーブから読み込む
		for (CardLangage langage = CardLangage.Japanese; langage <= CardLangage.English; langage++) {
			if (langage.ToString() == CardGlobal.langageSave) {
				CardGlobal.langage = langage;
				isLangageLoaded = true;
			}
		}

		//ゲーム言語をシステムから読み込む
		if (isLangageLoaded == false) {
			if (Application.systemLanguage == SystemLanguage.Japanese) {
				CardGlobal.langage = CardLangage.Japanese;
			} else {
				CardGlobal.langage = CardLangage.English;
			}
			// Stores the chosen language so that the next boot finds it in the save.
			CardGlobal.langageSave = CardGlobal.langage.ToString();
		}

		CardGlobal.Save();

		//端末の解像度補正
		CardGlobal.SetScreenResolution();

		//アプリ全体で広告の初期化 一度だけ実行できる
		this.InitAdBanner();

		CardImageManager.Init();
		CardTextureManager.Init();

		// Sound switches and volumes come from the loaded settings, so they are applied after the
		// save is read.
		BGM.SetPlaySwitch(CardGlobal.switchBGM);
		BGM.SetVolume(CardGlobal.volumeBGM);
		SE.SetPlaySwitch(CardGlobal.switchSE);
		SE.SetVolume(CardGlobal.volumeSE);

		//GUIに使用するフォントを設定
		GUIHelper.SetFont(this.useFont);
		TalkSystem.Init();

		if (CardGlobal.langage == CardLangage.Japanese) {
			// The checks only start here. BaseScreen advances the request helper each frame, and
			// UpdateScreen reacts to each request's state.
			wwwRequest_CheckUpdate = WWWRequest.CreateAndRequest(URLs.GetURL("checkUpdate.txt"));
			wwwRequest_AdStatus = WWWRequest.CreateAndRequest(URLs.GetURL("adStatus.txt"));
		} else {
			//海外は確認しない
			GoNextScene();
		}
	}

	protected override void ReleaseScreen(){}

	protected override void UpdateScreen()
	{

		TalkSystem.Update();

		//広告の表示状態確認後　表示状態の記録
		if (this.wwwRequest_AdStatus != null) {
			if (this.wwwRequest_AdStatus.state == WWWRequest.STATE.RESPONSE) {
				try {
					// Expects a JSON object whose values are strings, including response_code. A
					// missing key or bad number throws, and the catch below treats the reply as
					// unreadable.
					System.Collections.Hashtable json = (System.Collections.Hashtable)JSON.JsonDecode(wwwRequest_AdStatus.GetText());
					int response_code = int.Parse((string)json["response_code"]);
					// Only an OK response updates the two banner rates. Any other outcome just
					// ends the request and keeps the current values.
					if (response_code == ResponseCode.OK) {
						DebugUtils.Log("RESPONSE CODE OK");

						//パラメータ取得
						CardGlobal.admobBannerRate = int.Parse((string)json["admobBannerRate"]);
						CardGlobal.appcBannerRate = int.Parse((string)json["appcBannerRate"]);

						//通信終了
						WWWRequest.Destroy(wwwRequest_AdStatus);
						wwwRequest_AdStatus = null;

					} else {
						//通信終了
						WWWRequest.Destroy(wwwRequest_AdStatus);
						wwwRequest_AdStatus = null;
					}
				} catch (System.Exception) {
					//読めない応答は通信終了
					WWWRequest.Destroy(wwwRequest_AdStatus);
					wwwRequest_AdStatus = null;
				}
			} else if (this.wwwRequest_AdStatus.state == WWWRequest.STATE.ERROR || this.wwwRequest_AdStatus.state == WWWRequest.STATE.ERROR_TIMEOUT) {
				//通信終了
				WWWRequest.Destroy(wwwRequest_AdStatus);
				wwwRequest_AdStatus = null;
			}
		}

		if (this.wwwRequest_CheckUpdate != null) {
			if (this.wwwRequest_CheckUpdate.state == WWWRequest.STATE.RESPONSE) {
				DebugUtils.Log("RESPONSE");

				try {
					System.Collections.Hashtable json = (System.Collections.Hashtable)JSON.JsonDecode(wwwRequest_CheckUpdate.GetText());
					int response_code = int.Parse((string)json["response_code"]);
					if (response_code == ResponseCode.OK) {
						DebugUtils.Log("RESPONSE CODE OK");

						// Both versions are compared as invariant-culture floats, so a server
						// value of "1.2" counts as newer than a client value of "1.1".
						float serverAppVersion = float.Parse((string)json["app_version"], System.Globalization.CultureInfo.InvariantCulture);
						float clientAppVersion = float.Parse(CardConsts.GetAppVersion(), System.Globalization.CultureInfo.InvariantCulture);

						DebugUtils.Log("serverAppVersion : " + serverAppVersion);
						DebugUtils.Log("clientAppVersion : " + clientAppVersion);
						if (serverAppVersion > clientAppVersion) {

							//アップデートあり
							//通信終了
							WWWRequest.Destroy(wwwRequest_CheckUpdate);
							wwwRequest_CheckUpdate = null;

							// The dialog's text, font size and button labels all come from the
							// reply. Either answer leads to the next scene, and Yes first opens
							// the URL from the reply. The news check does not run on this path.
							WindowManager.AddWindow(YesNoWindow.CreateWindow((string)json["message"], int.Parse((string)json["message_font_size"]), (string)json["yes"], (string)json["no"],
								(YesNoWindow.Result result) => {
									if (result == YesNoWindow.Result.Yes) { 
										ApplicationHelper.OpenURL((string)json["url"]);
										GoNextScene();

									} else { 
									//遷移
										GoNextScene();
									}
								}), true, Consts.CommonWindowOpenCloseTime);

						} else {
							//通信終了
							WWWRequest.Destroy(wwwRequest_CheckUpdate);
							// No newer version exists, so the news check starts next.
							wwwRequest_CheckUpdate = null;
							StartCheckNews();
						}

					} else {

						//通信終了
						WWWRequest.Destroy(wwwRequest_CheckUpdate);
						wwwRequest_CheckUpdate = null;
						// A non-OK code shows an error message, and the news check starts when it
						// is closed.
						WindowManager.AddWindow(MessageWindow.CreateWindow("RESPONSE CODE ERROR", 32, "close", () => {
							StartCheckNews();
						}), true, Consts.CommonWindowOpenCloseTime);
					}
				} catch (System.Exception) {
					//読めない応答はエラーと同じくスルー
					if (wwwRequest_CheckUpdate != null) {
						// The request may already be null, because an exception can come after it
						// was destroyed, for example while the dialog is being built.
						WWWRequest.Destroy(wwwRequest_CheckUpdate);
						wwwRequest_CheckUpdate = null;
					}
					StartCheckNews();
				}
			} else if (this.wwwRequest_CheckUpdate.state == WWWRequest.STATE.ERROR || this.wwwRequest_CheckUpdate.state == WWWRequest.STATE.ERROR_TIMEOUT) {

				//エラー時はスルー
				//通信終了
				WWWRequest.Destroy(wwwRequest_CheckUpdate);
				// Network errors and timeouts are passed over without telling the player.
				wwwRequest_CheckUpdate = null;
				StartCheckNews();
			}
		}

		if (this.wwwRequest_CheckNews != null) {
			if (this.wwwRequest_CheckNews.state == WWWRequest.STATE.RESPONSE) {

				try {
					System.Collections.Hashtable json = (System.Collections.Hashtable)JSON.JsonDecode(wwwRequest_CheckNews.GetText());
					int response_code = int.Parse((string)json["response_code"]);
					if (response_code == ResponseCode.OK) {
						// A news item is shown only while the local time lies between its open and
						// close times.
						System.DateTime now = System.DateTime.Now;

						System.Collections.ArrayList newsList = (System.Collections.ArrayList)json["news"];
						foreach (System.Collections.Hashtable newsOne in newsList) {
							System.DateTime start = System.DateTime.Parse((string)newsOne["open_time"]);
							System.DateTime end = System.DateTime.Parse((string)newsOne["close_time"]);
							System.Collections.ArrayList messageList = (System.Collections.ArrayList)newsOne["messages"];

							if (start <= now && now <= end && messageList.Count > 0) {

								// An item counts as unseen when its id has no PlayerPrefs entry or
								// the entry is 0.
								if ((!PlayerPrefs.HasKey((string)newsOne["id"]) || PlayerPrefs.GetInt((string)newsOne["id"]) == 0)) {
									//一回も閲覧していないので会話

									int msgNo = 0;
									foreach (System.Collections.Hashtable msgOne in messageList) {
										// Only the last phrase carries a callback. It stores 1
										// under the item's id, so the item is skipped on later
										// boots.
										if (messageList.Count - 1 == msgNo) {
											TalkSystem.AddPhrase(
												CharaID_Parser.Parse((string)msgOne["CharaID"]),
												FaceID_Parser.Parse((string)msgOne["FaceID"]),
												TalkSystem.FacePlace_Parser.Parse((string)msgOne["FacePlace"]),
												(string)msgOne["text"],
												int.Parse((string)msgOne["fontSize"]),
												float.Parse((string)msgOne["textSpeed"], System.Globalization.CultureInfo.InvariantCulture), SE.ID.Click, SE.ID.Talk,
												null,
												() => {
													//最後のメッセージを読んだらフラグ立て
													PlayerPrefs.SetInt((string)newsOne["id"], 1);
												}
											);
										} else {
											TalkSystem.AddPhrase(
												CharaID_Parser.Parse((string)msgOne["CharaID"]),
												FaceID_Parser.Parse((string)msgOne["FaceID"]),
												TalkSystem.FacePlace_Parser.Parse((string)msgOne["FacePlace"]),
												(string)msgOne["text"],
												int.Parse((string)msgOne["fontSize"]),
												float.Parse((string)msgOne["textSpeed"], System.Globalization.CultureInfo.InvariantCulture), SE.ID.Click, SE.ID.Talk);
										}
										msgNo++;
									}
									// The loop stops after the first unseen item in range, so at
									// most one news item is queued per boot.
									break;
								}
							}
						}

						//通信終了
						WWWRequest.Destroy(wwwRequest_CheckNews);
						wwwRequest_CheckNews = null;
						// With nothing queued, the scene changes now; otherwise the change waits
						// until the talk finishes.
						if (TalkSystem.GetPhraseCount() <= 0) {
							GoNextScene();
						} else {
							TalkSystem.onFinishTalk = () => {
								GoNextScene();
							};
						}
					} else {
						//通信終了
						WWWRequest.Destroy(wwwRequest_CheckNews);
						wwwRequest_CheckNews = null;
						WindowManager.AddWindow(MessageWindow.CreateWindow("RESPONSE CODE ERROR", 32, "close", () => {
							GoNextScene();
						}), true, Consts.CommonWindowOpenCloseTime);
					}
				} catch (System.Exception) {
					//読めないお知らせはエラーと同じく飛ばす
					TalkSystem.ClearPhrase();
					// Phrases queued before the bad field were cleared just above. The request
					// then ends and the scene changes, as on a network error.
					WWWRequest.Destroy(wwwRequest_CheckNews);
					wwwRequest_CheckNews = null;
					GoNextScene();
				}
			} else if (this.wwwRequest_CheckNews.state == WWWRequest.STATE.ERROR || this.wwwRequest_CheckNews.state == WWWRequest.STATE.ERROR_TIMEOUT) {
				//通信終了
				WWWRequest.Destroy(wwwRequest_CheckNews);
				wwwRequest_CheckNews = null;
				GoNextScene();
			}
		}

	}

	private void StartCheckNews()
	{
		// Called only after the version check ends without showing the update dialog.
		wwwRequest_CheckNews = WWWRequest.CreateAndRequest(URLs.GetURL("checkNews.txt"));
	}

	protected override void DrawScreen()
	{

		Rect screenRect = GUIHelper.GetScreenAreaRect();
		GUIHelper.DrawTexture(screenRect, CardTextureManager.GetBackTexture());

		// The version label takes priority; the news label shows only once the version request is
		// gone.
		if ( !(this.wwwRequest_CheckUpdate == null)) {
			GUIHelper.LabelOutline(screenRect.center, "バージョンチェック中...", 40, Color.white, Color.black, GUIHelper.TextAlign.Center);
		} else if( !(this.wwwRequest_CheckNews == null)) {
			GUIHelper.LabelOutline(screenRect.center, "お知らせチェック中...", 40, Color.white, Color.black, GUIHelper.TextAlign.Center);
		}

		//アプリのバージョンを表示する
		GUIHelper.LabelOutline(new Vector2(screenRect.x + 5, screenRect.y + screenRect.height), "AppVer" + CardConsts.GetAppVersion(), 24, Color.white, Colors.darkOrange, GUIHelper.TextAlign.Bottom);

		TalkSystem.Draw();
	}

	private void GoNextScene()
	{
		// Loads the Logo scene with a plain LoadLevel call, not the LoadLevelWithEffect call the
		// album screen uses.
		ApplicationHelper.LoadLevel("Logo");
	}
}
