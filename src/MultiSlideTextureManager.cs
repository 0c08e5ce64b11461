/*
 * Queues textures and moves each through a timed sequence: start wait, slide in, hold, slide out,
 * end wait, then removal. Update advances every item by Time.time and recomputes its rectangle and
 * alpha. Draw shows only items in the slide-in, hold or slide-out phases. Phases map to a ratio,
 * from -1 to 0 while entering, 0 while holding and 0 to 1 while leaving, which GetSlidePos,
 * GetSlideSize and GetSlideAlpha turn into placement per TYPE. The shared instance comes from
 * GetInstance.
 */
using UnityEngine;
using System.Collections;

public class MultiSlideTextureManager {

	public enum TYPE {
		LEFT_TO_RIGHT,
		RIGHT_TO_LEFT,
		TOP_TO_BOTTOM,
		BOTTOM_TO_TOP,
		ALPHA_AND_SIZE_FADE,
	}

	/// <summary>
	/// pos is the top-left corner of the drawn rectangle; posBase is the centre the texture rests
	/// on while holding.
	/// </summary>
	private class SlideTexture {
		public enum MODE {
			WAIT,
			START_WAIT,
			SLIDE_IN,
			SLIDE_WAIT,
			SLIDE_OUT,
			END_WAIT,
			END,
		}
		public MODE			mode;
		public TYPE			type;
		public Texture2D	texture;
		public Vector2		pos;
		public Vector2		posBase;
		public Vector2		size;
		public float		alpha;
		public float		startWaitTime;
		public float		slideInTime;
		public float		slideWaitTime;
		public float		slideOutTime;
		public float		endWaitTime;
		//
		public float		modeStartTime;
		//
		public SlideTexture() {
		}
		//
		public void Draw() {
			if (texture!=null) {
				GUIHelper.DrawTexture(new Rect(pos.x,pos.y,size.x,size.y), texture, alpha);
			}
		}
	}


	private static MultiSlideTextureManager mInstance=null;
	private ArrayList	slideTextureList=new ArrayList();


	public MultiSlideTextureManager() {
	}


	public static MultiSlideTextureManager GetInstance() {
		if (mInstance==null) {
			mInstance=new MultiSlideTextureManager();
		}
		return mInstance;
	}


	public void AddSlideTexture(TYPE type, Texture2D texture, Vector2 posBase, float startWaitTime, float slideInTime, float slideWaitTime, float slideOutTime, float endWaitTime) {
		SlideTexture	item	=new SlideTexture();
		// Starts in WAIT so the first Update, not the add call, stamps the start time.
		item.mode				=SlideTexture.MODE.WAIT;
		item.type				=type;
		item.texture			=texture;
		// Ratio -1 gives the off-screen start, or zero size and alpha for the fade type.
		item.pos				=GetSlidePos(type, texture, posBase, -1.0f);
		item.posBase			=posBase;
		item.size				=GetSlideSize(type, texture, -1.0f);
		item.alpha				=GetSlideAlpha(type, -1.0f);
		item.startWaitTime		=startWaitTime;
		item.slideInTime		=slideInTime;
		item.slideWaitTime		=slideWaitTime;
		item.slideOutTime		=slideOutTime;
		item.endWaitTime		=endWaitTime;
		slideTextureList.Add(item);
	}

	public int GetSlideTextureNum() {
		return slideTextureList.Count;
	}

	public void Update() {
		ArrayList	deleteItemList	=new ArrayList();
		foreach (SlideTexture item in slideTextureList) {
			if (item.mode==SlideTexture.MODE.WAIT) {
				item.mode			=SlideTexture.MODE.START_WAIT;
				item.modeStartTime	=Time.time;
			} else if (item.mode==SlideTexture.MODE.START_WAIT) {
				float modeRatio		=1.0f;
				// A zero or negative duration leaves the ratio at 1, so the phase ends on its
				// first Update.
				if (item.startWaitTime>0.0f) {
					modeRatio		=(Time.time-item.modeStartTime)/item.startWaitTime;
				}
				if (modeRatio>=1.0f) {
					item.mode		=SlideTexture.MODE.SLIDE_IN;
					item.modeStartTime	=Time.time;
				}
				item.pos			=GetSlidePos(item.type, item.texture, item.posBase, -1.0f);
				item.size			=GetSlideSize(item.type, item.texture, -1.0f);
				item.alpha			=GetSlideAlpha(item.type, -1.0f);
			} else if (item.mode==SlideTexture.MODE.SLIDE_IN) {
				float modeRatio		=1.0f;
				if (item.slideInTime>0.0f) {
					modeRatio		=(Time.time-item.modeStartTime)/item.slideInTime;
				}
				// In the frame that finishes the phase, pos keeps its last in-between value until
				// SLIDE_WAIT sets ratio 0 in the next frame.
				if (modeRatio>=1.0f) {
					item.mode		=SlideTexture.MODE.SLIDE_WAIT;
					item.modeStartTime	=Time.time;
				} else {
					item.pos		=GetSlidePos(item.type, item.texture, item.posBase, -1.0f+modeRatio);
					item.size		=GetSlideSize(item.type, item.texture, -1.0f+modeRatio);
					item.alpha		=GetSlideAlpha(item.type, -1.0f+modeRatio);
				}
			} else if (item.mode==SlideTexture.MODE.SLIDE_WAIT) {
				float modeRatio		=1.0f;
				if (item.slideWaitTime>0.0f) {
					modeRatio		=(Time.time-item.modeStartTime)/item.slideWaitTime;
				}
				if (modeRatio>=1.0f) {
					item.mode		=SlideTexture.MODE.SLIDE_OUT;
					item.modeStartTime	=Time.time;
				}
				item.pos			=GetSlidePos(item.type, item.texture, item.posBase, 0.0f);
				item.size			=GetSlideSize(item.type, item.texture, 0.0f);
				item.alpha			=GetSlideAlpha(item.type, 0.0f);
			} else if (item.mode==SlideTexture.MODE.SLIDE_OUT) {
				float modeRatio		=1.0f;
				if (item.slideOutTime>0.0f) {
					modeRatio		=(Time.time-item.modeStartTime)/item.slideOutTime;
				}
				if (modeRatio>=1.0f) {
					item.mode		=SlideTexture.MODE.END_WAIT;
					item.modeStartTime	=Time.time;
				} else {
					item.pos		=GetSlidePos(item.type, item.texture, item.posBase, modeRatio);
					item.size		=GetSlideSize(item.type, item.texture, modeRatio);
					item.alpha		=GetSlideAlpha(item.type, modeRatio);
				}
			} else if (item.mode==SlideTexture.MODE.END_WAIT) {
				float modeRatio		=1.0f;
				if (item.endWaitTime>0.0f) {
					modeRatio		=(Time.time-item.modeStartTime)/item.endWaitTime;
				}
				if (modeRatio>=1.0f) {
					item.mode		=SlideTexture.MODE.END;
					item.modeStartTime	=Time.time;
				}
				item.pos			=GetSlidePos(item.type, item.texture, item.posBase, 1.0f);
				item.size			=GetSlideSize(item.type, item.texture, 1.0f);
				item.alpha			=GetSlideAlpha(item.type, 1.0f);
			} else if (item.mode==SlideTexture.MODE.END) {
				// Ended items are collected and removed after the loop, because changing an
				// ArrayList during foreach throws InvalidOperationException.
				deleteItemList.Add(item);
			}
		}
		while (deleteItemList.Count>0) {
			SlideTexture item	=(SlideTexture)deleteItemList[0];
			deleteItemList.RemoveAt(0);
			slideTextureList.Remove(item);
		}
	}

	public void Draw() {
		foreach (SlideTexture item in slideTextureList) {
			// Compares enum values by declaration order, so SLIDE_IN through SLIDE_OUT must stay
			// adjacent.
			if (SlideTexture.MODE.SLIDE_IN<=item.mode && item.mode<=SlideTexture.MODE.SLIDE_OUT) {
				item.Draw();
			}
		}
	}

	/// <summary>
	/// LEFT_TO_RIGHT with a texture 100 wide, posBase.x 400 and a screen 800 wide gives left edges
	/// of -100 at ratio -1, 350 at 0 and 800 at 1, so it enters from the left and leaves to the
	/// right. texture.width/2 is integer division.
	/// </summary>
	private Vector2 GetSlidePos(TYPE type, Texture2D texture, Vector2 posBase, float ratio) {
		Rect	rect;
		float	x;
		float	y;
		rect	=GUIHelper.GetScreenAreaRect();
		x		=0.0f;
		y		=0.0f;
		if (type==TYPE.LEFT_TO_RIGHT) {
			if (ratio<0.0f) {
				x	=-texture.width/2+posBase.x+(posBase.x-(-texture.width/2))*ratio;
			} else {
				x	=-texture.width/2+posBase.x+(rect.width+texture.width/2-posBase.x)*ratio;
			}
			y		=-texture.height/2+posBase.y;
		} else if (type==TYPE.RIGHT_TO_LEFT) {
			if (ratio<0.0f) {
				// Mirrors LEFT_TO_RIGHT: it starts just past the right edge and leaves past the
				// left edge.
				x	=-texture.width/2+posBase.x-(rect.width+texture.width/2-posBase.x)*ratio;
			} else {
				x	=-texture.width/2+posBase.x-(posBase.x-(-texture.width/2))*ratio;
			}
			y		=-texture.height/2+posBase.y;
		} else if (type==TYPE.TOP_TO_BOTTOM) {
			x		=-texture.width/2+posBase.x;
			if (ratio<0.0f) {
				y	=-texture.height/2+posBase.y+(posBase.y-(-texture.height/2))*ratio;
			} else {
				y	=-texture.height/2+posBase.y+(rect.height+texture.height/2-posBase.y)*ratio;
			}
		} else if (type==TYPE.BOTTOM_TO_TOP) {
			x		=-texture.width/2+posBase.x;
			if (ratio<0.0f) {
				y	=-texture.height/2+posBase.y-(rect.height+texture.height/2-posBase.y)*ratio;
			} else {
				y	=-texture.height/2+posBase.y-(posBase.y-(-texture.height/2))*ratio;
			}
		} else if (type==TYPE.ALPHA_AND_SIZE_FADE) {
			// Offsets by half the current size, so the shrinking or growing texture stays centred
			// on posBase.
			Vector2	size	=GetSlideSize(type, texture, ratio);
			float	offsetx	=-size.x/2.0f;
			float	offsety	=-size.y/2.0f;
			x	=offsetx+posBase.x;
			y	=offsety+posBase.y;
		}
		return new Vector2(x,y);
	}

	private Vector2 GetSlideSize(TYPE type, Texture2D texture, float ratio) {
		float	x	=0.0f;
		float	y	=0.0f;
		if (type==TYPE.LEFT_TO_RIGHT || type==TYPE.RIGHT_TO_LEFT || type==TYPE.TOP_TO_BOTTOM || type==TYPE.BOTTOM_TO_TOP) {
			x	=texture.width;
			y	=texture.height;
		} else if (type==TYPE.ALPHA_AND_SIZE_FADE) {
			// Size scales from 0 at ratio -1 to full at 0 and back to 0 at 1; ratio -0.25 gives
			// 75%.
			if (ratio<0.0f) {
				x	=texture.width*(1.0f+ratio);
				y	=texture.height*(1.0f+ratio);
			} else {
				x	=texture.width*(1.0f-ratio);
				y	=texture.height*(1.0f-ratio);
			}
		}
		return new Vector2(x,y);
	}

	private float GetSlideAlpha(TYPE type, float ratio) {
		float	ret	=0.0f;
		// The sliding types are always drawn fully opaque.
		if (type==TYPE.LEFT_TO_RIGHT || type==TYPE.RIGHT_TO_LEFT || type==TYPE.TOP_TO_BOTTOM || type==TYPE.BOTTOM_TO_TOP) {
			ret	=1.0f;
		} else if (type==TYPE.ALPHA_AND_SIZE_FADE) {
			if (ratio<0.0f) {
				// Alpha follows the same shape as size: 0 at -1, 1 at 0, 0 at 1.
				ret	=1.0f+ratio;
			} else {
				ret	=1.0f-ratio;
			}
		}
		return ret;
	}
}
