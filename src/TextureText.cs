/*
 * Lays out and draws a piece of GUI text, optionally wrapped and cut to a fixed area, with a
 * color, a shadow color and one of several draw styles. Setters only store values. Apply compares
 * them with the snapshots taken at the last layout and calls ApplyForce only when something
 * changed. ApplyForce rebuilds the wrapped string textValueApply, the two GUIStyles and the cached
 * draw size. Draw reads those cached results, so a changed value shows only after Apply.
 */
using UnityEngine;
using System.Collections;

public class TextureText {
	private int iValue;
	private string textValue;
	private string textValueOld = null;
	private string textValueApply;
	private int textSize;
	private int textSizeOld = 0;
	private Color color;
	private Color colorOld;
	private Color colorShadow = Color.black;
	private Color colorShadowOld = Color.black;
	private Vector2 size;

	private Vector2 areaSize = new Vector2(0, 0);
	private Vector2 areaSizeOld = new Vector2(0, 0);

	GUIStyle guiStyleText = new GUIStyle();
	GUIStyle guiStyleTextShadow = new GUIStyle();

	private float screenWidth;
	private float screenHeight;
	
	/// <summary>
	/// The low four bits choose horizontal placement and the next four choose vertical placement.
	/// Each center sets both bits of its group, so Center is 51; 51 &amp; HMask gives HCenter (3)
	/// and 51 &amp; VMask gives VCenter (48).
	/// </summary>
	public enum TextAlign
	{
		Left = 1,
		Right = 2,
		HCenter = 3,
		HMask = 15,
		Top = 16,
		Bottom = 32,
		VCenter = 48,
		VMask = 240,
		
		Default = Left | Top,
		Center = HCenter | VCenter,
	}

    public enum Style
    {
        Normal,
        Bold,
        Shadow,
        BoldShadow,
        Outline,
        Outline2,
    }
	
	public TextureText(int iValue, int textSize, int red, int green, int blue, int alpha)
	{
		SetValue(iValue);
		SetTextSize(textSize);
		SetColor(red,green,blue,alpha);
		// textValueOld starts as null and SetValue never leaves textValue null, so this first
		// Apply always lays the text out.
		Apply();
	}
	public TextureText(string textValue, int textSize, int red, int green, int blue, int alpha)
	{
		SetValue(textValue);
		SetTextSize(textSize);
		SetColor(red,green,blue,alpha);
		Apply();
	}
	
	public TextureText(int iValue, int textSize, Color color)
	{
		SetValue(iValue);
		SetTextSize(textSize);
		SetColor(color);
		Apply();
	}
	
	public TextureText(string textValue, int textSize, Color color)
	{
		SetValue(textValue);
		SetTextSize(textSize);
		SetColor(color);
		Apply();
	}
	
	public void Apply()
	{
		bool isDiff = false;
		if (textValueOld != textValue) {
			textValueOld = textValue;
			isDiff = true;
		}
		if (textSizeOld != textSize) {
			textSizeOld = textSize;
			isDiff = true;
		}
		if (colorOld != color) {
			colorOld = color;
			isDiff = true;
		}
		if (colorShadowOld != colorShadow) {
			colorShadowOld = colorShadow;
			isDiff = true;
		}
		if (areaSizeOld != areaSize) {
			areaSizeOld = areaSize;
			isDiff = true;
		}
		
		if (isDiff == false) {
			return;
		}

        ApplyForce();
	}
    public void ApplyForce()
	{
		textValueApply = string.Empty;
		// A zero area width or height turns wrapping off, and the text is used as is.
		if (areaSize.x == 0 || areaSize.y == 0) {
			textValueApply = textValue;
		} else {
			string[] textArray = textValue.Split(new char[]{'\n'});
			float allDrawHeight = 0;
			var drawLines = new ArrayList();
			foreach (string text in textArray) {
				// Lines are kept while their summed height fits areaSize.y, and the first line
				// that overflows ends the layout. With a height of 50 and 20-unit lines, two lines
				// remain (40) and the third (60) is cut.
				if (allDrawHeight > areaSize.y) {
					break;
				}
				
				ArrayList splitLines = SplitTextByWidth(text, textSize, areaSize.x);
				// An empty result comes from a paragraph whose first character alone is too wide,
				// and it ends the layout at that paragraph.
				if (splitLines.Count == 0) {
					break;
				}
				foreach (string t in splitLines) {
					Vector2 drawSize = CalcDrawSize(t,textSize);
					allDrawHeight += drawSize.y;
					if (allDrawHeight > areaSize.y) {
						break;
					}
					drawLines.Add(t);
				}
			}
			
			for (int i = 0; i < drawLines.Count; i++) {
				string text = (string)drawLines[i];
				if (i < drawLines.Count-1) {
					textValueApply += text + "\n";
				} else {
					textValueApply += text;
				}
			}
		}
		
		guiStyleText.fontStyle = FontStyle.Normal;
		guiStyleText.font = GUIHelper.GetFont();
		// The font size is scaled by GUIHelper.drawSizeRatioFont, which CalcDrawSize divides back
		// out.
		guiStyleText.fontSize = (int)(textSize * GUIHelper.drawSizeRatioFont);
		guiStyleText.normal.textColor = color;
		
		guiStyleTextShadow.fontStyle = FontStyle.Normal;
		guiStyleTextShadow.font = GUIHelper.GetFont();
		guiStyleTextShadow.fontSize = (int)(textSize * GUIHelper.drawSizeRatioFont);
		guiStyleTextShadow.normal.textColor = colorShadow;

        size = CalcDrawSize(textValueApply, textSize);
	}
	
	public void Destroy()
	{
		
	}
	
	public void SetValue(int iValue)
	{
		this.iValue = iValue;
		textValue = iValue.ToString();
	}
	
	public void SetValue(string textValue)
	{
		this.iValue = 0;
		this.textValue = textValue==null?string.Empty:textValue;
	}
	
	/// <summary>
	/// Joins the entries with '\n' and treats null as empty. Each entry must be a string or null,
	/// since the foreach casts it to string.
	/// </summary>
	public void SetValue(object[] texts)
	{
		this.iValue = 0;
		this.textValue = string.Empty;
		string newLine = string.Empty;
		foreach (string text in texts) {
			this.textValue += newLine + (text==null?string.Empty:text);
			newLine = "\n";
		}
	}
	
	public void SetTextSize(int textSize)
	{
		this.textSize = textSize;
	}
	
	public int GetTextSize()
	{
		return textSize;
	}
	
	public Vector2 GetDrawSize()
	{
		// The size is recomputed from the last laid-out text, so values changed since the last
		// Apply are not reflected.
		size = CalcDrawSize(textValueApply, textSize);
		return size;
	}
	
	public void SetColor(int red, int green, int blue, int alpha)
	{
		color = ColorHelper.RGBA2Color(red,green,blue,alpha);
	}
	
	public void SetColor(Color color)
	{
		this.color = color;
	}
	
	public Color GetColor()
	{
		return color;
	}
	
	public void SetColorShadow(int red, int green, int blue, int alpha)
	{
		colorShadow = ColorHelper.RGBA2Color(red,green,blue,alpha);
	}
	
	public void SetColorShadow(Color color) 
	{
		colorShadow = color;
	}
	
	public Color GetColorShadow()
	{
		return colorShadow;
	}
	
	public void SetAreaSize(Vector2 areaSize)
	{
		this.areaSize = areaSize;
	}
	
	public int ToInt()
	{
		return iValue;
	}

	public override string ToString()
	{
		return textValueApply;
	}

	/// <summary>
	/// Sets the attention text and shadow colors, applies them and returns Outline for the caller
	/// to pass to Draw.
	/// </summary>
	public TextureText.Style GetStyleAttention()
	{
		guiStyleText.fontStyle = FontStyle.Bold;
		guiStyleTextShadow.fontStyle = FontStyle.Bold;
		SetColor(ColorHelper.RGBA2Color(255,22,50,255));
		SetColorShadow(ColorHelper.RGBA2Color(19,10,17,255));
		Apply();
		return TextureText.Style.Outline;
	}
	
	public TextureText.Style GetStyleBold()
	{
		Apply();
		return TextureText.Style.Outline;
	}
	
	public TextureText.Style GetStyleOutlineBold()
	{
		Apply();
		return TextureText.Style.Outline;
	}
	
	public TextureText.Style GetStyleBoldNormal()
	{
		Apply();
		return TextureText.Style.Bold;
	}
	
	public TextureText.Style GetStyleBoldAndItalic()
	{
		Apply();
		return TextureText.Style.Outline;
	}

	public void Draw(float x, float y)
	{
        Draw(x, y, TextAlign.Default, false, Style.Normal);
	}
	public void Draw(float x, float y, Style style)
	{
        Draw(x, y, TextAlign.Default, false, style);
	}
    public void Draw(float x, float y, TextAlign align)
    {
        Draw(x, y, align, false, Style.Normal);
    }

	public void Draw(float x, float y, TextAlign align, Style style)
	{
		Draw(x,y,align,false,style);
	}

	public void Draw(float x, float y, TextAlign align, bool isDisable)
    {
        Draw(x, y, align, isDisable, Style.Normal);
    }

	public void Draw(float x, float y, TextAlign align, bool isDisable, Style style )
	{
		// A change in screen size reinitialises GUIHelper's screen values and forces a relayout
		// even when no value changed. The first Draw always takes this path, because the stored
		// size starts at 0.
		if (screenWidth != Screen.width || screenHeight != Screen.height) {
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			GUIHelper.InitScreen();
            ApplyForce();
		}

		float drawX = x;
		float drawY = y;
		
		// Alignment moves the anchor by the cached size: Right puts x at the text's right edge and
		// HCenter at its middle, and the vertical bits do the same for y.
		if ((align & TextAlign.HMask) == TextAlign.Right) {
			drawX = x - size.x;
		} else if ((align & TextAlign.HMask) == TextAlign.HCenter) {
			drawX = x - (size.x/2);
		}
		if ((align & TextAlign.VMask) == TextAlign.Bottom) {
			drawY = y - size.y;
		} else if ((align & TextAlign.VMask) == TextAlign.VCenter) {
			drawY = y - (size.y/2);
		}
        if (style == Style.Bold) 
        {
            GUIHelper.LabelBold(new Vector2(drawX, drawY), textValueApply, textSize, color, isDisable);
        }
        else if (style == Style.Shadow) 
        {
            GUIHelper.LabelShadow(new Vector2(drawX, drawY), textValueApply, textSize, color, colorShadow, isDisable);
        }
        else if (style == Style.BoldShadow) 
        {
            GUIHelper.LabelBoldShadow(new Vector2(drawX, drawY), textValueApply, textSize, color, colorShadow, isDisable);
        }
        else if (style == Style.Outline) 
        {
            // Outline and Outline2 differ only in the boolean passed to GUIHelper.LabelOutline.
            GUIHelper.LabelOutline(new Vector2(drawX, drawY), textValueApply, textSize, color, colorShadow, GUIHelper.TextAlign.Default, false, isDisable);
        }
        else if (style == Style.Outline2) 
        {
            GUIHelper.LabelOutline(new Vector2(drawX, drawY), textValueApply, textSize, color, colorShadow, GUIHelper.TextAlign.Default, true, isDisable);
        }
		else
		{
			// The Normal style draws with guiStyleText into a rectangle that starts at the aligned
			// point and is sized like the screen area.
			Rect rect = GUIHelper.GetScreenAreaRect();
			GUIHelper.Label(new Rect(drawX, drawY, rect.width, rect.height), textValueApply, guiStyleText, isDisable);
		}
	}
	
	public static Vector2 CalcDrawSize(string text, int textSize) 
	{
        Vector2 size = GUIHelper.GetLabelSize(text, textSize);
		size = new Vector2((int)(size.x / GUIHelper.drawSizeRatioFont), (int)(size.y / GUIHelper.drawSizeRatioFont));
		return size;
	}
	
	public static ArrayList SplitTextByWidth(string text, int textSize, float width) 
	{
		var lines = new ArrayList();
		if (text == string.Empty) {
			lines.Add(text);
			return lines;
		}
		// Each '\n' line is split greedily. The prefix grows one character at a time until its
		// measured width reaches width, and the prefix without its last character becomes a line.
		// With width 30 and 10-unit characters, abcd gives ab then cd.
		string[] textArray = text.Split(new char[]{'\n'});
		foreach (string line in textArray) {
			string restText = line;
			if (restText == string.Empty) {
				lines.Add(string.Empty);
			}
			string restTextOld = null;
			while (restText.Length > 0) {
				// When the remaining text fits, fitText takes all of it but restText stays the
				// same, so the loop stops here on the next pass after adding it.
				if (restTextOld == restText) {
					break;
				}
				restTextOld = restText;
				string fitText = restText;
				for (int i = 1; i <= restText.Length; i++) {
                    string t = restText.Substring(0, i);
                    if (TextureText.CalcDrawSize(t,textSize).x >= width) {
						fitText = restText.Substring(0, i - 1);
						restText = restText.Substring(i - 1);
						break;
					}
				}
				// If even the first character reaches the width, nothing fits and the rest of that
				// line is dropped.
				if (fitText == string.Empty) {
					break;
				}
				lines.Add(fitText);
			}
		}
		
		return lines;
	}
}
