/*
 * Shows every card as a paged grid of four columns by two rows, with page buttons, a page counter
 * and a button back to the menu. pageNow is the page picked with the buttons, and pageScroll eases
 * toward it in UpdateScreen. DrawCards shifts every card by its page's offset minus pageScroll,
 * which makes the pages slide. Middle-size images are loaded only for the current page and its
 * neighbours, reloaded on each page change and destroyed on release. Clicking a card fills the
 * shared CardViewer, which this screen updates and draws each frame.
 */
using UnityEngine;

public class AlbumScreen : BaseScreen
{
	private const int CARD_NUM_X = 4;
	private const int CARD_NUM_Y = 2;
	private const int CARD_NUM_BY_PAGE = CARD_NUM_X * CARD_NUM_Y;

	private const float CARD_W = 220;
	private const float CARD_H = 308;

	private int pageNow;
	private float pageScroll;
	/// <summary>
	/// Rounded down by integer division. With 40 card IDs, for example, this gives 5 pages, and
	/// page indices run from 0 to PAGE_MAX - 1.
	/// </summary>
	private readonly int PAGE_MAX = (int)Card.ID.Max / CARD_NUM_BY_PAGE;

	private float offsetByCardX = 5;
	private float offsetByCardY = 5;
	private float offsetX = 20;
	private float offsetY = 20;

	protected override void InitScreen()
	{
		CardTextureManager.Init();
		LoadImageByPage(pageNow);
	}

	protected override void ReleaseScreen()
	{
		CardImageManager.DestroyMiddleImage();
	}

	protected override void UpdateScreen()
	{

		Rect screenRect = GUIHelper.GetScreenAreaRect();

		float scrollTarget = pageNow * screenRect.width;
		float scrollRate = 10 * Time.deltaTime;
		// pageScroll moves toward pageNow times the screen width. At 60 fps the rate is about 0.17
		// per frame, and a long frame is capped at 0.9.
		scrollRate = scrollRate > 0.9f ? 0.9f : scrollRate;
		pageScroll = FloatHelper.Lerp(pageScroll, scrollTarget, scrollRate, screenRect.width / 100);

		CardViewer.GetInstance().Update();
	}

	protected override void DrawScreen()
	{

		Rect screenRect = GUIHelper.GetScreenAreaRect();
		GUIHelper.DrawTexture(screenRect, CardTextureManager.GetBackTexture());

		//カード描画
		DrawCards();

		//ほんで下中央にページ番号描くと良い感じ
		string msg = "" + (pageNow + 1) + "/" + PAGE_MAX;
		GUIHelper.LabelOutline(new Vector2(screenRect.center.x, screenRect.height - 48), msg, 36, Color.white, Color.black, GUIHelper.TextAlign.Center);

		//ボタンは左と右と上
		float buttonWidth = 160;
		float buttonHeight = 100;

		//最初だったらdisable形にすると良いね
		if (0 < pageNow) {
			//左は、下よせで良いかなー　その方がページ送り感増える(感
			//ま、画面下から一枚分で
			float px = screenRect.center.x - CARD_W * 2 - offsetByCardX * 1 - offsetX - buttonWidth;
			// The back button sits left of the grid's left edge, with an offsetX gap, and rests on
			// the bottom of the screen. It is hidden on the first page.
			float py = screenRect.yMax - buttonHeight - offsetY;
			if (GUIHelper.Button(new Rect(px, py, buttonWidth, buttonHeight),
				"<<", CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 26)) {
				SE.Play(SE.ID.Click);
				pageNow--;
				LoadImageByPage(pageNow);
			}
		}

		//最後だったらdisable
		if (pageNow < PAGE_MAX - 1) {
			//右
			float px = screenRect.center.x + CARD_W * 2 + offsetByCardX * 1 + offsetX;
			// Mirrors the back button on the right side of the grid. It is hidden on the last
			// page, PAGE_MAX - 1.
			float py = screenRect.yMax - buttonHeight - offsetY;
			if (GUIHelper.Button(new Rect(px, py, buttonWidth, buttonHeight),
				">>", CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 26)) {
				SE.Play(SE.ID.Click);
				pageNow++;
				LoadImageByPage(pageNow);
			}
		}

		//終了
		float buttonMenuWidth = 200;
		float buttonMenuHeight = 100;
		if (GUIHelper.Button(new Rect(screenRect.width - (buttonMenuWidth + offsetX) * 1, offsetY + (buttonMenuHeight + offsetY / 2) * 0, buttonMenuWidth, buttonMenuHeight), CardStrings.GetString(CardStrings.ID.メニューへ, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText, 28)) {
			SE.Play(SE.ID.MenuDisable);
			ApplicationHelper.LoadLevelWithEffect("Menu");
		}

		CardViewer.GetInstance().Draw();

	}

	private void DrawCards()
	{
		Rect screenRect = GUIHelper.GetScreenAreaRect();

		for (Card.ID id = Card.ID.Start; id < Card.ID.Max; id++) {
			int idInt = (int)id;
			// Maps an ID to its grid slot. For example, ID 13 is on page 1, slot 5, which gives
			// column 1 and row 1.
			int page = idInt / (CARD_NUM_BY_PAGE);
			int locIntX = (idInt % (CARD_NUM_BY_PAGE)) % CARD_NUM_X;
			int locIntY = (idInt % (CARD_NUM_BY_PAGE)) / CARD_NUM_X;

			// The grid is four 220-wide cards with 5-pixel gaps, centred on the screen. Each page
			// lies one screen width further right, so subtracting pageScroll brings page pageNow
			// into view once scrolling settles.
			float px = screenRect.center.x - CARD_W * 2 - offsetByCardX * 1 + locIntX * (CARD_W + offsetByCardX) + page * screenRect.width - pageScroll;
			// Two rows of 308-high cards are centred vertically, and the second row starts 313
			// pixels below the first.
			float py = screenRect.center.y - CARD_H - offsetByCardY * 0 + locIntY * (CARD_H + offsetByCardY);

			bool hit = false;

			// Cards on every page are drawn each frame, not only those on the visible page. A
			// click opens the viewer with a newly created card for that ID in the current
			// language.
			if (CardImageManager.DrawCard(CardImageManager.ImageType.Middle, id, px, py, CARD_W, CARD_H, 0, 0f, false, Color.red, 1, 1.0f, out hit)) {
				SE.Play(SE.ID.Click);
				//カードビュワー
				CardViewer viewer = CardViewer.GetInstance();
				//コストと効果で分類
				viewer.type = CardViewer.Type.Normal;
				viewer.card = CardFactory.CreateCard(id, CardGlobal.langage);
				viewer.isOpen = true;
			}
		}

	}

	private void LoadImageByPage(int pageNo)
	{
		// The previous set is dropped first, so only the cards of at most three pages stay loaded.
		CardImageManager.DestroyMiddleImage();
		System.Collections.Generic.List<Card.ID> idList = new System.Collections.Generic.List<Card.ID>();

		int pageRange = 1;//ページ数
		int startPageNo = pageNo - pageRange;
		int endPageNo = pageNo + pageRange;

		if (startPageNo < 0) {
			startPageNo = 0;
		}
		// Clamps the range at both ends. On page 0 of five pages, pages 0 and 1 are loaded, which
		// is IDs 0 to 15.
		if (endPageNo > PAGE_MAX - 1) {
			endPageNo = PAGE_MAX - 1;
		}
		for (Card.ID id = (Card.ID)(startPageNo * (CARD_NUM_BY_PAGE)); id <= (Card.ID)(endPageNo * (CARD_NUM_BY_PAGE) + CARD_NUM_BY_PAGE - 1); id++) {
			idList.Add(id);
		}

		CardImageManager.InitMiddleImage(idList);
	}
}
