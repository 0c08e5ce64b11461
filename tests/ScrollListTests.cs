/*
 * Checks ScrollList's mouse handling through GuiHost, which calls the list's Update and Draw each
 * frame. Ten 400x100 items sit in a 400x300 view at (100,100). Vertical drags scroll the list, and
 * in swap mode a drag exchanges two items.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScrollListTests
{
	private class Item : ScrollListItem
	{
		public override int GetWidth() { return 400; }
		public override int GetHeight() { return 100; }
	}

	private static ScrollList OpenList(ScrollList.OPERATE_TYPE type)
	{
		ScrollList list = new ScrollList();
		for (int i = 0; i < 10; i++) {
			list.AddListItem(new Item());
		}
		list.SetOperateType(type);
		list.SetViewArea(new Rect(100, 100, 400, 300));
		list.UpdateScrollLimit();
		GuiHost.Open(() => list.Update(), () => list.Draw());
		return list;
	}

	[Fact]
	public void DragScrollsTheListWithinItsLimits()
	{
		ScrollList list = OpenList(ScrollList.OPERATE_TYPE.MOUSE_VSCROLL);

		Player.Run("drag 300 350 300 150");
		// Dragging up 200 pixels moves the draw offset to -200.
		Assert.Equal(-200, list.GetViewDrawY());

		Player.Run("drag 300 350 300 50");
		Player.Run("drag 300 350 300 50");
		// Ten items make 1000 pixels of content in a 300-pixel view, so scrolling stops at -700
		// however far the drags go.
		Assert.Equal(300 - 1000, list.GetViewDrawY());	// no further than the last item
	}

	[Fact]
	public void DragSwapModeSwapsTwoItems()
	{
		ScrollList list = OpenList(ScrollList.OPERATE_TYPE.MOUSE_DRAG_SWAP_ITEM);
		ScrollListItem first = list.GetListItem(0);
		ScrollListItem third = list.GetListItem(2);
		List<string> swaps = new List<string>();
		list.SetOnSwapListItem((a, b) => swaps.Add(a + "-" + b));

		// With the view at y 100 and 100-pixel items, y 150 lies in item 0 and y 350 in item 2.
		// The swap leaves the view unscrolled.
		Player.Run("drag 300 150 300 350");	// item 0 dropped on item 2
		Assert.Equal(new[] { "0-2" }, swaps);
		Assert.Same(third, list.GetListItem(0));
		Assert.Same(first, list.GetListItem(2));
		Assert.Equal(0, list.GetViewDrawY());
	}
}
