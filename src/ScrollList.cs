/*
 * Shows a vertical stack of ScrollListItem objects inside the scrolling view that ScrollView
 * provides, and lets the user drag one item onto another to swap them. Each item's slot is the
 * running sum of the heights above it, shifted by the view's current scroll offset;
 * GetItemPosition, GetItemNoByPoint, GetWholeHeight and both draw loops all repeat that sum.
 * ScrollView.Draw polls the mouse buttons and calls the OnMouseDown and OnMouseUp overrides here,
 * which catch and drop an item. Draw here moves the caught item with the pointer and eases every
 * other item toward its slot. The selectItemNo and dragOverItemNo fields carry the drag between
 * these calls, with SELECT_ITEM_NO_NULL meaning no item.
 */
using UnityEngine;
using System.Collections;

public class ScrollList : ScrollView
{
	public delegate void OnCatchListItem( int index );
	public delegate void OnReleaseListItem( int index );
	public delegate void OnSwapListItem( int index1, int index2 );

	/// <summary>
	/// Chooses how mouse input acts on the list; SetOperateType maps the first four values onto
	/// ScrollView's scroll types, and MOUSE_DRAG_SWAP_ITEM sets the scroll type to NULL so a drag
	/// moves an item instead of the view.
	/// </summary>
	public enum OPERATE_TYPE
	{
		NULL = 0,
		MOUSE_ALLSCROLL,
		MOUSE_HSCROLL,
		MOUSE_VSCROLL,
		MOUSE_DRAG_SWAP_ITEM,
	};

	private OPERATE_TYPE operateType;

	/// <summary>
	/// Marks that no item is caught or hovered; GetItemNoByPoint also returns it when the point
	/// hits no item.
	/// </summary>
	private static int SELECT_ITEM_NO_NULL = -1;
	private int selectItemNo;
	/// <summary>
	/// Where the caught item is drawn; set from its slot on mouse down, then from the pointer minus
	/// the grab offset in each Draw.
	/// </summary>
	private float selectItemPosX;
	private float selectItemPosY;
	/// <summary>
	/// Distance from the caught item's corner to the pointer at the press, so the item keeps its
	/// grip point instead of snapping its corner to the pointer.
	/// </summary>
	private float selectItemOffsetX;
	private float selectItemOffsetY;
	/// <summary>
	/// Index of the item under the caught one, drawn with isDragOver set; stays SELECT_ITEM_NO_NULL
	/// over empty space or over a disabled item.
	/// </summary>
	private int dragOverItemNo;
	/// <summary>
	/// When false, the caught item keeps its slot's X and follows the pointer only vertically.
	/// </summary>
	private bool isUpdateSelectItemPosX;
	private OnCatchListItem onCatchListItem;
	private OnReleaseListItem onReleaseListItem;
	private OnSwapListItem onSwapListItem;

	private ArrayList listItems = new ArrayList();

	private Window window;

	/// <summary>
	/// Draw renders only items whose isDisable equals this flag, and draws the caught item only
	/// when it is false.
	/// </summary>
	public bool isDrawListDisable;

	public ScrollList()
	{
		operateType = OPERATE_TYPE.NULL;
		selectItemNo = SELECT_ITEM_NO_NULL;
		dragOverItemNo = SELECT_ITEM_NO_NULL;
		isUpdateSelectItemPosX = true;
	}

	/// <summary>
	/// Lets each item release its own resources; the list keeps its entries.
	/// </summary>
	public void Destroy()
	{
		for ( int i = 0; i < listItems.Count; i ++ )
		{
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[i];
			listItem.Destroy();
		}
	}

	public void SetOperateType( OPERATE_TYPE operateType )
	{
		this.operateType = operateType;
		if ( operateType == OPERATE_TYPE.NULL ) {
			this.SetScrollType( SCROLL_TYPE.NULL );
		}
		else if ( operateType == OPERATE_TYPE.MOUSE_ALLSCROLL ) {
			this.SetScrollType( SCROLL_TYPE.MOUSE_ALLSCROLL );
		}
		else if ( operateType == OPERATE_TYPE.MOUSE_HSCROLL ) {
			this.SetScrollType( SCROLL_TYPE.MOUSE_HSCROLL );
		}
		else if ( operateType == OPERATE_TYPE.MOUSE_VSCROLL ) {
			this.SetScrollType( SCROLL_TYPE.MOUSE_VSCROLL );
		}
		else if ( operateType == OPERATE_TYPE.MOUSE_DRAG_SWAP_ITEM ) {
			this.SetScrollType( SCROLL_TYPE.NULL );
		}
	}

	public OPERATE_TYPE GetOperateType()
	{
		return operateType;
	}

	public void SetWindow( Window window )
	{
		this.window = window;
	}

	public void SetIsUpdateSelectItemPosX( bool flag )
	{
		this.isUpdateSelectItemPosX = flag;
	}

	/// <summary>
	/// Sets the new item's pos to its slot at once so Draw does not ease it in from an old value;
	/// the item must already be in the list because GetItemPosition reads every item up to the
	/// index.
	/// </summary>
	public void AddListItem( ScrollListItem item )
	{
		listItems.Add( item );
		item.pos = GetItemPosition( listItems.Count - 1 );
	}

	/// <summary>
	/// Unlike AddListItem, pos is left as it is, so Draw eases this item from that value toward its
	/// slot, and the items after it glide down to their shifted slots.
	/// </summary>
	public void InsertListItem( int index, ScrollListItem item )
	{
		listItems.Insert( index, item );
	}

	public void RemoveListItem( int index )
	{
		listItems.RemoveAt( index );
	}

	public int GetListItemNum()
	{
		return listItems.Count;
	}

	public ScrollListItem GetListItem( int index )
	{
		return (ScrollListItem)listItems[index];
	}

	/// <summary>
	/// Only the list entries change places; each item keeps its pos, so Draw then eases both items
	/// from their old slots to their new ones and the swap shows as motion. Swapping an index with
	/// itself returns before the callback.
	/// </summary>
	public void SwapListItem( int index1, int index2 )
	{
		if ( index1 == index2 ) {
			return;
		}

		ScrollListItem item;
		item = (ScrollListItem)listItems[index1];
		listItems[index1] = listItems[index2];
		listItems[index2] = item;

		if ( onSwapListItem != null ) {
			onSwapListItem( index1, index2 );
		}
	}

	public void SetOnCatchListItem( OnCatchListItem onCatchListItem )
	{
		this.onCatchListItem = onCatchListItem;
	}

	public void SetOnReleaseListItem( OnReleaseListItem onReleaseListItem )
	{
		this.onReleaseListItem = onReleaseListItem;
	}

	public void SetOnSwapListItem( OnSwapListItem onSwapListItem )
	{
		this.onSwapListItem = onSwapListItem;
	}

	// Private Method

	private int GetItemNoByPoint( float x, float y )
	{
		// Walks the items top to bottom, building each rectangle from the running height and the
		// scroll offset, passes it through GUIHelper.GetAbsPosition, and tests the point; the
		// first hit wins. Example: heights 30 and 40 with no scroll put item 1 between Y 30 and
		// 70.
		int itemNo = SELECT_ITEM_NO_NULL;

		int getItemPosX = 0;
		int getItemPosY = 0;

		for ( int i = 0; i < listItems.Count; i ++ )
		{
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[i];

			int itemAreaPosX;
			itemAreaPosX = getItemPosX + GetViewDrawX();

			int itemAreaPosY;
			itemAreaPosY = getItemPosY + GetViewDrawY();

			int itemWidth;
			itemWidth = listItem.GetWidth();

			int itemHeight;
			itemHeight = listItem.GetHeight();

			Rect absItemRect = GUIHelper.GetAbsPosition( new Rect( itemAreaPosX, itemAreaPosY, itemWidth, itemHeight ) );

			if ( RectHelper.IsCollisionToPoint( absItemRect, x, y ) ) {
				itemNo = i;
				break;
			}

			getItemPosY += itemHeight;
		}

		return itemNo;
	}

	/// <summary>
	/// Each pass records the height sum before adding item i, so the last pass leaves the sum of
	/// the items above index. Example: heights 30, 40, 50 and index 2 give Y 70 plus the scroll Y;
	/// X is always the scroll X. A negative index skips the loop and returns (0, 0) with no scroll
	/// offset, and an index past the end throws.
	/// </summary>
	private Vector2 GetItemPosition( int index )
	{
		float posX = 0.0f;
		float posY = 0.0f;
		int getItemPosX = 0;
		int getItemPosY = 0;
		for ( int i = 0; i <= index; i ++ )
		{
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[i];

			int itemHeight;
			itemHeight = listItem.GetHeight();

			posX = getItemPosX + GetViewDrawX();
			posY = getItemPosY + GetViewDrawY();
			getItemPosY += itemHeight;
		}
		return new Vector2( posX, posY );
	}

	/// <summary>
	/// Opens the same GUI groups DrawOnly opens, so GUIHelper.GetAbsPosition resolves the item
	/// rectangle against their offsets, then closes them in reverse order before returning.
	/// </summary>
	public Rect GetRectItem( Rect areaRect, int index )
	{
		Vector2 itemPosition = GetItemPosition( index );

		ScrollListItem listItem;
		listItem = GetListItem( index );

		GUIHelper.BeginGroup( areaRect );
		if ( GetIsViewAreaEnable() ) {
			GUIHelper.BeginGroup( GetViewArea() );
		}
		Rect absRect = GUIHelper.GetAbsPosition( new Rect( itemPosition.x, itemPosition.y, listItem.GetWidth(), listItem.GetHeight() ) );
		if ( GetIsViewAreaEnable() ) {
			GUIHelper.EndGroup();
		}
		GUIHelper.EndGroup();

		return absRect;
	}

	/// <summary>
	/// Resolves the rectangle against whatever GUI groups are open at the call, so it matches the
	/// areaRect overload only when called inside those same groups.
	/// </summary>
	public Rect GetRectItem( int index )
	{
		Vector2 itemPosition = GetItemPosition( index );

		ScrollListItem listItem;
		listItem = GetListItem( index );

		return GUIHelper.GetAbsPosition( new Rect( itemPosition.x, itemPosition.y, listItem.GetWidth(), listItem.GetHeight() ) );
	}

	// Public Method

	public override int GetWholeWidth()
	{
		// The list is as wide as its first item; other items' widths do not count.
		// ScrollView.UpdateScrollLimit uses this and GetWholeHeight to set the scroll range.
		if ( listItems.Count == 0 ) {
			return 0;
		}

		ScrollListItem listItem;
		listItem = (ScrollListItem)listItems[0];
		return listItem.GetWidth();
	}

	/// <summary>
	/// The sum of all item heights, which is the bottom edge of the last slot.
	/// </summary>
	public override int GetWholeHeight()
	{
		if ( listItems.Count == 0 ) {
			return 0;
		}

		int itemHeights = 0;
		for ( int i = 0; i < listItems.Count; i ++ )
		{
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[i];

			int itemHeight;
			itemHeight = listItem.GetHeight();
			itemHeights += itemHeight;
		}
		return itemHeights;
	}

	/// <summary>
	/// With no window set, presses are ignored while WindowManager reports any window; with one
	/// set, they are ignored unless it has focus. OnMouseUp applies the same gate.
	/// </summary>
	public override void OnMouseDown()
	{
		if ( this.window == null && WindowManager.GetWindowNum() > 0 ) {
			return;
		}

		if ( this.window != null && WindowManager.IsFocus(this.window) == false ) {
			return;
		}

		base.OnMouseDown();

		if ( this.operateType == OPERATE_TYPE.MOUSE_DRAG_SWAP_ITEM ) {
			float mousePosX;
			mousePosX = InputWrapper.GetMousePositionX();

			float mousePosY;
			mousePosY = InputWrapper.GetMousePositionY();

			Vector2 mousePos;
			mousePos = GUIHelper.GetMousePosition();

			// A press where GUIHelper.IsCollisionButtonRectToPoint reports a hit starts no drag.
			if ( GUIHelper.IsCollisionButtonRectToPoint( mousePosX, mousePosY ) == false ) {
				int itemNo;
				itemNo = GetItemNoByPoint( mousePosX, mousePosY );
				// A press on empty space also passes and sets selectItemNo to SELECT_ITEM_NO_NULL;
				// a press on a disabled item leaves the selection untouched.
				if ( ( itemNo == SELECT_ITEM_NO_NULL || GetListItem( itemNo ).isDisable == false ) ) {
					this.selectItemNo = itemNo;

					Vector2 itemPos;
					itemPos = GetItemPosition( this.selectItemNo );
					this.selectItemPosX = itemPos.x;
					this.selectItemPosY = itemPos.y;

					// The hit test above used InputWrapper's coordinates, but the offset is
					// measured in GUIHelper's, the same space Draw later subtracts it from.
					this.selectItemOffsetX = mousePos.x - itemPos.x;
					this.selectItemOffsetY = mousePos.y - itemPos.y;

					// The callback fires only for a real item, after the drag state is stored.
					if ( itemNo != SELECT_ITEM_NO_NULL && onCatchListItem != null ) {
						onCatchListItem( selectItemNo );
					}
				}
			}
		}
	}

	public override void OnMouseUp()
	{
		if ( this.window == null && WindowManager.GetWindowNum() > 0 ) {
			return;
		}

		if ( this.window != null && WindowManager.IsFocus(this.window) == false ) {
			return;
		}

		base.OnMouseUp();

		if ( this.operateType == OPERATE_TYPE.MOUSE_DRAG_SWAP_ITEM ) {
			float mousePosX;
			mousePosX = InputWrapper.GetMousePositionX();

			float mousePosY;
			mousePosY = InputWrapper.GetMousePositionY();

			// Dropping on a different enabled item swaps the two and reports only through
			// onSwapListItem; dropping anywhere else, including back on its own slot or on a
			// disabled item, reports onReleaseListItem instead.
			if ( selectItemNo != SELECT_ITEM_NO_NULL ) {
				int getItemNo;
				getItemNo = GetItemNoByPoint( mousePosX, mousePosY );

				if ( getItemNo != SELECT_ITEM_NO_NULL && selectItemNo != getItemNo && GetListItem( getItemNo ).isDisable == false ) {
					SwapListItem( selectItemNo, getItemNo );
				}
				else {
					if ( onReleaseListItem != null ) {
						onReleaseListItem( selectItemNo );
					}
				}
			}

			// Clearing both indexes ends the drag, so the next Draw puts the released item back in
			// the slot loop, where it eases from its dropped pos to its slot.
			selectItemNo = SELECT_ITEM_NO_NULL;
			dragOverItemNo = SELECT_ITEM_NO_NULL;
		}
	}

	public override void Update()
	{
		base.Update();
	}

	public override void Draw()
	{
		if ( GetIsViewAreaEnable() ) {
			GUIHelper.BeginGroup( GetViewArea() );
		}

		// base.Draw runs first because it polls the buttons and calls OnMouseDown and OnMouseUp,
		// so the drag state read below already reflects this frame's press or release.
		base.Draw();

		if ( selectItemNo != SELECT_ITEM_NO_NULL ) {
			float mousePosX;
			mousePosX = InputWrapper.GetMousePositionX();

			float mousePosY;
			mousePosY = InputWrapper.GetMousePositionY();

			Vector2 mousePos;
			mousePos = GUIHelper.GetMousePosition();

			int getItemNo;
			getItemNo = GetItemNoByPoint( mousePosX, mousePosY );

			// Over an enabled item or empty space the hover target follows the pointer; over a
			// disabled item it is cleared. Hovering the caught item's own slot sets dragOverItemNo
			// to selectItemNo, but the loop tests selection first, so nothing is drawn there.
			if ( getItemNo == SELECT_ITEM_NO_NULL || GetListItem( getItemNo ).isDisable == false ) {
				dragOverItemNo = getItemNo;
			}
			else if ( getItemNo != SELECT_ITEM_NO_NULL && GetListItem( getItemNo ).isDisable == true ) {
				dragOverItemNo = SELECT_ITEM_NO_NULL;
			}

			if ( isUpdateSelectItemPosX ) {
				selectItemPosX = mousePos.x - selectItemOffsetX;
			}
			selectItemPosY = mousePos.y - selectItemOffsetY;
		}

		int getItemPosX = 0;
		int getItemPosY = 0;
		for ( int i = 0; i < listItems.Count; i ++ )
		{
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[i];

			bool drawFlag;
			bool isSelected;
			bool isDragOver;
			// The caught item is skipped here and drawn after the loop, so it appears over the
			// others.
			if ( selectItemNo == i ) {
				drawFlag = false;
				isSelected = true;
				isDragOver = false;
			}
			else if ( dragOverItemNo == i ) {
				drawFlag = true;
				isSelected = false;
				isDragOver = true;
			}
			else {
				drawFlag = true;
				isSelected = false;
				isDragOver = false;
			}

			// Each pos moves Time.deltaTime * 5 of the remaining way to its slot per frame, about
			// 8% at 60 frames per second; the item gets both that eased point and its exact slot.
			// The height is added even for skipped items so later slots stay put.
			if ( drawFlag && listItem.isDisable == isDrawListDisable ) {
				listItem.pos = Vector2.Lerp( listItem.pos, new Vector2( getItemPosX + GetViewDrawX(), getItemPosY + GetViewDrawY() ), Time.deltaTime * 5.0f );
				listItem.Draw( listItem.pos.x, listItem.pos.y, getItemPosX + GetViewDrawX(), getItemPosY + GetViewDrawY(), isSelected, isDragOver );
			}

			getItemPosY += listItem.GetHeight();
		}

		// The caught item's pos is set outright rather than eased, so it tracks the pointer
		// exactly; subtracting the scroll Y here and adding it back in the call passes the item's
		// real slot.
		if ( isDrawListDisable == false && selectItemNo != SELECT_ITEM_NO_NULL ) {
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[selectItemNo];
			listItem.pos = new Vector2( selectItemPosX, selectItemPosY );
			getItemPosY = (int)GetItemPosition( selectItemNo ).y - GetViewDrawY();
			listItem.Draw( listItem.pos.x, listItem.pos.y, getItemPosX + GetViewDrawX(), getItemPosY + GetViewDrawY(), true, false );
		}

		// GetIsViewAreaEnable is read again here, so it must give the same answer as at the top
		// for the GUI groups to balance.
		if ( GetIsViewAreaEnable() ) {
			GUIHelper.EndGroup();
		}
	}
	/// <summary>
	/// Draws the list inside areaRect without handling input: base.Draw is skipped, so no clicks
	/// are seen, and the stored caught position is used without following the pointer. isDisable
	/// picks which items are drawn, as isDrawListDisable does in Draw.
	/// </summary>
	public void DrawOnly( Rect areaRect, bool isDisable )
	{
		GUIHelper.BeginGroup( areaRect );

		if ( GetIsViewAreaEnable() ) {
			GUIHelper.BeginGroup( GetViewArea() );
		}

		int getItemPosX = 0;
		int getItemPosY = 0;
		for ( int i = 0; i < listItems.Count; i ++ )
		{
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[i];

			bool drawFlag;
			bool isSelected;
			bool isDragOver;
			if ( selectItemNo == i ) {
				drawFlag = false;
				isSelected = true;
				isDragOver = false;
			}
			else if ( dragOverItemNo == i ) {
				drawFlag = true;
				isSelected = false;
				isDragOver = true;
			}
			else {
				drawFlag = true;
				isSelected = false;
				isDragOver = false;
			}

			if ( drawFlag && listItem.isDisable == isDisable ) {
				listItem.pos = Vector2.Lerp( listItem.pos, new Vector2( getItemPosX + GetViewDrawX(), getItemPosY + GetViewDrawY() ), Time.deltaTime * 5.0f );
				listItem.Draw( listItem.pos.x, listItem.pos.y, getItemPosX + GetViewDrawX(), getItemPosY + GetViewDrawY(), isSelected, isDragOver );
			}

			getItemPosY += listItem.GetHeight();
		}

		if ( isDisable == false && selectItemNo != SELECT_ITEM_NO_NULL ) {
			ScrollListItem listItem;
			listItem = (ScrollListItem)listItems[selectItemNo];
			listItem.pos = new Vector2( selectItemPosX, selectItemPosY );
			getItemPosY = (int)GetItemPosition( selectItemNo ).y - GetViewDrawY();
			listItem.Draw( listItem.pos.x, listItem.pos.y, getItemPosX + GetViewDrawX(), getItemPosY + GetViewDrawY(), true, false );
		}

		if ( GetIsViewAreaEnable() ) {
			GUIHelper.EndGroup();
		}

		GUIHelper.EndGroup();
	}
}
