/*
 * A single window for choosing which market cards a game uses, stored as the text "use ids|unused
 * ids" in GameScreen.marketCardListText. Open loads that text, or the last-used saved set, into
 * useList and noUseList. Each tap on a card in the paged grid changes its state and writes the
 * text back at once. The bottom buttons reset the lists, save to or load from slots in
 * CardGlobal.marketSetNoteList, rename slots, change page and close. Each of these goes through
 * chained dialog windows whose callbacks run later, when the player answers. SetText and GetText
 * convert between the lists and the text.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarketEditor : Window
{
	// 1ページのカード枚数
	private const int CARD_NUM_X = 6;
	private const int CARD_NUM_Y = 2;
	/// <summary>
	/// 6 columns by 2 rows gives 12 cards a page.
	/// </summary>
	private const int CARD_NUM_BY_PAGE = CARD_NUM_X * CARD_NUM_Y;
	private const float CARD_TO_CARD_MARGIN = 10.0f;

	private static MarketEditor instance = null;

	// 編集中のセット（GameScreen.marketCardListTextの「使用|不使用」）
	private List<Card.ID> useList = new List<Card.ID>();
	private List<Card.ID> noUseList = new List<Card.ID>();

	private int pageNow = 0;
	/// <summary>
	/// This is a ceiling division. If Card.ID.Max were 30, there would be (30+11)/12 = 3 pages, and
	/// the last page would show 6 cards.
	/// </summary>
	private readonly int PAGE_MAX = ((int)Card.ID.Max + CARD_NUM_BY_PAGE - 1) / CARD_NUM_BY_PAGE;


	// インスタンス
	public static MarketEditor Instance
	{
		get
		{
			// The window is built once, on first access. The open rect, 1325x780, and a 10x10
			// close rect are both centred in the window area as it is at that moment.
			if(instance == null)
			{
				float winWidth = 1325;
				float winHeight = 780;

				Rect rectScreen = GUIHelper.GetWindowAreaRect();
				Rect rectOpen = new Rect(rectScreen.x + (rectScreen.width - winWidth) / 2, rectScreen.y + (rectScreen.height - winHeight) / 2, winWidth, winHeight);
				Rect rectClose = new Rect(rectScreen.x + (rectScreen.width - 10) / 2, rectScreen.y + (rectScreen.height - 10) / 2, 10, 10);

				instance = new MarketEditor(rectOpen, rectClose);
			}
			return instance;
		}
	}

	// コンストラクタ
	private MarketEditor(Rect rectOpen, Rect rectClose)
		: base(rectOpen, rectClose, null)
	{
	}

	// 開く
	public void Open()
	{
		// Opening an already listed window does nothing, so the window is not added twice.
		if(WindowManager.IsExistWindow(this))
		{
			return;
		}

		// A new background texture is made on each Open and destroyed in OnCloseFinish.
		SetTexWin(TextureHelper.CreateColorTexture(CardConsts.ColorWindowBack));

		// 背景を暗幕にして入力を無効化
		EnableDarkScreen(Consts.CommonDarkScreenColor);

		// ダイアログとカード画像の準備
		CardTextureManager.Init();
		CardImageManager.Init();
		CardImageManager.InitSmallImage();

		// まだ何も指定されていなければ最後に使ったセットを編集する
		if(GameScreen.marketCardListText == null)
		{
			GameScreen.marketCardListText = CardGlobal.GetLastUseMarketSetNote();
		}
		SetText(GameScreen.marketCardListText);
		pageNow = 0;

		WindowManager.AddWindow(this, true, Consts.CommonWindowOpenCloseTime);
	}

	// 閉じ終わった
	public override void OnCloseFinish()
	{
		base.OnCloseFinish();

		if(texWin != null)
		{
			Object.Destroy(texWin);
			texWin = null;
		}
	}

	// 描画
	public override void Draw()
	{
		base.Draw();

		GUIHelper.DrawRect(rectNow, Color.black, 3);

		// The contents are drawn only once the window is fully open.
		if((isOpen == true) && (isOpenCloseFinish == true))
		{
			float nameX = rectNow.x + rectNow.width / 2;
			float nameY = rectNow.y + (35);
			GUIHelper.LabelOutline(new Vector2(nameX, nameY), 
			                       "■" + CardStrings.GetString(CardStrings.ID.マーケット編集, CardGlobal.langage) + "■", 40,
			                       CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center, false, false);

			GUIHelper.LabelOutline(new Vector2(rectNow.xMax - (80), nameY), "" + (pageNow + 1) + "/" + PAGE_MAX, 36,
			                       CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center, false, false);

			DrawCards();

			DrawButtons();
		}
	}

	// カード一覧（タップで 指定なし→使用→不使用→指定なし）
	private void DrawCards()
	{
		float cardsWidth = CardImageManager.SUPPLY_SIZE_WIDTH * CARD_NUM_X + CARD_TO_CARD_MARGIN * (CARD_NUM_X - 1);
		float baseX = rectNow.x + (rectNow.width - cardsWidth) / 2;
		float baseY = rectNow.y + (70);

		for(int i = 0; i < CARD_NUM_BY_PAGE; i++)
		{
			// The card id comes from the page and the slot, so slot 0 of page 1 is id 12. The loop
			// stops early on the last page at Card.ID.Max.
			Card.ID id = (Card.ID)(pageNow * CARD_NUM_BY_PAGE + i);
			if(id >= Card.ID.Max)
			{
				break;
			}

			float x = baseX + (i % CARD_NUM_X) * (CardImageManager.SUPPLY_SIZE_WIDTH + CARD_TO_CARD_MARGIN);
			float y = baseY + (i / CARD_NUM_X) * (CardImageManager.SUPPLY_SIZE_HEIGHT + CARD_TO_CARD_MARGIN);

			string state = string.Empty;
			bool isSelector = false;
			// Always-used cards are outlined and labelled as fixed. Tapping them only plays the
			// disabled sound, and they never enter either list.
			if(Card.IsConstCard(id))
			{
				state = CardStrings.GetString(CardStrings.ID.固定使用, CardGlobal.langage);
				isSelector = true;
			}
			else if(useList.Contains(id))
			{
				state = CardStrings.GetString(CardStrings.ID.使用, CardGlobal.langage);
				isSelector = true;
			}
			else if(noUseList.Contains(id))
			{
				state = CardStrings.GetString(CardStrings.ID.不使用, CardGlobal.langage);
			}

			if(CardImageManager.DrawEditorCard(CardImageManager.ImageType.Small, id, x, y, isSelector, Color.red, 3))
			{
				if(Card.IsConstCard(id))
				{
					SE.Play(SE.ID.MenuDisable);
				}
				else
				{
					SE.Play(SE.ID.Click);
					// A tap cycles the card from unset to used, then to unused, then back to
					// unset.
					if(useList.Contains(id))
					{
						useList.Remove(id);
						noUseList.Add(id);
					}
					else if(noUseList.Contains(id))
					{
						noUseList.Remove(id);
					}
					else
					{
						useList.Add(id);
					}
					// The shared text is updated after every tap, without saving, so the change
					// takes effect before any slot is saved.
					GameScreen.marketCardListText = GetText();
				}
			}

			if(state != string.Empty)
			{
				GUIHelper.LabelOutline(new Vector2(x + CardImageManager.SUPPLY_SIZE_WIDTH / 2, y + CardImageManager.SUPPLY_SIZE_HEIGHT / 2), state, 36,
				                       Color.white, Color.black, GUIHelper.TextAlign.Center, false, false);
			}
		}
	}

	// 下のボタン
	private void DrawButtons()
	{
		float buttonWidth = 160;
		float buttonHeight = 80;
		float buttonMargin = 10;
		// This centres seven slots of 160 with six gaps of 10, which is 1180 wide in total. Slots
		// 0 and 6 keep their places even when their buttons are hidden.
		float buttonX = rectNow.x + (rectNow.width - (buttonWidth + buttonMargin) * 7 + buttonMargin) / 2;
		float buttonY = rectNow.y + rectNow.height - buttonHeight - 20;
		int fontSize = 26;

		// 前のページ
		if(0 < pageNow)
		{
			if(GUIHelper.Button(new Rect(buttonX + (buttonWidth + buttonMargin) * 0, buttonY, buttonWidth, buttonHeight), "<<", CardConsts.ColorButtonBack, CardConsts.ColorButtonText, fontSize))
			{
				SE.Play(SE.ID.Click);
				pageNow--;
			}
		}

		// リセット
		if(GUIHelper.Button(new Rect(buttonX + (buttonWidth + buttonMargin) * 1, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.リセット, CardGlobal.langage),
		                    CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, fontSize))
		{
			SE.Play(SE.ID.Click);
			WindowManager.AddWindow(YesNoWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.現在のセットをリセットしますよろしいですか, CardGlobal.langage), 30,
			                                                 CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage), CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage),
			                                                 delegate(YesNoWindow.Result result) {
				// This runs later, only if the player answers yes; then the lists are cleared and
				// the shared text becomes empty.
				if(result == YesNoWindow.Result.Yes)
				{
					SetText(string.Empty);
					GameScreen.marketCardListText = GetText();
					ShowMessage(CardStrings.GetString(CardStrings.ID.リセットしました, CardGlobal.langage));
				}
			}), true, Consts.CommonWindowOpenCloseTime);
		}

		// セーブ
		if(GUIHelper.Button(new Rect(buttonX + (buttonWidth + buttonMargin) * 2, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.セーブ, CardGlobal.langage),
		                    CardConsts.ColorButtonBack, CardConsts.ColorButtonText, fontSize))
		{
			SE.Play(SE.ID.Click);
			WindowManager.AddWindow(MarketSetSelectWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.セーブ先のスロットを選択して下さい, CardGlobal.langage), 30,
			                                                           delegate(MarketSetSelectWindow.Result result, int select) {
				if(result != MarketSetSelectWindow.Result.Select)
				{
					return;
				}
				string name = CardGlobal.GetMarketSetName(select);
				WindowManager.AddWindow(YesNoWindow.CreateWindow(string.Format(CardStrings.GetString(CardStrings.ID.にセーブしますよろしいですか, CardGlobal.langage), name), 30,
				                                                 CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage), CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage),
				                                                 delegate(YesNoWindow.Result result2) {
					if(result2 == YesNoWindow.Result.Yes)
					{
						// The slot is overwritten with the current text, marked as the last one
						// used, and saved.
						CardGlobal.marketSetNoteList[select] = GetText();
						CardGlobal.SetLastUseMarketSetIndex(select);
						CardGlobal.Save();
						ShowMessage(string.Format(CardStrings.GetString(CardStrings.ID.にセーブしました, CardGlobal.langage), name));
					}
				}), true, Consts.CommonWindowOpenCloseTime);
			}), true, Consts.CommonWindowOpenCloseTime);
		}

		// ロード
		if(GUIHelper.Button(new Rect(buttonX + (buttonWidth + buttonMargin) * 3, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.ロード, CardGlobal.langage),
		                    CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, fontSize))
		{
			SE.Play(SE.ID.Click);
			WindowManager.AddWindow(MarketSetSelectWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.ロードするスロットを選択して下さい, CardGlobal.langage), 30,
			                                                           delegate(MarketSetSelectWindow.Result result, int select) {
				if(result != MarketSetSelectWindow.Result.Select)
				{
					return;
				}
				string name = CardGlobal.GetMarketSetName(select);
				WindowManager.AddWindow(YesNoWindow.CreateWindow(string.Format(CardStrings.GetString(CardStrings.ID.からロードしますよろしいですか, CardGlobal.langage), name), 30,
				                                                 CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage), CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage),
				                                                 delegate(YesNoWindow.Result result2) {
					if(result2 == YesNoWindow.Result.Yes)
					{
						// The slot text is passed through SetText and GetText, so the shared text
						// gets the cleaned form (invalid names, duplicates and fixed cards
						// removed, in id order) rather than the raw slot text.
						SetText(CardGlobal.marketSetNoteList[select]);
						GameScreen.marketCardListText = GetText();
						CardGlobal.SetLastUseMarketSetIndex(select);
						CardGlobal.Save();
						ShowMessage(string.Format(CardStrings.GetString(CardStrings.ID.からロードしました, CardGlobal.langage), name));
					}
				}), true, Consts.CommonWindowOpenCloseTime);
			}), true, Consts.CommonWindowOpenCloseTime);
		}

		// 名前変更
		if(GUIHelper.Button(new Rect(buttonX + (buttonWidth + buttonMargin) * 4, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.名前変更, CardGlobal.langage),
		                    CardConsts.ColorButtonBack, CardConsts.ColorButtonText, fontSize))
		{
			SE.Play(SE.ID.Click);
			WindowManager.AddWindow(MarketSetSelectWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.名前変更するスロットを選択して下さい, CardGlobal.langage), 30,
			                                                           delegate(MarketSetSelectWindow.Result result, int select) {
				if(result != MarketSetSelectWindow.Result.Select)
				{
					return;
				}
				WindowManager.AddWindow(TextInputWindow.CreateWindow(CardStrings.GetString(CardStrings.ID.新しい名前を入力して下さい, CardGlobal.langage), 30, CardGlobal.GetMarketSetName(select), 12,
				                                                     delegate(TextInputWindow.Result result2, string text) {
					if(result2 == TextInputWindow.Result.Decide)
					{
						string nameOld = CardGlobal.GetMarketSetName(select);
						CardGlobal.SetMarketSetName(select, text);
						CardGlobal.Save();
						ShowMessage(string.Format(CardStrings.GetString(CardStrings.ID.からに変更しました, CardGlobal.langage), nameOld, CardGlobal.GetMarketSetName(select)));
					}
				}), true, Consts.CommonWindowOpenCloseTime);
			}), true, Consts.CommonWindowOpenCloseTime);
		}

		// 閉じる
		if(GUIHelper.Button(new Rect(buttonX + (buttonWidth + buttonMargin) * 5, buttonY, buttonWidth, buttonHeight), CardStrings.GetString(CardStrings.ID.閉じる, CardGlobal.langage),
		                    CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, fontSize))
		{
			SE.Play(SE.ID.MenuDisable);
			Close(Consts.CommonWindowOpenCloseTime);
		}

		// 次のページ
		if(pageNow < PAGE_MAX - 1)
		{
			if(GUIHelper.Button(new Rect(buttonX + (buttonWidth + buttonMargin) * 6, buttonY, buttonWidth, buttonHeight), ">>", CardConsts.ColorButtonBack, CardConsts.ColorButtonText, fontSize))
			{
				SE.Play(SE.ID.Click);
				pageNow++;
			}
		}
	}

	// 結果メッセージ
	private void ShowMessage(string message)
	{
		WindowManager.AddWindow(MessageWindow.CreateWindow(message, 30, CardStrings.GetString(CardStrings.ID.閉じる, CardGlobal.langage), null), true, Consts.CommonWindowOpenCloseTime);
	}

	// 「使用,…|不使用,…」を読む（カードIDの名前のみ、固定使用のカードは除く）
	private void SetText(string text)
	{
		useList.Clear();
		noUseList.Clear();
		// For null or empty text, both lists are left empty.
		if((text == null) || (text == string.Empty))
		{
			return;
		}

		string[] texts = text.Split('|');
		// Text before the first '|' is the use list, and any part after a second '|' is ignored.
		AddIdList(useList, texts[0]);
		if(texts.Length >= 2)
		{
			AddIdList(noUseList, texts[1]);
		}
	}

	private void AddIdList(List<Card.ID> list, string text)
	{
		foreach(string idText in text.Split(','))
		{
			Card.ID id = Card.ParseToID(idText);
			// A name is kept only if it equals the name of the id it parses to. Ids already in
			// either list are skipped, so in "A,A|A" card A ends up in the use list only.
			if((id.ToString() == idText) && !Card.IsConstCard(id) && !useList.Contains(id) && !noUseList.Contains(id))
			{
				list.Add(id);
			}
		}
	}

	// 「使用,…|不使用,…」を作る（どちらも無ければ空）
	private string GetText()
	{
		string useText = string.Empty;
		string noUseText = string.Empty;
		// The ids are read in enum order, so the text is sorted by id, not by the order of the
		// taps.
		for(Card.ID id = Card.ID.Start; id < Card.ID.Max; id++)
		{
			if(useList.Contains(id))
			{
				useText += ((useText == string.Empty) ? "" : ",") + id;
			}
			else if(noUseList.Contains(id))
			{
				noUseText += ((noUseText == string.Empty) ? "" : ",") + id;
			}
		}

		if((useText == string.Empty) && (noUseText == string.Empty))
		{
			return string.Empty;
		}
		// With only used cards the text ends in "|", for example "A,B|". With only unused cards it
		// starts with "|".
		return useText + "|" + noUseText;
	}
}
