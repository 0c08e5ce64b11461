/*
 * Shows a modal message with Yes and No buttons on top of Window. CreateWindow centres a window
 * sized from the shared window texture. The constructor darkens the screen, cuts the message to
 * 512 characters and renders it into a TextureText. Draw shows the buttons and text only once the
 * window is fully open. Either button plays its own sound, stores Yes or No and starts closing.
 * When closing ends, OnCloseFinish frees the text and passes the stored result to the handler.
 */
#define USE_LOG

using UnityEngine;


public class YesNoWindow : Window
{
	public delegate void OnCloseFinishHandler (Result result);
	private OnCloseFinishHandler onCloseFinish;
	
	
	
	public enum Result
	{
		Null,
		Yes,
		No,
	}
	
	/// <summary>
	/// This stays Null if the window closes without either button being pressed, and the handler
	/// receives that Null.
	/// </summary>
	private Result result = Result.Null;
	
	private const int MaxTextLength = 512;
	private TextureText ttMessage;

	private string yesButtonText;
	private string noButtonText;
	

	public YesNoWindow (Rect rectOpen, Rect rectClose, Texture2D texWin, string message, int messageFontSize, string yesButtonText, string noButtonText, OnCloseFinishHandler onCloseFinish)
		: base (rectOpen, rectClose, texWin)
	{
		// The message must not be null. A 600-character message keeps its first 512 characters,
		// and shorter ones are kept whole.
		message = message.Substring (0, Mathf.Min (message.Length, MaxTextLength));
		
		// 画面全体を暗くする
		EnableDarkScreen (Consts.CommonDarkScreenColor);


		ttMessage = new TextureText (message, messageFontSize, CardConsts.ColorWindowText);
		// The text area spans the window width and leaves 60 units of its height outside the area.
		ttMessage.SetAreaSize (new Vector2 (rectOpen.width, rectOpen.height - 60f));
		ttMessage.Apply ();

		this.yesButtonText = yesButtonText;
		this.noButtonText = noButtonText;
		
		this.onCloseFinish = onCloseFinish;
	}

	/// <summary>
	/// Logs and returns null when the shared window texture is not loaded.
	/// </summary>
	public static new YesNoWindow CreateWindow (string message, int messageFontSize, string yesButtonText, string noButtonText, OnCloseFinishHandler onCloseFinish)
	{
		Texture2D tex = CardTextureManager.texWindow;

		if (tex != null)
		{
			float width		= TextureHelper.GetTextureWidth (tex);
			float height	= TextureHelper.GetTextureHeight (tex);

			Rect window = GUIHelper.GetWindowAreaRect ();

			Rect rectOpen	= new Rect (window.x + (window.width - width) / 2f, window.y + (window.height - height) / 2f, width, height);
			// The 10 by 10 close rect shares the centre of the open rect.
			Rect rectClose	= new Rect (window.x + (window.width - 10f) / 2f, window.y + (window.height - 10f) / 2f, 10f, 10f);

			YesNoWindow yesNoWindow = new YesNoWindow (rectOpen, rectClose, tex, message, messageFontSize, yesButtonText, noButtonText, onCloseFinish);
		
			return yesNoWindow;
		}
		else
		{
			DebugUtils.Log (message + " texture null\n");
		}

		return null;
	}

	public override void OnCloseFinish ()
	{
		// The text is freed before the handler runs, so the handler sees this window already
		// released.
		base.OnCloseFinish ();
		
		if (ttMessage != null)
		{
			ttMessage.Destroy ();
			ttMessage = null;
		}

		// コールバックを呼ぶ
		if (onCloseFinish != null)
		{
			onCloseFinish (result);
		}
	}

	public override void Update ()
	{
		base.Update ();
	}
	
	public override void Draw ()
	{
		base.Draw ();
		
		if (isOpen && isOpenCloseFinish)
		{
			// Yesボタン
			float widthButton	= 200f;
			float heightButton	= 80f;
			
			// The two 200-wide buttons sit symmetrically around the window's centre with a 20-unit
			// gap. In a 600-wide window the Yes button spans x + 90 to x + 290 and the No button x
			// + 310 to x + 510.
			float xButton = rectNow.x + rectNow.width / 2f - widthButton - 10f;
			float yButton = rectNow.y + rectNow.height - heightButton - 20f;
			
			if (GUIHelper.Button (new Rect (xButton, yButton, widthButton, heightButton), yesButtonText, CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
			{
				SE.Play (SE.ID.MenuOK);
				
				result = Result.Yes;
				
				Close (Consts.CommonWindowOpenCloseTime);
			}
			
			// Noボタン
			float widthButton2	= 200f;
			float heightButton2	= 80f;
			
			float xButton2 = rectNow.x + rectNow.width / 2f + 10f;
			float yButton2 = rectNow.y + rectNow.height - heightButton2 - 20f;
			
			// The No button uses ColorButtonBack2 and the MenuDisable sound, which set it apart
			// from Yes.
			if (GUIHelper.Button (new Rect (xButton2, yButton2, widthButton2, heightButton2), noButtonText, CardConsts.ColorButtonBack2, CardConsts.ColorButtonText))
			{
				SE.Play (SE.ID.MenuDisable);
				
				result = Result.No;
				
				Close (Consts.CommonWindowOpenCloseTime);
			}
			
			
			float x = rectNow.x + rectNow.width / 2f;
			float y = rectNow.y + 30f;
			
			ttMessage.Draw (x, y, TextureText.TextAlign.HCenter, TextureText.Style.Outline);
		}
	}
}
