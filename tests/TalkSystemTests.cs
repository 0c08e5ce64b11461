/*
 * Exercises TalkSystem's phrase queue through GuiHost, with Update in the update step and Draw in
 * the GUI step. A phrase is typed out over time. A tap first completes its text, and the next tap
 * advances to the following phrase. Each phrase's start and end callbacks and onFinishTalk fire in
 * order, and while talk shows, taps do not reach buttons drawn under it. Other tests cover
 * ClearPhrase, taps while the talk is not drawn, and the parsers' fallbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TalkSystemTests
{
	[Fact]
	public void TwoPhrasesAreToldInOrderAndTapsDoNotReachButtons()
	{
		List<string> events = new List<string>();
		bool shown = false;
		int buttonPushes = 0;
		// Keeps Update's result, which stays true while a phrase is showing, to check when the
		// talk ends.
		GuiHost.Open(() => { shown = TalkSystem.Update(); }, () => {
			// A full-screen button drawn before the talk catches any tap the talk lets through.
			if (GUIHelper.Button(GUIHelper.GetScreenAreaRect())) {
				buttonPushes++;
			}
			TalkSystem.Draw();
		});
		TalkSystem.Init();
		string first = "はじめまして、ウィッチ・デュエル・パンプキンへようこそ！";
		TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Egao, TalkSystem.FacePlace.OverCenter, first, 28, 5f, SE.ID.Click, SE.ID.Talk,
			() => events.Add("start1"), () => events.Add("end1"));
		TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Normal, TalkSystem.FacePlace.OverCenter, "またね", 28, 20f, SE.ID.Click, SE.ID.Talk,
			() => events.Add("start2"), () => events.Add("end2"));
		TalkSystem.onFinishTalk = () => events.Add("finish");

		Player.Frames(30);	// typed at 5 characters a second: not all shown yet
		Assert.True(shown);
		Assert.Equal(new[] { "start1" }, events);
		Assert.DoesNotContain("\"" + first + "\"", Player.Screen());

		Player.Run("tap 600 400");	// shows the whole text
		Assert.Contains("\"" + first + "\"", Player.Screen());
		Assert.Equal(new[] { "start1" }, events);

		Player.Run("tap 600 400");	// next phrase
		// The second tap ends the first phrase and starts the next one, in that order.
		Assert.Equal(new[] { "start1", "end1", "start2" }, events);
		// 2 - 1: one of the two phrases has been consumed.
		Assert.Equal(2 - 1, TalkSystem.GetPhraseCount());

		Player.Run("tap 600 400");
		Assert.Equal(new[] { "start1", "end1", "start2", "end2", "finish" }, events);
		Assert.False(shown);
		// No tap during the talk reached the button beneath.
		Assert.Equal(0, buttonPushes);

		// nothing left: the next tap goes to the button, and onFinishTalk is not called again
		Player.Run("tap 600 400");
		Assert.Equal(1, buttonPushes);
		Assert.Equal(5, events.Count);
	}

	[Fact]
	public void ClearPhraseDropsTheTalkWithoutCallbacks()
	{
		List<string> events = new List<string>();
		GuiHost.Open(() => TalkSystem.Update(), () => TalkSystem.Draw());
		TalkSystem.Init();
		TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Kanashimi, TalkSystem.FacePlace.OverCenter, "a", null, () => events.Add("end"));
		TalkSystem.onFinishTalk = () => events.Add("finish");
		Player.Frames(2);

		// ClearPhrase drops the queued phrase without calling its end callback or onFinishTalk, so
		// the later tap has nothing to dismiss.
		TalkSystem.ClearPhrase();
		Player.Run("tap 600 400");
		Assert.Equal(0, TalkSystem.GetPhraseCount());
		Assert.Empty(events);
	}

	[Fact]
	public void TapsAreIgnoredWhileThePhraseIsNotDrawn()
	{
		bool draw = false;
		int ends = 0;
		// Draw runs only once draw is set, so at first the phrase is queued but never drawn.
		GuiHost.Open(() => TalkSystem.Update(), () => { if (draw) { TalkSystem.Draw(); } });
		TalkSystem.Init();
		TalkSystem.AddPhrase(CharaID.UnityChan, FaceID.Normal, TalkSystem.FacePlace.OverCenter, "a", null, () => ends++);

		Player.Run("tap 600 400");	// the screen shows something else (e.g. loading): not dismissed unseen
		Player.Run("tap 600 400");
		Assert.Equal(0, ends);
		Assert.Equal(1, TalkSystem.GetPhraseCount());

		draw = true;
		Player.Run("tap 600 400");
		// Once the phrase is drawn, a single tap dismisses it.
		Assert.Equal(1, ends);
	}

	[Fact]
	public void UnknownNamesFromTheNewsFallBack()
	{
		Assert.Equal(FaceID.Bisyou, FaceID_Parser.Parse("bisyou"));
		// Unknown or missing names fall back: Angry gives Normal, a null character gives the
		// default, and 7 gives OverCenter. Lower-case bisyou still parses as Bisyou.
		Assert.Equal(FaceID.Normal, FaceID_Parser.Parse("Angry"));
		Assert.Equal(CharaID.UnityChan, CharaID_Parser.Parse(null));
		Assert.Equal(TalkSystem.FacePlace.OverCenter, TalkSystem.FacePlace_Parser.Parse("7"));
	}
}
