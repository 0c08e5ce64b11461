/*
 * Shows a modal window where the host sets the starting life, the copies of each card in the
 * market, the time limit and who moves first; each change is saved at once with CardGlobal.Save.
 * CreateWindow makes a centered 500 by 600 window with a 10 by 10 close rect at the center and a
 * solid-color texture. When closing finishes, the window destroys that texture and then passes its
 * result to the handler given at creation.
 */
using UnityEngine;

public class RoomHostOptionWindow : Window
{
	// 結果ID
	public enum Result
	{
		/// <summary>
		/// Stays Null unless the market edit button or the close button sets Close before closing.
		/// </summary>
		Null,
		Close,
	}

	// デリゲート
	public delegate void OnCloseFinishHandler(Result result);

	// メンバ変数
	private Result result = Result.Null;
	/// <summary>
	/// May be null; OnCloseFinish checks before calling it.
	/// </summary>
	private OnCloseFinishHandler onCloseFinish = null;


	// コンストラクタ
	public RoomHostOptionWindow(Rect rectOpen, Rect rectClose, Texture2D texWin, OnCloseFinishHandler onCloseFinish)
		: base(rectOpen, rectClose, texWin)
	{
		// 背景を暗幕にして入力を無効化
		EnableDarkScreen(Consts.CommonDarkScreenColor);

		this.onCloseFinish = onCloseFinish;
	}

	// 生成
	public static RoomHostOptionWindow CreateWindow(OnCloseFinishHandler onCloseFinish)
	{
		// When no texture is made, null is returned and no window exists, so callers must check.
		Texture2D texWin = TextureHelper.CreateColorTexture(CardConsts.ColorWindowBack);
		if(texWin != null)
		{
			float winWidth = 500;
			float winHeight = 600;
			
			Rect rectScreen = GUIHelper.GetWindowAreaRect();
			// Centers the window: for a 1280 by 720 area at the origin, x = (1280 - 500) / 2 = 390
			// and y = (720 - 600) / 2 = 60.
			Rect rectOpen = new Rect(rectScreen.x + (rectScreen.width - winWidth) / 2, rectScreen.y + (rectScreen.height - winHeight) / 2, winWidth, winHeight);
			Rect rectClose = new Rect(rectScreen.x + (rectScreen.width - 10) / 2, rectScreen.y + (rectScreen.height - 10) / 2, 10, 10);

			RoomHostOptionWindow window = new RoomHostOptionWindow(rectOpen, rectClose, texWin, onCloseFinish);
			
			return window;
		}

		return null;
	}

	// 閉じ終わった
	public override void OnCloseFinish()
	{
		base.OnCloseFinish();

		// The texture is destroyed and cleared before the handler runs, after the base close
		// handling.
		if(texWin != null)
		{
			Object.Destroy(texWin);
			texWin = null;
		}
		if(onCloseFinish != null)
		{
			onCloseFinish(result);
		}
	}

	// 更新
	public override void Update()
	{
		base.Update();
	}
	
	// 描画
	public override void Draw()
	{
		base.Draw();

		// The black border is drawn on every frame, even while the window animates.
		GUIHelper.DrawRect(rectNow, Color.black, 3);

		// Labels and buttons appear only once the window is open and its opening has finished.
		if((isOpen == true) && (isOpenCloseFinish == true))
		{
			float nameX = rectNow.x + rectNow.width / 2;
			float nameY = rectNow.y + (30);
			GUIHelper.LabelOutline(new Vector2(nameX, nameY), 
			                       "■" + CardStrings.GetString(CardStrings.ID.ホストオプション, CardGlobal.langage) + "■", 40,
			                       CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center, false, false);


			// 開始時ライフ
			{
				float labelLifeX = rectNow.x + (30);
				float labelLifeY = rectNow.y + (80);
				GUIHelper.LabelOutline(new Vector2(labelLifeX, labelLifeY), CardStrings.GetString(CardStrings.ID.初期ライフ, CardGlobal.langage), 26,
				                       CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.VCenter, false, false);

				int valueLifeFontSize = 54;

				float buttonMinusX = rectNow.x + (50);
				float buttonMinusY = rectNow.y + (100);

				float buttonPlusX = rectNow.x + (50) + (100) + (100);
				float buttonPlusY = rectNow.y + (100);

				float buttonResetX = rectNow.x + (50) + (100) + (100) + (100) + (10);
				float buttonResetY = rectNow.y + (100);

				float buttonWidth = (100);
				float buttonHeight = 60;

				if(GUIHelper.Button(new Rect(buttonMinusX, buttonMinusY, buttonWidth, buttonHeight), "ー", CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
				{
					// Minus works only above 10, so from 25 the life goes 20, 15, 10 and stops;
					// plus works only below 50, and Reset sets 25.
					if(CardGlobal.roomLife > 10)
					{
						SE.Play(SE.ID.Click);
						CardGlobal.roomLife -= 5;
						CardGlobal.Save();
					}
					else
					{
						SE.Play(SE.ID.MenuDisable);
					}
				}

				// The value is centered at x + 200, between the minus button ending at x + 150 and
				// the plus button starting at x + 250.
				float valueLifeX = buttonMinusX + (100) + (50);
				float valueLifeY = buttonMinusY + buttonHeight / 2;
				GUIHelper.LabelOutline(new Vector2(valueLifeX, valueLifeY), "" + CardGlobal.roomLife, valueLifeFontSize, 
				                       CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center, false, false);

				if(GUIHelper.Button(new Rect(buttonPlusX, buttonPlusY, buttonWidth, buttonHeight), "＋", CardConsts.ColorButtonBack2, CardConsts.ColorButtonText))
				{
					if(CardGlobal.roomLife < 50)
					{
						SE.Play(SE.ID.Click);
						CardGlobal.roomLife += 5;
						CardGlobal.Save();
					}
					else
					{
						SE.Play(SE.ID.MenuDisable);
					}
				}

				if(GUIHelper.Button(new Rect(buttonResetX, buttonResetY, buttonWidth, buttonHeight), "Reset", CardConsts.ColorButtonBack2, CardConsts.ColorButtonText))
				{
					SE.Play(SE.ID.Click);
					CardGlobal.roomLife = 25;
					CardGlobal.Save();
				}
			}


			// マーケットの同名カード枚数
			{
				float labelCardNumberX = rectNow.x + (30);
				float labelCardNumberY = rectNow.y + (190);
				GUIHelper.LabelOutline(new Vector2(labelCardNumberX, labelCardNumberY), CardStrings.GetString(CardStrings.ID.カード1種類あたりの枚数, CardGlobal.langage), 26,
				                       CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.VCenter, false, false);

				int valueCardNumberFontSize = 54;

				float buttonMinusX = rectNow.x + (50);
				float buttonMinusY = rectNow.y + (210);
				
				float buttonPlusX = rectNow.x + (50) + (100) + (100);
				float buttonPlusY = rectNow.y + (210);
				
				float buttonResetX = rectNow.x + (50) + (100) + (100) + (100) + (10);
				float buttonResetY = rectNow.y + (210);
				
				float buttonWidth = (100);
				float buttonHeight = 60;

				Rect cardNumberButtonMinus = new Rect(buttonMinusX, buttonMinusY, buttonWidth, buttonHeight);
				if(GUIHelper.Button(cardNumberButtonMinus, "ー", CardConsts.ColorButtonBack2, CardConsts.ColorButtonText))
				{
					// The count per card stays between 1 and 10 in steps of 1; Reset sets 4.
					if(CardGlobal.roomMarketCardNumByOne > 1)
					{
						SE.Play(SE.ID.Click);
						CardGlobal.roomMarketCardNumByOne--;
						CardGlobal.Save();
					}
					else
					{
						SE.Play(SE.ID.MenuDisable);
					}
				}

				float valueCardNumberX = buttonMinusX + (100) + (50);
				float valueCardNumberY = buttonMinusY + buttonHeight / 2;
				GUIHelper.LabelOutline(new Vector2(valueCardNumberX, valueCardNumberY), "" + CardGlobal.roomMarketCardNumByOne, valueCardNumberFontSize, 
				                       CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center, false, false);

				Rect cardNumberButtonPlus = new Rect(buttonPlusX, buttonPlusY, buttonWidth, buttonHeight);
				if(GUIHelper.Button(cardNumberButtonPlus, "＋", CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
				{
					if(CardGlobal.roomMarketCardNumByOne < 10)
					{
						SE.Play(SE.ID.Click);
						CardGlobal.roomMarketCardNumByOne++;
						CardGlobal.Save();
					}
					else
					{
						SE.Play(SE.ID.MenuDisable);
					}
				}

				Rect cardNumberButtonReset = new Rect(buttonResetX, buttonResetY, buttonWidth, buttonHeight);
				if(GUIHelper.Button(cardNumberButtonReset, "Reset", CardConsts.ColorButtonBack2, CardConsts.ColorButtonText))
				{
					SE.Play(SE.ID.Click);
					CardGlobal.roomMarketCardNumByOne = 4;
					CardGlobal.Save();
				}
			}


			// その他のボタン
			{
				float buttonWidth = 200;
				float buttonHeight = 80;
				float buttonMargin = 10;
				float buttonBaseX = rectNow.x + (50);
				float buttonBaseY = rectNow.y + (300);
				
				// マーケットカードの編集ウィンドウを開く
				{
					// Buttons lie on a grid of 200 by 80 cells with 10 gaps, so column c starts at
					// base x + 210 * c and row r at base y + 90 * r.
					float x = buttonBaseX + (buttonWidth + buttonMargin) * 0;
					float y = buttonBaseY + (buttonHeight + buttonMargin) * 0;
					if(GUIHelper.Button(new Rect(x, y, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.マーケット編集, CardGlobal.langage),
					                    CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, 26, 3))
					{
						SE.Play(SE.ID.Click);
						// Opening the market editor also closes this window with the Close result.
						MarketEditor.Instance.Open();

						result = Result.Close;
						Close(Consts.CommonWindowOpenCloseTime);
					}
				}

				// 時間制限ON/OFF切り替え
				{
					float x = buttonBaseX + (buttonWidth + buttonMargin) * 1;
					float y = buttonBaseY + (buttonHeight + buttonMargin) * 0;
					if(GUIHelper.Button(new Rect(x, y, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.時間制限, CardGlobal.langage) + "\n" + (CardGlobal.isRoomTimeLimit ? "ON" : "OFF"),
					                    CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 24, 3))
					{
						SE.Play(SE.ID.Click);
						CardGlobal.isRoomTimeLimit = !CardGlobal.isRoomTimeLimit;
						CardGlobal.Save();
					}
				}

				// 先攻後攻ホストを選択
				{
					float x = buttonBaseX + (buttonWidth + buttonMargin) * 0;
					float y = buttonBaseY + (buttonHeight + buttonMargin) * 1;
					// The first-move button spans both columns: 2 * 200 + 10 = 410.
					float width = buttonWidth * 2 + buttonMargin;
					if(GUIHelper.Button(new Rect(x, y, width, buttonHeight), CardStrings.GetString(CardStrings.ID.先攻後攻, CardGlobal.langage) + "\n" + CardGlobal.GetMoveString(CardGlobal.roomMove),
					                    CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 24, 3))
					{
						SE.Play(SE.ID.Click);
						
						// Cycles Random to First to Second and back to Random; any other value
						// also goes to Random.
						if(CardGlobal.roomMove == CardGlobal.Move.Random)
						{
							CardGlobal.roomMove = CardGlobal.Move.First;
						}
						else if(CardGlobal.roomMove == CardGlobal.Move.First)
						{
							CardGlobal.roomMove = CardGlobal.Move.Second;
						}
						else
						{
							CardGlobal.roomMove = CardGlobal.Move.Random;
						}
						CardGlobal.Save();
					}
				}
			}

			// 閉じるボタン
			{
				float buttonWidth = 300;
				float buttonHeight = 80;
				// Centered horizontally and 20 above the bottom edge: with a 500-wide window, x =
				// rectNow.x + 100.
				float buttonX = rectNow.x + (rectNow.width - buttonWidth) / 2;
				float buttonY = rectNow.y + rectNow.height - buttonHeight - 20;
				if(GUIHelper.Button(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.閉じる, CardGlobal.langage), 
				                    CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
				{
					SE.Play(SE.ID.MenuDisable);
					result = Result.Close;
					Close(Consts.CommonWindowOpenCloseTime);
				}
			}
		}
	}
}
