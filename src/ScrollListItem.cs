/*
 * Base for the rows ScrollList shows; ScrollList writes pos, reads isDisable and sizes, and calls
 * Draw each frame.
 */
using UnityEngine;

public abstract class ScrollListItem
{
	public Vector2 pos;
	public bool isDisable;

	protected ScrollListItem()
	{
	}

	public virtual void Destroy()
	{
	}

	public virtual int GetWidth()
	{
		return 0;
	}

	public virtual int GetHeight()
	{
		return 0;
	}

	public virtual void Draw( float baseX, float baseY, float orgX, float orgY, bool isSelected, bool isDragOver )
	{
	}
}
