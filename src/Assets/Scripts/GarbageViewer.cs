/*
 * Draws a read-only, full-screen list of cards in a six-column grid, with a scrollbar, a heading
 * with the name and card count, and a back button. Init sets the list and resets scrolling, and
 * Open and Close toggle visibility. Draw, called each GUI frame, does nothing unless the view is
 * open and a list is set. GetInstance hands out one shared instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 捨て山ビュワー(捨て山のカードを一覧で見る)
/// </summary>
public class GarbageViewer
{
	private const int	COLUMN_NUM				= 6;
	private const float	CARD_TO_CARD_MARGIN_X	= 5f;
	private const float	CARD_TO_CARD_MARGIN_Y	= 5f;
	private const float	LIST_X					= 20f;
	private const float	LIST_Y					= 80f;
	private const float	BUTTON_WIDTH			= 200f;
	private const float	BUTTON_HEIGHT			= 100f;
	private const float	BUTTON_MARGIN			= 20f;

	private static GarbageViewer	mInstance;

	private bool		isOpen;
	private string		name = string.Empty;
	private List<Card>	cardList;			// 捨て山のリスト(読むだけ、動かさない)
	private float		sbarValue;

	public GarbageViewer()
	{
	}

	public static GarbageViewer GetInstance()
	{
		if(mInstance == null){
			mInstance = new GarbageViewer();
		}
		return(mInstance);
	}

	public void Init(string _name, List<Card> _cardList)
	{
		name = _name;
		cardList = _cardList;
		// Starting a new list at the top keeps an old scroll offset from hiding its first rows.
		sbarValue = 0f;
	}

	// 引数は見るだけの (null,false,null) でしか呼ばれない
	public void Open(object onSelect, bool isSelect, object onClose)
	{
		isOpen = true;
	}

	public void Close()
	{
		isOpen = false;
	}

	public bool IsOpen()
	{
		return(isOpen);
	}

	public void Update()
	{
	}

	public void Draw()
	{
		if(isOpen == false || cardList == null){
			return;
		}

		// 背景を塗りつぶして、下のボタンを押させない
		Rect srect = GUIHelper.GetScreenAreaRect();
		GUIHelper.FillRect(srect, new Color(0, 0, 0, 0.5f));
		GUIHelper.Button(srect);

		// カード一覧(位置はカードに書き込まない)
		float cardW = CardImageManager.GARBAGE_VIEW_SIZE_WIDTH;
		float cardH = CardImageManager.GARBAGE_VIEW_SIZE_HEIGHT;
		for(int i=0;i<cardList.Count;i++){
			Card card = cardList[i];
			// Card 7 lands in column 7 % 6 = 1 and row 7 / 6 = 1; every row is shifted up by the
			// scroll offset.
			float x = LIST_X + (i % COLUMN_NUM) * (cardW + CARD_TO_CARD_MARGIN_X);
			float y = LIST_Y - sbarValue + (i / COLUMN_NUM) * (cardH + CARD_TO_CARD_MARGIN_Y);
			bool isLongDown;
			CardImageManager.DrawCard(CardImageManager.ImageType.Middle, card.id, x, y, cardW, cardH, 0f, 0f, false, Color.red, 0, 1f, out isLongDown);
		}

		// 画面に入りきらない時はスクロールバー
		int row = (cardList.Count + COLUMN_NUM - 1) / COLUMN_NUM;
		float listH = row * (cardH + CARD_TO_CARD_MARGIN_Y);
		float scrH = srect.height - LIST_Y - 10f;
		// The scrollbar appears only when the grid is taller than the space below LIST_Y. Its
		// value runs from 0 to the grid height, with the visible height as its size, so a short
		// list stays at the offset Init set.
		if(scrH < listH){
			sbarValue = GUIHelper.VerticalScrollbar(new Rect(LIST_X + (cardW + CARD_TO_CARD_MARGIN_X) * COLUMN_NUM + 10f, LIST_Y, 40f, scrH), sbarValue, scrH, 0f, listH);
		}

		// 名前と枚数
		GUIHelper.LabelOutline(new Vector2(LIST_X, 20f), name + " " + cardList.Count + CardStrings.GetString(CardStrings.ID.枚, CardGlobal.langage), 40, Color.white, Color.black, GUIHelper.TextAlign.Left);

		int fontSize = 30;
		// English strings get a smaller font on the back button.
		if(CardGlobal.langage == CardLangage.English){
			fontSize = 24;
		}
		if(GUIHelper.Button(new Rect(srect.width - BUTTON_MARGIN - BUTTON_WIDTH, srect.height - BUTTON_MARGIN - BUTTON_HEIGHT, BUTTON_WIDTH, BUTTON_HEIGHT), CardStrings.GetString(CardStrings.ID.戻る, CardGlobal.langage), CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, fontSize, 3f)){
			SE.Play(SE.ID.MenuDisable);
			Close();
		}
	}
}
