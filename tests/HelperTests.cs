/*
 * Unit checks for the game's static helpers: the rating change after a win, the card GUID list
 * round trip, XML round trip, line joining and character width, texture copying, list copying,
 * angle and rounding math, and the texture cache. Most tests call a helper directly and compare
 * its result. The card and cache tests reset Player first. The cache test steps one frame before
 * each check that a texture compares equal to null, which is how Unity reports a destroyed object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Theory]
	[InlineData(1500, 1600, 20)]	// the weaker one wins: more
	[InlineData(1600, 1500, 12)]	// the stronger one wins: less
	[InlineData(1000, 2000, 31)]	// at most 31
	[InlineData(2000, 1000, 1)]		// at least 1
	public void RateChangeOfAWin(int winR, int loseR, int delta)
	{
		// The cases pin the rule from both sides. With a 100-point gap, the weaker winner gains 20
		// and the stronger only 12. With a 1000-point gap, the change hits the bounds 31 and 1.
		Assert.Equal(delta, MatchingRateCalculator.CalculateDeltaRate(winR, loseR));
	}

	public class Saved
	{
		public string name;
		public List<int> cards;
	}

	[Fact]
	public void CardGuidListRoundTrip()
	{
		// Resets the shared engine state, then initializes CardManager before any card is created.
		Player.Reset();
		CardManager.Init();
		List<Card> cards = new List<Card> { CardFactory.CreateCard(Card.ID.BlackCat, CardLangage.Japanese), CardFactory.CreateCard(Card.ID.ManaSeed, CardLangage.Japanese) };

		// Cards must come back from the GUID string in the same order. An empty list must come
		// back empty.
		Assert.Equal(cards, CardManager.GetCardList(CardManager.GetStrCardGuidList(cards)));
		Assert.Empty(CardManager.GetCardList(CardManager.GetStrCardGuidList(new List<Card>())));
	}

	[Fact]
	public void XmlRoundTrip()
	{
		// The Japanese name checks that non-ASCII text survives. The unsorted 3,1,4 checks that
		// list order is kept.
		string xml = XmlConverter.Serialize(new Saved { name = "ウィッチ", cards = new List<int> { 3, 1, 4 } });
		Saved back = XmlConverter.Deserialize<Saved>(xml);

		Assert.Equal("ウィッチ", back.name);
		Assert.Equal(new[] { 3, 1, 4 }, back.cards);
		// A truncated document must give null instead of throwing.
		Assert.Null(XmlConverter.Deserialize<Saved>("<Saved><name>"));
	}

	[Fact]
	public void StringListJoinedByLines()
	{
		// Items are joined with \n and no trailing newline, so an empty list gives the empty
		// string.
		Assert.Equal("a\nb\nc", StringHelper.ConvertStringListToString(new ArrayList { "a", "b", "c" }));
		Assert.Equal("", StringHelper.ConvertStringListToString(new ArrayList()));
	}

	[Fact]
	public void ZenkakuAndHankakuByShiftJisWidth()
	{
		Assert.True(StringHelper.IsZenkaku("ウィッチ"));
		Assert.True(StringHelper.IsHankaku("ｳｨｯﾁ"));
	}

	[Fact]
	public void WholeTextureCopiedToItsLastRowAndColumn()
	{
		Texture2D src = new Texture2D(2, 2), dst = new Texture2D(2, 2);
		src.SetPixels(new[] { Color.red, Color.green, Color.black, Color.white });	// bottom row first
		int[] pixels = new int[4];

		// Both copies take the full 2x2 rect to (0,0), so the last row and column must be written
		// too.
		TextureHelper.DrawTextureToTexture(src, dst, new Rect(0, 0, 2, 2), 0, 0);
		TextureHelper.DrawTextureToPixels(src, ref pixels, 2, 2, new Rect(0, 0, 2, 2), 0, 0);

		Assert.Equal(src.GetPixels(), dst.GetPixels());
		// The int buffer runs top row first, so the rows swap: the source's bottom row red,green
		// ends at indices 2 and 3.
		Assert.Equal(Array.ConvertAll(new[] { Color.black, Color.white, Color.red, Color.green }, ColorHelper.Color2Int), pixels);	// top row first
	}

	[Theory]
	[InlineData(1)]	// shorter than the source: grows
	[InlineData(3)]	// as long
	[InlineData(5)]	// longer: cut
	public void CopyToMakesTheListEqual(int dstCount)
	{
		List<int> src = new List<int> { 7, 8, 9 };
		List<int> dst = new List<int>(new int[dstCount]);

		// CopyTo must leave dst with exactly src's items: a count of 1 grows to 3 and a count of 5
		// is cut to 3.
		ListHelper.CopyTo(dst, src);

		Assert.Equal(src, dst);
	}

	[Fact]
	public void ClampAngleAndRoundDown()
	{
		// ClampAngle wraps into one turn: -π/2 becomes 3π/2 and 5π becomes π.
		Assert.Equal(1.5f * Mathf.PI, MathHelper.ClampAngle(-0.5f * Mathf.PI), 4);
		Assert.Equal(Mathf.PI, MathHelper.ClampAngle(5f * Mathf.PI), 4);
		// ToRoundDown truncates toward zero, so -1.2389 gives -1.23, not -1.24.
		Assert.Equal(1.23, MathHelper.ToRoundDown(1.2389, 2), 9);
		Assert.Equal(-1.23, MathHelper.ToRoundDown(-1.2389, 2), 9);
	}

	[Fact]
	public void TextureCacheAddReplaceRemoveClear()
	{
		Player.Reset();
		Texture2D first = new Texture2D(2, 2), second = new Texture2D(2, 2), other = new Texture2D(2, 2);

		// A second Add under the same key replaces the first texture. The overload with a number
		// is a separate slot even with the same name.
		TextureCache.Add("card", first);
		TextureCache.Add("card", second);
		TextureCache.Add(1, "card", other);
		Player.Frames(1);
		Assert.True(first == null);		// the replaced one is destroyed
		Assert.Same(second, TextureCache.Get("card"));
		Assert.Same(other, TextureCache.Get(1, "card"));

		TextureCache.Remove("card");
		Player.Frames(1);
		Assert.Null(TextureCache.Get("card"));
		Assert.True(second == null);

		TextureCache.Clear();
		Player.Frames(1);
		Assert.Null(TextureCache.Get(1, "card"));
		Assert.True(other == null);
	}
}
