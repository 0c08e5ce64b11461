/*
 * Shows a modal prompt with a text field and Decide and Cancel buttons on top of Window.
 * CreateWindow makes a new solid-colour 500 by 250 window texture and centres it. The constructor
 * darkens the screen, creates a black texture for the field background and a TextureText holding
 * the initial text. Draw passes that TextureText to GUIHelper.TextField each frame once the window
 * is fully open, and either button stores a Result and starts closing. OnCloseFinish destroys the
 * textures this window created and hands the handler the result and the TextureText's final
 * string.
 */
using UnityEngine;

public class TextInputWindow : Window
{
	public delegate void OnCloseFinishHandler (Result result, string text);
	
	
	
	public enum Result
	{
		Null,
		Decide,
		Close,
	}
	
	
	
	/// <summary>
	/// This stays Null unless a button sets it before the window closes, so the handler can receive
	/// Null.
	/// </summary>
	private Result result = Result.Null;
	private TextureText resultText;
	private string message = "";
	private int messageFontSize = 30;
	private int maxTextLength = 12;
	
	private Texture2D texTextFieldBack;
	
	private OnCloseFinishHandler onCloseFinish;


	public TextInputWindow (Rect rectOpen, Rect rectClose, Texture2D texWin, string message, int messageFontSize, string initText, int maxTextLength, OnCloseFinishHandler onCloseFinish)
		: base (rectOpen, rectClose, texWin)
	{
		// 画面全体を暗くする
		EnableDarkScreen (Consts.CommonDarkScreenColor);
		
		
		this.message = message;
		this.messageFontSize = messageFontSize;
		
		texTextFieldBack = TextureHelper.CreateColorTexture (Color.black);
		
		// The field text always uses size 30, whatever messageFontSize is.
		resultText = new TextureText (initText, 30, Color.white);
		resultText.SetColorShadow (Color.black);
		resultText.Apply ();

		this.maxTextLength = maxTextLength;

		this.onCloseFinish = onCloseFinish;
	}

	public static new TextInputWindow CreateWindow (string message, int messageFontSize, string initText, int maxTextLength, OnCloseFinishHandler onCloseFinish)
	{
		// A fresh texture is made for each window. OnCloseFinish destroys it, so it is never
		// shared between windows.
		Texture2D tex = TextureHelper.CreateColorTexture (CardConsts.ColorWindowBack);

		if (tex != null)
		{
			float width		= 500f;
			float height	= 250f;
			
			Rect window = GUIHelper.GetWindowAreaRect ();

			Rect rectOpen	= new Rect (window.x + (window.width - width) / 2f, window.y + (window.height - height) / 2f, width, height);
			Rect rectClose	= new Rect (window.x + (window.width - 10f) / 2f, window.y + (window.height - 10f) / 2f, 10f, 10f);
			
			TextInputWindow textInputWindow = new TextInputWindow (rectOpen, rectClose, tex, message, messageFontSize, initText, maxTextLength, onCloseFinish);
		
			return textInputWindow;
		}
		else
		{
			DebugUtils.Log (message + " texture null\n");
		}

		return null;
	}
	
	public override void OnCloseFinish ()
	{
		base.OnCloseFinish ();
		
		// texWin is destroyed here because CreateWindow made it for this window alone.
		// MessageWindow and YesNoWindow use the shared window texture and do not destroy it.
		if (texWin != null)
		{
			Object.Destroy (texWin);
			texWin = null;
		}

		if (texTextFieldBack != null)
		{
			Object.Destroy (texTextFieldBack);
			texTextFieldBack = null;
		}

		// コールバックを呼ぶ
		if (onCloseFinish != null)
		{
			// The text is passed for Cancel too, so the handler must check the result before using
			// the string.
			onCloseFinish (result, resultText.ToString ());
		}
	}

	public override void Update ()
	{
		base.Update ();
	}
	
	public override void Draw ()
	{
		base.Draw ();
		
		// The 3-unit black border is drawn every frame, including while the window animates open
		// or closed.
		GUIHelper.DrawRect (rectNow, Color.black, 3);
		
		if (isOpen && isOpenCloseFinish)
		{
			// メッセージ
			float messageX = rectNow.x + rectNow.width / 2f;
			float messageY = rectNow.y + 40f;
			
			GUIHelper.LabelOutline (new Vector2 (messageX, messageY), message, messageFontSize, CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Center, false, false);
			
			float widthTextField = 300f;
			float heightTextField = 60f;
			
			float xTextField = rectNow.x + rectNow.width / 2f - widthTextField / 2f;
			float yTextField = rectNow.y + 80f;
			
			// maxTextLength limits what the field accepts. A value shorter than initText does not
			// cut the initial text, because that text was set in the constructor.
			GUIHelper.TextField (new Rect (xTextField, yTextField, widthTextField, heightTextField), resultText.ToString (), maxTextLength, true, texTextFieldBack, resultText, 1);
			
			
			// Decideボタン
			float widthButton	= 220f;
			float heightButton	= 80f;
			
			float gap = 10f;

			// The two 220-wide buttons and their 10-unit gap are centred as a pair. In the
			// 500-wide window the left one starts at x + 25 and the right one at x + 255, ending
			// at x + 475.
			float xButton = rectNow.x + (rectNow.width - widthButton * 2f - gap) / 2f;
			float yButton = rectNow.y + rectNow.height - heightButton - 20f;
			
			if (GUIHelper.Button (new Rect (xButton, yButton, widthButton, heightButton), CardStrings.GetString (CardStrings.ID.決定, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
			{
				SE.Play (SE.ID.MenuOK);
				
				result = Result.Decide;
				
				Close (Consts.CommonWindowOpenCloseTime);
			}
			
			// Closeボタン
			float widthButton2	= 220f;
			float heightButton2	= 80f;
			
			float gap2 = 10f;

			// Multiplying by 1 shifts this button one slot, a button width plus the gap, to the
			// right of the Decide button.
			float xButton2 = rectNow.x + (rectNow.width - widthButton2 * 2f - gap2) / 2f + (widthButton2 + gap2) * 1;
			float yButton2 = rectNow.y + rectNow.height - heightButton2 - 20f;
			
			if (GUIHelper.Button (new Rect (xButton2, yButton2, widthButton2, heightButton2), CardStrings.GetString (CardStrings.ID.キャンセル, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
			{
				SE.Play (SE.ID.MenuDisable);
				
				result = Result.Close;
				
				Close (Consts.CommonWindowOpenCloseTime);
			}
		}
	}
}
