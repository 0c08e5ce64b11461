/*
 * Shows a modal dialog with a title message, a two-by-four grid of eight market-set buttons and a
 * close button. Pressing a set button records Select and that button's index; pressing the close
 * button records Close. Either press starts the close animation. When closing finishes, the window
 * destroys its background texture and passes the result and the index to the caller's handler.
 * CreateWindow builds the dialog centred in the window area.
 */
#define USE_LOG

using UnityEngine;

public class MarketSetSelectWindow : Window
{
	/// <summary>
	/// 処理結果
	/// </summary>
	public enum Result
	{
		Null,
		Select,
		Close,
	}

	/// <summary>
	/// Windowを閉じた後のハンドラ
	/// </summary>
	public delegate void OnCloseFinishHandler( Result result, int select );

	private Result result = Result.Null;
	private string message;
	private int messageFontSize;
	private OnCloseFinishHandler onCloseFinish;
	/// <summary>
	/// Stays -1 unless a set button was pressed, so the handler gets -1 after the close button.
	/// </summary>
	private int resultSelect = -1;

	public MarketSetSelectWindow( Rect rectOpen, Rect rectClose, Texture2D texWin,
		string message, int messageFontSize, OnCloseFinishHandler onCloseFinish )
		: base( rectOpen, rectClose, texWin )
	{
		EnableDarkScreen( Consts.CommonDarkScreenColor );

		this.message = message;
		this.messageFontSize = messageFontSize;
		this.onCloseFinish = onCloseFinish;
	}

	public static MarketSetSelectWindow CreateWindow( string message, int messageFontSize, OnCloseFinishHandler onCloseFinish )
	{
		// The window owns this texture and destroys it in OnCloseFinish.
		Texture2D texWin = TextureHelper.CreateColorTexture( CardConsts.ColorWindowBack );
		if ( texWin != null )
		{
			// ウィンドウ表示サイズを設定する
			float messageW = 650.0f;
			float messageH = 550.0f;

			Rect rectBase = GUIHelper.GetWindowAreaRect();

			Rect rectOpen = new Rect( rectBase.x + ( ( rectBase.width - messageW ) / 2.0f ), 
										rectBase.y + ( ( rectBase.height - messageH ) / 2.0f ), messageW, messageH );
			// A 10x10 square at the centre of the area, from which the window opens and into which
			// it closes.
			Rect rectClose = new Rect( 
				rectBase.x + ( ( rectBase.width - 10.0f ) / 2.0f ), 
		        rectBase.y + ( ( rectBase.height - 10.0f ) / 2.0f ),
				10.0f, 10.0f );

			MarketSetSelectWindow win = new MarketSetSelectWindow( rectOpen, rectClose, texWin, message, messageFontSize, onCloseFinish );

			return win;
		}

		DebugUtils.Log( message + " texture null\n" );
		return null;
	}

	public override void OnCloseFinish()
	{
		base.OnCloseFinish();

		// テクスチャも削除
		if ( texWin != null )
		{
			GameObject.Destroy( texWin );
			texWin = null;
		}

		// 処理継続
		if ( onCloseFinish != null )
		{
			// Called after the texture is released; the result is still Null if the window was
			// closed without either button.
			onCloseFinish( result, resultSelect );
		}
	}

	public override void Update()
	{
		base.Update();
	}

	public override void Draw()
	{
		base.Draw();

		// 枠線
		GUIHelper.DrawRect( rectNow, Color.black, 3.0f );

		// Buttons only react once the window is fully open, so no clicks land during the
		// animation.
		if ( isOpen == true && isOpenCloseFinish == true )
		{
			// タイトル文字
			float titleX = rectNow.x + ( rectNow.width / 2.0f );
			float titleY = rectNow.y + 40.0f;
			GUIHelper.LabelOutline( new Vector2( titleX, titleY ), message, messageFontSize,
				CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center, false, false );

			// まず８つの収録セットボタン
			float buttonW = 300f;
			float buttonH = 80f;
			float buttonMargin = 10f;

			// The left column starts buttonW plus half the margin left of centre, which centres
			// both columns and their 10 px gap; for width 650 it sits 20 px in from the left edge.
			float bx = rectNow.x + ( rectNow.width / 2.0f ) - buttonW - ( buttonMargin / 2.0f );
			float by = rectNow.y + 80;

			for( int x = 0; x < 2; x++ )
			{
				for( int y = 0; y < 4; y++ )
				{
					// Indices run left to right, then top to bottom; for example, row 1 and column
					// 1 give 1*2+1 = 3, and the indices cover 0 to 7.
					int no = y * 2 + x;
					string name = CardGlobal.GetMarketSetName( no );
					// Neighbouring buttons alternate between the two back colours in a
					// checkerboard.
					if ( GUIHelper.Button( new Rect( bx + ( x * ( buttonW + buttonMargin ) ), by + ( y * ( buttonH + buttonMargin ) ), buttonW, buttonH ), name, ( x + y ) % 2 == 0 ? CardConsts.ColorButtonBack : CardConsts.ColorButtonBack2, CardConsts.ColorButtonText ) )
					{
						SE.Play( SE.ID.MenuOK );
						result = Result.Select;
						resultSelect = no;
						Close( Consts.CommonWindowOpenCloseTime );
					}
				}
			}

			// 最後に閉じるボタン
			buttonW = 300f;
			buttonH = 80f;

			bx = rectNow.x + ( rectNow.width - buttonW ) / 2.0f;
			by = rectNow.y + rectNow.height - buttonH - 20;

			// Centred horizontally, 20 px above the bottom edge; with a height of 550 it starts 20
			// px below the grid's last row.
			if ( GUIHelper.Button( new Rect( bx, by, buttonW, buttonH ), CardStrings.GetString( CardStrings.ID.閉じる, CardGlobal.langage ), CardConsts.ColorButtonBack, CardConsts.ColorButtonText ) )
			{
				SE.Play( SE.ID.MenuDisable );
				result = Result.Close;
				Close( Consts.CommonWindowOpenCloseTime );
			}
		}
	}
}
