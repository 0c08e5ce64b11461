/*
 * Provides texture utilities: a size table loaded from a text resource that can override a
 * texture's reported width and height, pixel copies from a texture region into another texture or
 * into an int pixel buffer, and creation of single-color textures. Init fills textureSizeTable
 * once. Until it has run, or when a name is not listed, GetTextureWidth and GetTextureHeight fall
 * back to the texture's real size. Both copy methods clip the source rectangle against the source
 * and destination bounds and then copy pixel by pixel, with rectangle coordinates measured from
 * the top.
 */
using UnityEngine;
using System.Collections;

public class TextureHelper : MonoBehaviour
{
	const string uvTxtResourceName = "UV/uvTextures";
	
	class Size
	{
		public int width;
		public int height;
		
		public Size(int w, int h)
		{
			width = w;
			height = h;
		}
	}
	
	/// <summary>
	/// Maps a texture name to the Size read from the resource; the first field of each line is the
	/// name.
	/// </summary>
	static Hashtable textureSizeTable = new Hashtable();
	
	static bool isInit = false;
	public static void Init()
	{
		if (isInit) {
			return;
		}
		isInit = true;
		
		// Lines are split on CRLF and read as name,width,height. Empty lines and lines without
		// exactly three fields are skipped, and a non-numeric size makes int.Parse throw.
		TextAsset txt = (TextAsset)Resources.Load(uvTxtResourceName);
		string[] strs = { "\r\n" };
		string[] uvTextures = txt.text.Split(strs, System.StringSplitOptions.None);
		foreach(string uv in uvTextures){
			if (uv == null || uv == string.Empty) {
				continue;
			}
			string[] texRect = uv.Split(',');
			if (texRect.Length == 3) {
				textureSizeTable[texRect[0]] = new Size(int.Parse(texRect[1]),int.Parse(texRect[2]));
			}
		}
	}
	
	public static int GetTextureWidth(Texture2D image)
	{
		if (image == null) {
			return 0;
		}
		
		// The lookup uses image.name, so two textures with the same name get the same listed size.
		if (textureSizeTable.Contains(image.name)) {
			Size size = (Size)textureSizeTable[image.name];
			return size.width;
		} else {
			return image.width;
		}
	}
	
	public static int GetTextureHeight(Texture2D image)
	{
		if (image == null) {
			return 0;
		}
		
		if (textureSizeTable.Contains(image.name)) {
			Size size = (Size)textureSizeTable[image.name];
			return size.height;
		} else {
			return image.height;
		}
	}
    
    public static void DrawTextureToTexture(Texture2D texSrc, Texture2D texDst, Rect rectSrc, int dstLeft, int dstTop) 
    {
        if (rectSrc.width <= 0) {
            return;
        }
        if (rectSrc.height <= 0) {
            return;
        }
        
        //-- クリッピング --
        float rectSrcLeft = rectSrc.x;
        float rectSrcRight = rectSrc.x+rectSrc.width;
        float rectSrcTop = rectSrc.y;
        float rectSrcBottom = rectSrc.y+rectSrc.height;
        // Source clipping keeps the rectangle inside texSrc; y grows downward from the top row.
        if (rectSrcLeft < 0) {
            rectSrcLeft = 0;
        }
        if (rectSrcRight > texSrc.width) {
            rectSrcRight = texSrc.width;
        }
        if (rectSrcTop < 0) {
            rectSrcTop = 0;
        }
        if (rectSrcBottom > texSrc.height) {
            rectSrcBottom = texSrc.height;
        }
        
        float rectDstLeft = dstLeft;
        float rectDstRight = dstLeft + rectSrc.width;
        float rectDstTop = dstTop;
        float rectDstBottom = dstTop + rectSrc.height;
        // A negative destination origin moves the source start by the same amount, so pixels that
        // would land off the left or top edge are skipped. For dstLeft = -5, the copy starts 5
        // columns further into the source and lands at column 0.
        if (rectDstLeft < 0) {
            rectSrcLeft -= rectDstLeft;
            rectDstLeft = 0;
        }
        if (rectDstRight > texDst.width) {
            rectDstRight = texDst.width;
        }
        if (rectDstTop < 0) {
            rectSrcTop -= rectDstTop;
            rectDstTop = 0;
        }
        if (rectDstBottom > texDst.height) {
            rectDstBottom = texDst.height;
        }
        
        float srcWidth = rectSrcRight - rectSrcLeft;
        float srcHeight = rectSrcBottom - rectSrcTop;
        float dstWidth = rectDstRight - rectDstLeft;
        float dstHeight = rectDstBottom - rectDstTop;
        
        // The copied size is the smaller of the clipped source and clipped destination extents,
        // truncated to whole pixels.
        int width = (int)srcWidth;
        if (srcWidth > dstWidth) {
            width = (int)dstWidth;
        }
        int height = (int)srcHeight;
        if (srcHeight > dstHeight) {
            height = (int)dstHeight;
        }
        
		Color[] pixelsSrc = texSrc.GetPixels();
		Color[] pixelsDst = texDst.GetPixels();
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				// GetPixels returns rows starting at the bottom, so the top-based row is flipped:
				// in a 64-pixel-high source, rectangle row 0 reads array row 63.
				int indexSrc = (int)(rectSrcLeft + x) + (int)((texSrc.height-1)-(rectSrcTop + y))*texSrc.width;
				int indexDst = (int)(rectDstLeft + x) + (int)((texDst.height-1)-(rectDstTop + y))*texDst.width;
                pixelsDst[indexDst] = pixelsSrc[indexSrc];
			}
		}
        // Only SetPixels is called here, so the texture's GPU copy changes only once the caller
        // calls Apply.
        texDst.SetPixels(pixelsDst);
    }
	public static void DrawTextureToPixels(Texture2D texSrc, ref int[] pixelsDst, int pixelsW, int pixelsH, Rect rectSrc, int dstLeft, int dstTop) 
    {
        if (rectSrc.width <= 0) {
            return;
        }
        if (rectSrc.height <= 0) {
            return;
        }
        
        //-- クリッピング --
        float rectSrcLeft = rectSrc.x;
        float rectSrcRight = rectSrc.x+rectSrc.width;
        float rectSrcTop = rectSrc.y;
        float rectSrcBottom = rectSrc.y+rectSrc.height;
        if (rectSrcLeft < 0) {
            rectSrcLeft = 0;
        }
        if (rectSrcRight > texSrc.width) {
            rectSrcRight = texSrc.width;
        }
        if (rectSrcTop < 0) {
            rectSrcTop = 0;
        }
        if (rectSrcBottom > texSrc.height) {
            rectSrcBottom = texSrc.height;
        }
        
        float rectDstLeft = dstLeft;
        float rectDstRight = dstLeft + rectSrc.width;
        float rectDstTop = dstTop;
        float rectDstBottom = dstTop + rectSrc.height;
        if (rectDstLeft < 0) {
            rectSrcLeft -= rectDstLeft;
            rectDstLeft = 0;
        }
        if (rectDstRight > pixelsW) {
            rectDstRight = pixelsW;
        }
        if (rectDstTop < 0) {
            rectSrcTop -= rectDstTop;
            rectDstTop = 0;
        }
        if (rectDstBottom > pixelsH) {
            rectDstBottom = pixelsH;
        }
        
        float srcWidth = rectSrcRight - rectSrcLeft;
        float srcHeight = rectSrcBottom - rectSrcTop;
        float dstWidth = rectDstRight - rectDstLeft;
        float dstHeight = rectDstBottom - rectDstTop;
        
        int width = (int)srcWidth;
        if (srcWidth > dstWidth) {
            width = (int)dstWidth;
        }
        int height = (int)srcHeight;
        if (srcHeight > dstHeight) {
            height = (int)dstHeight;
        }
        
		Color[] pixelsSrc = texSrc.GetPixels();
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				int indexSrc = (int)(rectSrcLeft + x) + (int)((texSrc.height-1)-(rectSrcTop + y))*texSrc.width;
				// The int buffer is indexed top row first with stride pixelsW, so no row flip is
				// applied on this side.
				int indexDst = (int)(rectDstLeft + x) + (int)(rectDstTop + y)*pixelsW;
                pixelsDst[indexDst] = ColorHelper.Color2Int(pixelsSrc[indexSrc]);
			}
		}
    }
    public static Texture2D CreateColorTexture(Color color)
    {
        // Makes a 1x1 texture filled with color and applies it. The caller owns it and is
        // responsible for destroying it, as Window.DisableDarkScreen does.
        var image = new Texture2D(1, 1);
        for (int y = 0; y < image.height; y++) {
            for (int x = 0; x < image.width; x++) {
                image.SetPixel(x,y,color);
            }
        }
        image.Apply();
        return image;
    }
}
