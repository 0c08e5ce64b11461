/*
 * Shows one card enlarged over a dimmed screen, with its stats panel and a column of action
 * buttons chosen by type. Callers set card and type, open the viewer and supply the OnButton
 * callbacks. Draw checks whether each button is available from the turn, phase and selector state.
 * A press closes the viewer and then hands the card to the matching callback or skill use. Update
 * closes the viewer once a hand selection for the shown card is no longer possible, and closing
 * resets the LookCard sub mode to Null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// カードビュワー(カードを大きく表示して、種類に応じたボタンを出す)
/// </summary>
public class CardViewer {
	public enum Type {
		Normal,					// 見るだけ
		InHandCard,				// 手札(魔力抽出・召喚・使う)
		Discard,				// 捨てる
		ExcessManaExtraction,	// 過剰魔力抽出で選ぶ
		Remodel,				// リモデリングで選ぶ
		BackToMarket,			// マーケットに戻すカードを選ぶ
		ExecuteSkill,			// 場のカードのスキルを使う
		GetSupply,				// マーケットから選ぶ
		ViewSupply,				// マーケットを見るだけ
	}

	private const float CARD_X = 40.0f;
	private const float CARD_Y = 50.0f;
	private const float INFO_X = 560.0f;
	private const float INFO_WIDTH = 570.0f;
	private const float BUTTON_WIDTH = 200.0f;
	private const float BUTTON_HEIGHT = 100.0f;
	private const float BUTTON_MARGIN = 20.0f;

	/// <summary>
	/// Receives the card the viewer was showing when the button was pressed.
	/// </summary>
	public delegate void OnButton(Card card);

	public OnButton onButtonManaExtraction;
	public OnButton onButtonUseCard;
	public OnButton onButtonDiscard;
	public OnButton onButtonExcessManaExtraction;
	public OnButton onButtonRemodel;
	public OnButton onButtonBackToMarket;
	public OnButton onButtonGetSupply;

	public Card card;
	public Type type;

	private bool _isOpen;

	/// <summary>
	/// 閉じた時はカード鑑賞モードを戻す
	/// </summary>
	public bool isOpen {
		get { return _isOpen; }
		// Acts only on a change from open to closed. It resets the sub mode only if that mode is
		// still LookCard, so a mode set elsewhere in the meantime is left alone.
		set {
			if (_isOpen && !value) {
				if (GlobalRPC.subModeOwn == GlobalRPC.SubMode.LookCard) {
					GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);
				}
			}
			_isOpen = value;
		}
	}

	private static CardViewer mInstance;

	public CardViewer() {
	}

	public static CardViewer GetInstance() {
		if (mInstance == null) {
			mInstance = new CardViewer();
		}
		return mInstance;
	}

	public void Init() {
		isOpen = false;
		card = null;
		type = Type.Normal;
	}

	public void Update() {
		// Does nothing while the viewer is closed or has no card. Otherwise the checks below close
		// it when, for example, the discard count reaches zero or the card leaves the hand.
		if (!isOpen || card == null) return;

		// 選択中の手札が選べなくなったら閉じる
		if (type == Type.Discard && !CanDiscard()) {
			isOpen = false;
		}
		else if ((type == Type.ExcessManaExtraction || type == Type.Remodel || type == Type.BackToMarket) && !CanSelectHand()) {
			isOpen = false;
		}
	}

	public void Draw() {
		if (!isOpen || card == null) return;

		var srect = GUIHelper.GetScreenAreaRect();

		// 背景を塗りつぶして、下のボタンを押させない
		GUIHelper.FillRect(srect, new Color(0, 0, 0, 0.5f));
		GUIHelper.Button(srect);

		CardImageManager.DrawViewingCard(CardImageManager.ImageType.Middle, card.id, CARD_X, CARD_Y);

		DrawInfo();

		// English labels use a smaller font, 24 instead of 30.
		var fontSize = 30;
		if (CardGlobal.langage == CardLangage.English) {
			fontSize = 24;
		}

		// The card is read into a local so the callbacks get the card that was drawn this frame.
		var viewCard = card;
		// Buttons stack downward in a right-hand column. A 1280-wide screen gives bx 1060, with
		// the first button at y 50 and the next at y 170.
		var bx = srect.width - BUTTON_MARGIN - BUTTON_WIDTH;
		var by = CARD_Y;

		if (type == Type.InHandCard) {
			if (DrawButton(new Rect(bx, by, BUTTON_WIDTH, BUTTON_HEIGHT), CardStrings.GetString(CardStrings.ID.魔力抽出, CardGlobal.langage), CanManaExtraction(), fontSize)) {
				// Closing before the callback resets the sub mode first, and the return skips the
				// rest of this frame's drawing.
				isOpen = false;
				onButtonManaExtraction(viewCard);
				return;
			}
			by += BUTTON_HEIGHT + BUTTON_MARGIN;

			var useText = CardStrings.GetString(viewCard.IsCreature() ? CardStrings.ID.召喚 : CardStrings.ID.使う, CardGlobal.langage);
			if (DrawButton(new Rect(bx, by, BUTTON_WIDTH, BUTTON_HEIGHT), useText, CanUseCard(), fontSize)) {
				isOpen = false;
				onButtonUseCard(viewCard);
				return;
			}
		}
		else if (type == Type.Discard) {
			if (DrawButton(new Rect(bx, by, BUTTON_WIDTH, BUTTON_HEIGHT), CardStrings.GetString(CardStrings.ID.捨てる, CardGlobal.langage), CanDiscard(), fontSize)) {
				isOpen = false;
				onButtonDiscard(viewCard);
				return;
			}
		}
		else if (type == Type.ExcessManaExtraction || type == Type.Remodel || type == Type.BackToMarket) {
			if (DrawButton(new Rect(bx, by, BUTTON_WIDTH, BUTTON_HEIGHT), CardStrings.GetString(CardStrings.ID.選ぶ, CardGlobal.langage), CanSelectHand(), fontSize)) {
				isOpen = false;
				SE.Play(SE.ID.MenuOK);
				// The three selection types share one button and differ only in which callback
				// receives the card.
				if (type == Type.ExcessManaExtraction) {
					onButtonExcessManaExtraction(viewCard);
				}
				else if (type == Type.Remodel) {
					onButtonRemodel(viewCard);
				}
				else {
					onButtonBackToMarket(viewCard);
				}
				return;
			}
		}
		else if (type == Type.ExecuteSkill) {
			// Draws one button per executable skill, each 120 units below the previous one. Each
			// uses a fixed font size of 20 and the skill's own usability check.
			foreach (var skill in viewCard.GetExecutableSkills()) {
				var skillText = string.Format(CardStrings.GetString(CardStrings.ID.を使う, CardGlobal.langage), Card.GetSkillText(skill));
				if (DrawButton(new Rect(bx, by, BUTTON_WIDTH, BUTTON_HEIGHT), skillText, CardSkillUse.CanUseSkill(viewCard, skill), 20)) {
					isOpen = false;
					SE.Play(SE.ID.MenuOK);
					CardSkillUse.UseSkill(viewCard, skill);
					return;
				}
				by += BUTTON_HEIGHT + BUTTON_MARGIN;
			}
		}
		else if (type == Type.GetSupply) {
			// Enabled only when a get-supply callback is set and SupplySelector allows the card.
			if (DrawButton(new Rect(bx, by, BUTTON_WIDTH, BUTTON_HEIGHT), CardStrings.GetString(CardStrings.ID.選ぶ, CardGlobal.langage), onButtonGetSupply != null && SupplySelector.CanGet(viewCard), fontSize)) {
				isOpen = false;
				SE.Play(SE.ID.MenuOK);
				onButtonGetSupply(viewCard);
				return;
			}
		}

		// 閉じるボタン
		var closeText = CardStrings.GetString(CardStrings.ID.キャンセル, CardGlobal.langage);
		// View-only types label the close button Back, and all other types say Cancel. The button
		// sits at the bottom of the column and works in every type.
		if (type == Type.Normal || type == Type.ViewSupply) {
			closeText = CardStrings.GetString(CardStrings.ID.戻る, CardGlobal.langage);
		}
		if (GUIHelper.Button(new Rect(bx, srect.height - BUTTON_MARGIN - BUTTON_HEIGHT, BUTTON_WIDTH, BUTTON_HEIGHT), closeText, CardConsts.ColorButtonBack2, CardConsts.ColorButtonText, fontSize, 3.0f)) {
			SE.Play(SE.ID.MenuDisable);
			isOpen = false;
		}
	}

	/// <summary>
	/// カードの情報(名前・種類・コスト・魔力・パワー/タフネス・スキル・説明・フレーバー)
	/// </summary>
	private void DrawInfo() {
		// The panel is as tall as the viewing card image. y advances after each drawn line: 34 per
		// stat or skill line and 24 per wrapped text line.
		var rect = new Rect(INFO_X, CARD_Y, INFO_WIDTH, CardImageManager.VIEWING_SIZE_HEIGHT);
		GUIHelper.FillRect(rect, CardConsts.ColorWindowBack);
		GUIHelper.DrawRect(rect, Color.black, 3.0f);

		var x = rect.x + 20.0f;
		var y = rect.y + 20.0f;
		var lang = CardGlobal.langage;

		GUIHelper.LabelOutline(new Vector2(x, y), card.name, 40, Color.white, Color.black, GUIHelper.TextAlign.Left);
		y += 56.0f;
		GUIHelper.LabelOutline(new Vector2(x, y), CardStrings.GetTypeName(card.type, lang), 26, CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Left);
		y += 44.0f;

		// マーケットでは値下げ後のコスト
		var getCost = card.getCost;
		if (type == Type.GetSupply || type == Type.ViewSupply) {
			getCost = card.totalGetCost;
		}
		var lines = new List<string>();
		lines.Add(CardStrings.GetString(CardStrings.ID.購入コスト, lang) + " : " + getCost);
		lines.Add(CardStrings.GetString(CardStrings.ID.使用コスト, lang) + " : " + card.useCost);
		lines.Add(CardStrings.GetString(CardStrings.ID.抽出魔力値, lang) + " : " + card.mana);
		if (card.IsCreature()) {
			lines.Add(CardStrings.GetString(CardStrings.ID.攻撃力, lang) + " : " + card.totalSt);
			lines.Add(CardStrings.GetString(CardStrings.ID.体力, lang) + " : " + card.totalHp);
		}
		foreach (var skill in card.GetSkillAll()) {
			var skillText = Card.GetSkillText(skill);
			// A skill whose text is empty adds no line.
			if (skillText != string.Empty) {
				lines.Add(skillText);
			}
		}
		foreach (var line in lines) {
			GUIHelper.LabelOutline(new Vector2(x, y), line, 26, Color.white, Color.black, GUIHelper.TextAlign.Left);
			y += 34.0f;
		}
		y += 10.0f;

		// 説明とフレーバーは幅で折り返す
		var textWidth = rect.width - 40.0f;
		if (!string.IsNullOrEmpty(card.comment)) {
			foreach (string line in TextureText.SplitTextByWidth(card.comment, 20, textWidth)) {
				GUIHelper.LabelOutline(new Vector2(x, y), line, 20, Color.white, Color.black, GUIHelper.TextAlign.Left);
				y += 24.0f;
			}
			y += 10.0f;
		}
		if (!string.IsNullOrEmpty(card.flavorText)) {
			foreach (string line in TextureText.SplitTextByWidth(card.flavorText, 20, textWidth)) {
				GUIHelper.LabelOutline(new Vector2(x, y), line, 20, CardConsts.ColorWindowText, Color.black, GUIHelper.TextAlign.Left);
				y += 24.0f;
			}
		}
	}

	/// <summary>
	/// 使えない時は薄く描いて、押しても何もしない
	/// </summary>
	private bool DrawButton(Rect rect, string text, bool isEnable, int fontSize) {
		if (isEnable) {
			return GUIHelper.Button(rect, text, CardConsts.ColorButtonBack, CardConsts.ColorButtonText, fontSize, 3.0f);
		}

		// A disabled button is still drawn through GUIHelper.Button at 40% alpha. A press on it is
		// consumed and plays the disabled sound, but the method returns false. GUI.color is
		// restored so later drawing is not faded.
		var save = GUI.color;
		GUI.color = ColorHelper.ColorByAlpha(save, 0.4f);
		var isPush = GUIHelper.Button(rect, text, CardConsts.ColorButtonBack, CardConsts.ColorButtonText, fontSize, 3.0f);
		GUI.color = save;
		if (isPush) {
			SE.Play(SE.ID.MenuDisable);
		}
		return false;
	}

	// 自分のターンのメインフェイズ
	private bool IsOwnMainPhase() {
		// Also false while HandSelector has focus, so hand actions wait until that selection ends.
		return GlobalRPC.IsOwnTurn() && GlobalRPC.modeOwn == GlobalRPC.Mode.MainPhase && !HandSelector.isFocus;
	}

	private bool CanManaExtraction() {
		return card.mana > 0 && IsOwnMainPhase();
	}

	private bool CanUseCard() {
		return CardUse.CanUseCard(CardGlobal.playerDataOwn, card) && IsOwnMainPhase();
	}

	private bool CanDiscard() {
		// Requires an open discard selection with discards left, and the card must still be in the
		// player's own hand.
		return DiscardSelector.isFocus && DiscardSelector.discardLeft > 0 && CardGlobal.playerDataOwn.hand.IsExistCard(card);
	}

	private bool CanSelectHand() {
		return HandSelector.isFocus && HandSelector.selectLeft > 0 && CardGlobal.playerDataOwn.hand.IsExistCard(card);
	}
}
