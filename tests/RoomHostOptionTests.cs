using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The room host's windows (no screen of this project opens them): the options, the market editor and its dialogs.
public class RoomHostOptionTests
{
	private static string S(CardStrings.ID id)
	{
		return CardStrings.GetString(id, CardGlobal.langage);
	}

	private static void TapAt(Rect r)
	{
		// InvariantCulture keeps a "." in fractional centres whatever the machine's locale.
		Player.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r.center.x, r.center.y));
	}

	// the last drawn button with that text (a dialog is drawn over the window that opened it)
	private static void Tap(string text)
	{
		TapAt(GUIRecorder.items.Last(i => i.kind == "button" && i.text == text).rect);
	}

	// a card of the market editor, by its image
	private static void TapCard(Card.ID id)
	{
		// The image's text is the card id in three digits, e.g. 7 as "007".
		TapAt(GUIRecorder.items.Last(i => i.kind == "texture" && i.text == ((int)id).ToString("000")).rect);
	}

	// the editor, once all the card images it loads are in (the album behind draws them too, and meanwhile
	// the buttons it adds each frame move the ids GUIHelper matches a tap's press and release by)
	private static void OpenEditor()
	{
		Tap(S(CardStrings.ID.マーケット編集));
		Player.Run("wait 3");
	}

	private static void OpenOptions(RoomHostOptionWindow.OnCloseFinishHandler onClose)
	{
		Player.Open("Boot");	// reads the saved settings
		Player.Run("load Album");
		WindowManager.AddWindow(RoomHostOptionWindow.CreateWindow(onClose), true, Consts.CommonWindowOpenCloseTime);
		Player.Run("wait 0.5");
	}

	[Fact]
	public void OptionButtonsKeepTheirBoundsAndSave()
	{
		RoomHostOptionWindow.Result closed = RoomHostOptionWindow.Result.Null;
		OpenOptions(r => closed = r);
		// Start away from the defaults. The bounds are 10..50 for life and 1..10 for cards per
		// kind; the extra taps check that each end holds.
		CardGlobal.roomLife = 15;
		CardGlobal.roomMarketCardNumByOne = 2;
		CardGlobal.isRoomTimeLimit = true;
		CardGlobal.roomMove = CardGlobal.Move.Random;

		// the window is 500x600 in the middle: life buttons at y 200..260, cards per kind at y 310..370
		for (int i = 0; i < 2; i++) Player.Run("tap 532 230");	// life ー
		// PlayerPrefs is checked after the taps because each value is saved at once, not on close.
		Assert.Equal(10, PlayerPrefs.GetInt("roomLife"));
		for (int i = 0; i < 9; i++) Player.Run("tap 732 230");	// life ＋
		Assert.Equal(50, CardGlobal.roomLife);
		Assert.Equal(50, PlayerPrefs.GetInt("roomLife"));
		Player.Run("tap 842 230");	// life Reset
		Assert.Equal(25, PlayerPrefs.GetInt("roomLife"));

		for (int i = 0; i < 2; i++) Player.Run("tap 532 340");	// cards ー
		Assert.Equal(1, PlayerPrefs.GetInt("roomMarketCardNumByOne"));
		for (int i = 0; i < 10; i++) Player.Run("tap 732 340");	// cards ＋
		Assert.Equal(10, CardGlobal.roomMarketCardNumByOne);
		Assert.Equal(10, PlayerPrefs.GetInt("roomMarketCardNumByOne"));
		Player.Run("tap 842 340");	// cards Reset
		Assert.Equal(4, PlayerPrefs.GetInt("roomMarketCardNumByOne"));

		// The button shows its label, a line break and the current state; a tap turns it to the
		// other state.
		Tap(S(CardStrings.ID.時間制限) + "\nON");
		Assert.False(CardGlobal.isRoomTimeLimit);
		Assert.Equal(0, PlayerPrefs.GetInt("isRoomTimeLimit"));

		string move = S(CardStrings.ID.先攻後攻) + "\n";
		// The button shows the current order, and a tap moves to the next: Random, First, Second,
		// then Random again.
		Tap(move + S(CardStrings.ID.ランダム));
		Assert.Equal((int)CardGlobal.Move.First, PlayerPrefs.GetInt("roomMove"));
		Tap(move + S(CardStrings.ID.先攻));
		Assert.Equal((int)CardGlobal.Move.Second, PlayerPrefs.GetInt("roomMove"));
		Tap(move + S(CardStrings.ID.後攻));
		Assert.Equal((int)CardGlobal.Move.Random, PlayerPrefs.GetInt("roomMove"));

		Tap(S(CardStrings.ID.閉じる));
		Assert.Equal(RoomHostOptionWindow.Result.Close, closed);
		Assert.Equal(0, WindowManager.GetWindowNum());
	}

	[Fact]
	public void MarketSetIsSavedResetLoadedBackAndUsedByTheNextGame()
	{
		RoomHostOptionWindow.Result closed = RoomHostOptionWindow.Result.Null;
		OpenOptions(r => closed = r);
		// Start with no market set, so the text below holds only what the taps make.
		GameScreen.marketCardListText = string.Empty;

		OpenEditor();	// the options close, the editor opens
		Assert.Equal(RoomHostOptionWindow.Result.Close, closed);
		Assert.True(WindowManager.IsExistWindow(MarketEditor.Instance));
		Assert.Equal(5, Player.Screen().Split('\n').Count(l => l.StartsWith("label \"" + S(CardStrings.ID.固定使用) + "\"")));

		TapCard(Card.ID.Crow);
		TapCard(Card.ID.Skeleton);
		TapCard(Card.ID.Monolith);
		TapCard(Card.ID.Mummy);
		TapCard(Card.ID.Mummy);	// a second tap: 不使用
		TapCard(Card.ID.BlackCat);	// always used: stays
		// Used cards come joined by commas, then "|" and the unused ones. BlackCat is absent
		// because its tap changes nothing.
		Assert.Equal("Crow,Skeleton,Monolith|Mummy", GameScreen.marketCardListText);
		Assert.Contains("label \"" + S(CardStrings.ID.不使用) + "\"", Player.Screen());

		Tap(S(CardStrings.ID.セーブ));
		Tap("SET 2");
		Tap(S(CardStrings.ID.はい));
		Assert.Contains(string.Format(S(CardStrings.ID.にセーブしました), "SET 2").Split('\n')[0], Player.Screen());
		Tap(S(CardStrings.ID.閉じる));
		// "SET 2" is stored under index 1: slots are shown counting from 1 and saved counting from
		// 0.
		Assert.Equal("Crow,Skeleton,Monolith|Mummy", PlayerPrefs.GetString("marketSetNote1"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastUseMarketSetIndex"));

		Tap(S(CardStrings.ID.リセット));
		Tap(S(CardStrings.ID.はい));
		Tap(S(CardStrings.ID.閉じる));
		Assert.Equal("", GameScreen.marketCardListText);
		Assert.DoesNotContain("label \"" + S(CardStrings.ID.使用) + "\"", Player.Screen());

		Tap(S(CardStrings.ID.ロード));
		Tap("SET 2");
		Tap(S(CardStrings.ID.はい));
		Tap(S(CardStrings.ID.閉じる));
		Assert.Equal("Crow,Skeleton,Monolith|Mummy", GameScreen.marketCardListText);

		Tap(S(CardStrings.ID.閉じる));	// the editor
		Assert.Equal(0, WindowManager.GetWindowNum());

		CardGlobal.gameMode = CardGlobal.GameMode.ルーム対戦;
		Player.Run("load Game");
		Player.Run("wait 2");
		var market = SupplySelector.GetCardIdList();
		// The statics are put back before the asserts, so a failing assert does not leave a room
		// game for the next test.
		GameScreen.marketCardListText = null;
		CardGlobal.gameMode = CardGlobal.GameMode.チュートリアル;
		Assert.Contains(Card.ID.Crow, market.Keys);
		Assert.Contains(Card.ID.Skeleton, market.Keys);
		Assert.Contains(Card.ID.Monolith, market.Keys);
		Assert.DoesNotContain(Card.ID.Mummy, market.Keys);
	}

	[Fact]
	public void RenameTakesTypedTextWithinTheLimitOnlyOnDecide()
	{
		OpenOptions(null);
		// An empty name shows as the default "SET 3" for index 2.
		CardGlobal.SetMarketSetName(2, string.Empty);
		OpenEditor();

		// 決定: the text field (limit 12) refuses what would go over it
		Tap(S(CardStrings.ID.名前変更));
		Tap("SET 3");
		Player.Run("tap 682 385");	// the text field
		// "SET 3" is 5 characters. Ten more would make 15 and are refused whole; seven more make
		// exactly 12.
		Player.Run("type ABCDEFGHIJ");
		Assert.Contains("\"SET 3\"", Player.Screen());
		Player.Run("type ABCDEFG");
		Tap(S(CardStrings.ID.決定));
		Assert.Equal("SET 3ABCDEFG", CardGlobal.GetMarketSetName(2));
		Assert.Equal("SET 3ABCDEFG", PlayerPrefs.GetString("marketSetName2"));
		Tap(S(CardStrings.ID.閉じる));

		// キャンセル: the name stays
		Tap(S(CardStrings.ID.名前変更));
		Tap("SET 3ABCDEFG");
		Player.Run("tap 682 385");
		Player.Run("type X");
		Tap(S(CardStrings.ID.キャンセル));
		Assert.Equal("SET 3ABCDEFG", CardGlobal.GetMarketSetName(2));
		Assert.Equal(1, WindowManager.GetWindowNum());	// only the editor: no message
		Tap(S(CardStrings.ID.閉じる));
		Assert.Equal(0, WindowManager.GetWindowNum());
	}
}
