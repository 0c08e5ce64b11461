/*
 * Runs a one-shot yes/no dialog that asks whether to pay a skill's extra mana when a card is
 * played. StartSelector stores the card, skill and callback and sets focus. Draw, called each GUI
 * pass, shows the prompt and the card; a button press deducts mana if Yes was chosen and calls
 * End. End clears the state and sub mode before it invokes the callback with the choice.
 */
using UnityEngine;

/// <summary>
/// ペイアドセレクター（召喚時に追加の魔力を支払うか選ぶ）
/// </summary>
public class CardPayAddSelector
{
	public delegate void OnSelect(bool isUse, Card.Skill skill);

	/// <summary>
	/// The single shared instance, created lazily by GetInstance.
	/// </summary>
	private static CardPayAddSelector instance;

	public bool isFocus = false;

	private Card card = null;
	private Card.Skill skill = null;
	private OnSelect onSelect = null;

	public static CardPayAddSelector GetInstance()
	{
		if (instance == null)
		{
			instance = new CardPayAddSelector();
		}
		return instance;
	}

	public void Init()
	{
		isFocus = false;
		card = null;
		skill = null;
		onSelect = null;
	}

	/// <summary>
	/// 使用コストと追加の魔力を支払えるか（使用コストはまだ支払われていない）
	/// </summary>
	public bool IsCanUse(Card _card, Card.Skill _skill)
	{
		// Mana must cover both costs at once: mana 5 with useCost 3 and param 2 passes, and mana 4
		// fails. The result is also false when the skill is null or is not a pay-add skill.
		return (_skill != null) && _skill.IsPayAdd() && (_card.owner.mana >= _card.useCost + _skill.param);
	}

	public void StartSelector(Card _card, Card.Skill _skill, OnSelect _onSelect)
	{
		card = _card;
		skill = _skill;
		onSelect = _onSelect;
		isFocus = true;

		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);
	}

	public void Update()
	{
		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.LookCard);
	}

	public void Draw()
	{
		if (!isFocus)
		{
			return;
		}

		Rect screenRect = GUIHelper.GetScreenAreaRect();
		//背景を暗くして、下のボタンを押させない
		GUIHelper.FillRect(screenRect, new Color(0, 0, 0, 0.5f));
		GUIHelper.Button(screenRect);

		string text = string.Format(CardStrings.GetString(CardStrings.ID.を使用しますか, CardGlobal.langage), Card.GetSkillText(skill));
		GUIHelper.LabelOutline(new Vector2(screenRect.center.x, 60.0f), text, 30, Color.white, Color.black, GUIHelper.TextAlign.Center);

		float cardX = screenRect.center.x - CardImageManager.SETUMEI_SIZE_WIDTH - 20.0f;
		float cardY = 130.0f;
		CardImageManager.DrawSetumeiCard(card.imageType, card.id, cardX, cardY);

		float x = screenRect.center.x + 40.0f;
		float y = cardY + 180.0f;
		float width = 200.0f;
		float height = 80.0f;

		//はい
		if (GUIHelper.Button(new Rect(x, y, width, height), CardStrings.GetString(CardStrings.ID.はい, CardGlobal.langage), CardConsts.ColorButtonBack, CardConsts.ColorButtonText))
		{
			SE.Play(SE.ID.MenuOK);

			//追加の魔力を支払う
			bool isUse = card.owner.mana >= skill.param;
			if (isUse)
			{
				card.owner.AddMana(-skill.param);
			}
			End(isUse);
			return;
		}

		//いいえ
		if (GUIHelper.Button(new Rect(x + width + 20.0f, y, width, height), CardStrings.GetString(CardStrings.ID.いいえ, CardGlobal.langage), CardConsts.ColorButtonBack2, CardConsts.ColorButtonText))
		{
			SE.Play(SE.ID.MenuDisable);
			End(false);
			return;
		}
	}

	/// <summary>
	/// 閉じてからコールバックを呼ぶ（対象選択が続くため）
	/// </summary>
	private void End(bool isUse)
	{
		// Copied to locals because Init below clears both fields before the callback runs.
		OnSelect callback = onSelect;
		Card.Skill useSkill = skill;

		Init();
		GlobalRPC.SetSubModeOwn(GlobalRPC.SubMode.Null);

		callback(isUse, useSkill);
	}
}
