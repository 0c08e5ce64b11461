/*
 * Drives the Album and Game scenes with screen taps and checks the drawn screen text and the
 * player's data, so the viewer buttons must stay where these coordinates hit. OpenGame leaves
 * every game test at the same tutorial hand.
 */
using UnityEngine;
using Xunit;

// CardViewer and GarbageViewer, driven through the Album and Game scenes.
public class ViewerTests
{
	// own turn, main phase, the tutorial's first talk told; hand: 魔力の種, 黒猫, 魔力の種 x3
	private static NetworkPlayerData OpenGame()
	{
		Games.Open(CardGlobal.GameMode.チュートリアル, CardLangage.Japanese);
		Player.Run("wait 3");
		Games.TapThroughTalk();
		return CardGlobal.playerDataOwn;
	}

	[Fact]
	public void AlbumTurnsAPageAndShowsACard()
	{
		CardGlobal.langage = CardLangage.Japanese;
		Player.Open("Album");
		// The album opens on the first of nine pages, where no back button is drawn.
		Assert.Contains("label \"1/9\"", Player.Screen());
		Assert.DoesNotContain("button \"<<\"", Player.Screen());

		Player.Run("tap 1200 730");	// >>
		Assert.Contains("label \"2/9\"", Player.Screen());
		Assert.Contains("button \"<<\"", Player.Screen());

		Player.Run("tap 300 200");	// the page's first card: 人魚姫
		string s = Player.Screen();
		Assert.Contains("texture \"008\" 40,50 500x700", s);
		Assert.Contains("label \"人魚姫\"", s);
		Assert.Contains("label \"購入コスト : 2\"", s);

		Player.Run("tap 1245 730");	// 戻る
		// Going back closes the card view and leaves the album on page two, so its back button
		// stays.
		Assert.DoesNotContain("人魚姫", Player.Screen());
		Assert.Contains("button \"<<\"", Player.Screen());
	}

	[Fact]
	public void HandCardsAreUsedThroughTheViewer()
	{
		NetworkPlayerData own = OpenGame();
		Player.Run("tap 400 700");	// 魔力の種
		Assert.Contains("button \"魔力抽出\" 1145,50 200x100\n", Player.Screen());
		Player.Run("tap 1245 100");
		// Extracting from one seed gives one mana and moves the seed from the five-card hand to
		// the temporary garbage pile.
		Assert.Equal(1, own.mana);
		Assert.Equal(4, own.hand.GetCardNum());
		Assert.Equal(1, own.garbageTmp.GetCardNum());
		Games.TapThroughTalk();

		Player.Run("tap 400 700");	// 黒猫
		Assert.Contains("button \"召喚\" 1145,170 200x100\n", Player.Screen());
		Player.Run("tap 1245 220");
		// Summoning the cat spends that single mana, leaving 0, and puts it on the field.
		Assert.Equal(0, own.mana);
		Assert.Equal(1, own.field.GetCardNum());
		Assert.Equal(Card.ID.BlackCat, own.field.GetCard(0).id);
	}

	[Fact]
	public void ADisabledActionDoesNothing()
	{
		NetworkPlayerData own = OpenGame();
		Player.Run("tap 540 700");	// 黒猫 with no mana
		// With no mana the summon button is drawn at alpha 0.4, and tapping it changes nothing;
		// the viewer stays open.
		Assert.Contains("button \"召喚\" 1145,170 200x100 alpha 0.4", Player.Screen());
		Player.Run("tap 1245 220");
		Assert.Equal(0, own.field.GetCardNum());
		Assert.Equal(5, own.hand.GetCardNum());
		Assert.Contains("label \"黒猫\"", Player.Screen());
	}

	[Fact]
	public void ClosingTheViewerBringsTheTurnButtonsBack()
	{
		OpenGame();
		Player.Run("tap 400 700");
		// Viewing a card sets the own sub-mode to LookCard and hides turn-end until cancel resets
		// it to Null.
		Assert.Equal(GlobalRPC.SubMode.LookCard, GlobalRPC.subModeOwn);
		Assert.DoesNotContain("ターン終了", Player.Screen());

		Player.Run("tap 1245 730");	// キャンセル
		Assert.Equal(GlobalRPC.SubMode.Null, GlobalRPC.subModeOwn);
		Assert.Contains("button \"ターン終了\"", Player.Screen());
	}

	[Fact]
	public void TappingAGarbagePileListsItsCards()
	{
		NetworkPlayerData own = OpenGame();
		Player.Run("tap 400 700");
		Player.Run("tap 1245 100");	// 魔力抽出: the seed goes to 一時捨て山
		Games.TapThroughTalk();

		// The pile viewer lists the extracted seed and hides turn-end; closing it leaves the pile
		// unchanged.
		Player.Run("tap 1150 750");
		string s = Player.Screen();
		Assert.Contains("label \"一時捨て山 1枚\"", s);
		Assert.Contains("texture \"000\" 20,80 170x238", s);
		Assert.DoesNotContain("ターン終了", s);

		Player.Run("tap 1245 730");	// 戻る
		Assert.DoesNotContain("一時捨て山", Player.Screen());
		Assert.Contains("button \"ターン終了\"", Player.Screen());
		Assert.Equal(1, own.garbageTmp.GetCardNum());
	}
}
