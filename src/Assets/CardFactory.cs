/*
 * Builds a game card from a Card.ID by running one switch that chooses the card's type, five
 * integer stats, illustration path, skills, localized text and font sizes. After the switch it
 * sets the guid and owner and, by default, registers the card with CardManager. The three shorter
 * CreateCard overloads fill in the missing arguments and forward to the full overload, so every
 * creation path runs the same switch and the same tail. Text comes from CardStrings lookups for
 * the requested language. The numeric card parameters are stored on the card and also fed into
 * those strings, so a skill's argument and the number shown in its text come from the same field.
 */
using UnityEngine;

/// <summary>
/// Has only static factory methods and no fields, so an instance carries no state and callers use
/// the CreateCard overloads directly.
/// </summary>
public class CardFactory
{

	public CardFactory ()
	{
	}

	/// <summary>
	/// Creates the card.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="id">Identifier.</param>
	public static Card CreateCard (Card.ID id, CardLangage langage) {
		// Passes a null guid, which leaves the card's constructor-assigned guid in place, and a
		// null owner. Registration with CardManager still happens because the flag is passed as
		// true.
		return CreateCard (id, langage, null, null, true);
	}

	/// <summary>
	/// Creates the card.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="owner">Owner.</param>
	public static Card CreateCard (Card.ID id, CardLangage langage, NetworkPlayerData owner) {
		// Same as the id-only overload except that the owner is recorded on the card before it is
		// registered with CardManager.
		return CreateCard (id, langage, null, owner, true);
	}

	/// <summary>
	/// Creates the card.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="owner">Owner.</param>
	/// <param name="guid">Guid.</param>
	public static Card CreateCard (Card.ID id, CardLangage langage, string guid, NetworkPlayerData owner) {
		// Passes a caller-chosen guid. The full overload writes it over the card's own guid before
		// registration, so CardManager only ever sees the card with this guid.
		return CreateCard (id, langage, guid, owner, true);
	}

	/// <summary>
	/// Creates the card.
	/// </summary>
	/// <returns>The card.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="owner">Owner.</param>
	/// <param name="guid">Guid.</param>
	/// <param name="isRegistCardManager">If set to <c>true</c> is regist card manager.</param>
	public static Card CreateCard (Card.ID id, CardLangage langage, string guid, NetworkPlayerData owner, bool isRegistCardManager) {
		// Every case, the default included, assigns a new Card, so card is non-null once the
		// switch ends and the tail below can dereference it without a check.
		Card	card	= null;

		// Each case constructs the Card first and then sets optional fields on it. Any field a
		// case leaves alone, such as flavor text or a font size, keeps whatever value the Card
		// constructor gave it.
		switch (id) {
		// The four mana source cases add no skills and set no comment, only the image path and
		// flavor text. Like every Witchcraft case further down, they pass zero for the last two
		// integer stats.
		case Card.ID.ManaSeed:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.魔力の種, langage), 
				Card.Type.ManaSource, 0, 0, 1, 0, 0);
			card.imageFileName	= "card_illust\\ManaSeed.png";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.魔力の種のフレーバー, langage);
			break;
		case Card.ID.ManaFruit:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.魔力の実, langage), 
				Card.Type.ManaSource, 3, 0, 2, 0, 0);
			card.imageFileName	= "card_illust\\ManaFruit.png";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.魔力の実のフレーバー, langage);
			break;
		case Card.ID.ManaAlcohol:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.魔力の酒, langage), 
				Card.Type.ManaSource, 6, 0, 3, 0, 0);
			card.imageFileName	= "card_illust\\ManaAlcohol.png";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.魔力の酒のフレーバー, langage);
			break;
		case Card.ID.ManaCristal:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.魔力の結晶, langage), 
				Card.Type.ManaSource, 8, 0, 5, 0, 0);
			card.imageFileName = "card_illust\\ManaCristal.png";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.魔力の結晶のフレーバー, langage);
			break;
		// A creature with no skills gets no comment text at all, so its rules area holds only
		// whatever default the Card provides, plus the flavor text.
		case Card.ID.BlackCat:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.黒猫, langage), 
				Card.Type.Creature, 0, 1, 0, 1, 1);
			card.imageFileName	= "card_illust\\BlackCat.png";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.黒猫のフレーバー, langage);
			break;
		case Card.ID.Crow:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.カラス, langage), 
				Card.Type.Creature, 2, 1, 0, 1, 1);
			card.imageFileName	= "card_illust\\Crow.png";
			// For this card the skills are added in the same order as their descriptions are
			// concatenated into comment below, so the text lists Flying before SpeedAssult to
			// match.
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			// The two descriptions are separated by a blank line ("\n\n"). Cases such as FireHorse
			// and Vampire join theirs with a single "\n", and that choice alone sets the spacing
			// of the combined text.
			card.comment		= CardStrings.GetString (CardStrings.ID.飛行の説明, langage)
				+ "\n\n" + CardStrings.GetString (CardStrings.ID.速攻の説明, langage);
			// Only English gets the smaller comment font here. Other languages keep the size set
			// by the Card constructor, because no else branch is given.
			if (langage == CardLangage.English) {
				card.commentFontSize	= 10;
			}
			card.flavorText		= CardStrings.GetString (CardStrings.ID.カラスのフレーバー, langage);
			break;
		case Card.ID.Skeleton:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.スケルトン, langage), 
				Card.Type.Creature, 2, 2, 0, 2, 2);
			card.imageFileName	= "card_illust\\Skeleton.png";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.スケルトンのフレーバー, langage);
			break;
		case Card.ID.MermaidPrincess:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.人魚姫, langage), 
				Card.Type.Creature, 2, 1, 0, 0, 1);
			card.imageFileName	= "card_illust\\MermaidPrincess.bmp";
			// The value is stored in param and then read back for both the skill argument and the
			// formatted description. Changing it here therefore changes the rule and the shown
			// number together: with 2, the 遺産 skill is built with 2 and string.Format receives 2.
			card.param	= 2;
			card.AddSkill (new Card.Skill (Card.SkillID.遺産, card.param));
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.遺産の説明, langage), card.param);
			// Set to 10 for every language, unlike the cases that branch on langage.
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.人魚姫のフレーバー, langage);
			break;
		case Card.ID.Monolith: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.モノリス, langage), 
				Card.Type.Creature, 2, 2, 0, 1, 3);
			card.imageFileName = "card_illust\\Monolith.bmp";
			// Wall and FlyingBlockable each take no argument, so no param is set and both
			// descriptions are used as plain strings rather than format templates.
			card.AddSkill (new Card.Skill (Card.SkillID.Wall));
			card.AddSkill (new Card.Skill (Card.SkillID.FlyingBlockable));
			card.comment	= CardStrings.GetString (CardStrings.ID.壁の説明, langage) + "\n\n" +
				CardStrings.GetString (CardStrings.ID.飛行ブロック可能の説明, langage);
			card.flavorText	= CardStrings.GetString (CardStrings.ID.モノリスのフレーバー, langage);
			break;
		case Card.ID.Mummy: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.マミー, langage), 
				Card.Type.Creature, 3, 2, 1, 2, 2);
			card.imageFileName	= "card_illust\\Mummy.png";
			// Shares the 遺産 skill and its description format with MermaidPrincess and
			// GhostCaptain. The three cases differ only in this param, which is 1 here and 2 for
			// the other two.
			card.param			= 1;
			card.AddSkill (new Card.Skill (Card.SkillID.遺産, card.param));
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.遺産の説明, langage), card.param);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.マミーのフレーバー, langage);
			break;
		case Card.ID.Werewolf:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.狼男, langage), 
				Card.Type.Creature, 3, 2, 0, 2, 2);
			card.imageFileName	= "card_illust\\Werewolf.png";
			// Funsho is created without a numeric argument, so its description needs no
			// string.Format.
			card.AddSkill (new Card.Skill (Card.SkillID.Funsho));
			card.comment		= CardStrings.GetString (CardStrings.ID.焚書の説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.狼男のフレーバー, langage);
			break;
		case Card.ID.ElvenArcher:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.エルフの射手, langage), 
				Card.Type.Creature, 3, 2, 0, 1, 2);
			card.imageFileName	= "card_illust\\ElvenArcher.bmp";
			// param and param2 feed both the skill and the text. With param 1 and param2 2, the
			// skill is built as Arrow(1, 2, 2) and the description is formatted with 1 and 2.
			card.param 			= 1;
			card.param2			= 2;
			// param2 is passed twice, as the Arrow skill's second and third arguments. Changing
			// param2 changes both of those and the second value in the text.
			card.AddSkill (new Card.Skill (Card.SkillID.Arrow, card.param, card.param2, card.param2));
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.弓矢の説明, langage), card.param, card.param2);
			card.commentFontSize	= 10;
			card.flavorText	= CardStrings.GetString (CardStrings.ID.エルフの射手のフレーバー, langage);
			break;
		case Card.ID.FireHorse: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.火の馬, langage), 
				Card.Type.Creature, 3, 1, 0, 2, 1);
			card.imageFileName	= "card_illust\\Hinouma.png";
			card.param	= 1;
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			// Only the ReturnFire skill takes param. SpeedAssult is argument-free, so only the
			// second half of the comment is run through string.Format.
			card.AddSkill (new Card.Skill (Card.SkillID.ReturnFire, card.param));
			// The plain speed-assault description and the formatted ReturnFire text are joined by
			// a single newline. The ReturnFire text is formatted with param 1.
			card.comment	= CardStrings.GetString (CardStrings.ID.速攻の説明, langage) + "\n" +
				string.Format (CardStrings.GetString (CardStrings.ID.帰り火の説明, langage), card.param);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.火の馬のフレーバー, langage);
			break;
		case Card.ID.Leprechaun: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.レプラコーン, langage), 
				Card.Type.Creature, 3, 2, 0, 1, 1);
			card.imageFileName	= "card_illust\\Leprechaun.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.AGoodDream));
			card.comment		= CardStrings.GetString (CardStrings.ID.良い夢をの説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.レプラコーンのフレーバー, langage);
			break;
		case Card.ID.Grizzly:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.グリズリー, langage), 
				Card.Type.Creature, 4, 2, 0, 2, 3);
			card.imageFileName	= "card_illust\\Grizzly.png";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.グリズリーのフレーバー, langage);
			break;
		case Card.ID.Phoenix:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.フェニックス, langage), 
				Card.Type.Creature, 4, 2, 1, 2, 1);
			card.imageFileName	= "card_illust\\Phoenix.bmp";
			card.param			= 1;
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			card.AddSkill (new Card.Skill (Card.SkillID.Resurrection));
			card.comment		= 
				CardStrings.GetString (CardStrings.ID.飛行, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.復活の説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.フェニックスのフレーバー, langage);
			break;
		case Card.ID.LittleWitch: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.リトルウィッチ, langage), 
				Card.Type.Creature, 4, 2, 0, 2, 1);
			card.imageFileName = "card_illust\\LittleWitch.bmp";
			// Magicbolt takes two arguments, param then param2. Here they are 1 and 2, while Lich
			// below builds the same skill and the same description format with 2 and 2.
			card.param = 1;
			card.param2 = 2;
			card.AddSkill (new Card.Skill (Card.SkillID.Magicbolt, card.param, card.param2));
			card.comment	= string.Format (
				CardStrings.GetString (CardStrings.ID.魔弾の説明, langage), card.param, card.param2);
			card.commentFontSize	= 10;
			card.flavorText	= CardStrings.GetString (CardStrings.ID.リトルウィッチのフレーバー, langage);
			break;
		case Card.ID.Centaur: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ケンタウロス, langage), 
				Card.Type.Creature, 4, 2, 0, 2, 2);
			card.imageFileName = "card_illust\\Centaur.bmp";
			// Centaur, WerecatArcher and ElvenArcher all build Arrow the same way. Centaur uses
			// param 2 and param2 1, giving Arrow(2, 1, 1), the reverse of ElvenArcher's 1 and 2.
			card.param = 2;
			card.param2 = 1;
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			card.AddSkill (new Card.Skill (Card.SkillID.Arrow, card.param, card.param2, card.param2));
			// The short 速攻 string is used here rather than 速攻の説明, and it is joined to the
			// formatted Arrow description by one newline.
			card.comment	= CardStrings.GetString (CardStrings.ID.速攻, langage) + "\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.弓矢の説明, langage), card.param, card.param2);
			// An if/else like this one sets the size for every language: 9 for English and 10
			// otherwise. A lone if sets it only for English.
			if (langage == CardLangage.English) {
				card.commentFontSize	= 9;
			} else {
				card.commentFontSize	= 10;
			}
			break;
		case Card.ID.WerecatArcher:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.猫人族の射手, langage), 
				Card.Type.Creature, 4, 2, 0, 1, 1);
			// The name font size is changed only for English, so other languages keep the Card's
			// default name size.
			if (langage == CardLangage.English) {
				card.nameFontSize	= 15;
			}
			card.imageFileName	= "card_illust\\WerecatArcher.bmp";
			// With param 3 and param2 1, the skill becomes Arrow(3, 1, 1) and the description
			// receives 3 and 1.
			card.param = 3;
			card.param2 = 1;
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			card.AddSkill (new Card.Skill (Card.SkillID.Arrow, card.param, card.param2, card.param2));
			card.comment	= CardStrings.GetString (CardStrings.ID.速攻, langage) + "\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.弓矢の説明, langage), card.param, card.param2);
			if (langage == CardLangage.English) {
				card.commentFontSize	= 9;
			} else {
				card.commentFontSize	= 10;
			}
			card.flavorText	= CardStrings.GetString (CardStrings.ID.猫人族の射手のフレーバー, langage);
			break;
		case Card.ID.Sage: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.セージ, langage), 
				Card.Type.Creature, 4, 2, 0, 1, 1);
			card.imageFileName	= "card_illust\\Sage.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.Recycling));
			card.comment		= CardStrings.GetString (CardStrings.ID.リサイクルの説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.セージのフレーバー, langage);
			break;
		case Card.ID.HerdWolf: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.群れ狼, langage), 
				Card.Type.Creature, 5, 1, 0, 1, 1);
			card.imageFileName	= "card_illust\\HerdWolf.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			// Both skills are argument-free, so the comment is two plain CardStrings lookups
			// joined by a newline.
			card.AddSkill (new Card.Skill (Card.SkillID.Crowd));
			card.comment		= CardStrings.GetString (CardStrings.ID.速攻, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.群集の説明, langage);
			// Only English drops to 9; other languages keep the Card's default comment size.
			if (langage == CardLangage.English) {
				card.commentFontSize	= 9;
			}
			card.flavorText		= CardStrings.GetString (CardStrings.ID.群れ狼のフレーバー, langage);
			break;
		case Card.ID.Loner:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.一匹狼, langage), 
				Card.Type.Creature, 3, 2, 0, 2, 2);
			card.imageFileName	= "card_illust\\Loner.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			// Loner uses the full speed-assault description because it is the card's only skill.
			// Multi-skill cards such as HerdWolf use the short 速攻 string instead.
			card.comment		= CardStrings.GetString (CardStrings.ID.速攻の説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.一匹狼のフレーバー, langage);
			break;
		case Card.ID.DeathApprentice: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.死神見習い, langage), 
				Card.Type.Creature, 5, 2, 1, 2, 1);
			if (langage == CardLangage.English) {
				card.nameFontSize		= 14;
			}
			card.imageFileName	= "card_illust\\DeathApprentice.png";
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			// 集魂 is created with no argument, so no param is set for this card.
			card.AddSkill (new Card.Skill (Card.SkillID.集魂));
			card.comment		= CardStrings.GetString (CardStrings.ID.飛行, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.集魂の説明, langage);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.死神見習いのフレーバー, langage);
			break;
		case Card.ID.Buffalo: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.バッファロー, langage), 
				Card.Type.Creature, 5, 2, 1, 3, 1);
			card.imageFileName = "card_illust\\Buffalo.png";
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			// OverAttack takes no argument here. The Golem, Troll, Dragon, Magatsukami and
			// Behemoth cases reuse it the same way.
			card.AddSkill (new Card.Skill (Card.SkillID.OverAttack));
			card.comment		= CardStrings.GetString (CardStrings.ID.速攻, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.オーバーアタックの説明, langage);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.バッファローのフレーバー, langage);
			break;
		case Card.ID.GhostCaptain:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.幽霊船長, langage), 
				Card.Type.Creature, 5, 3, 0, 3, 2);
			card.imageFileName	= "card_illust\\GhostCaptain.bmp";
			// Same 遺産 skill and format as MermaidPrincess, with the same value of 2, but on a card
			// with different stats.
			card.param	= 2;
			card.AddSkill (new Card.Skill (Card.SkillID.遺産, card.param));
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.遺産の説明, langage), card.param);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.幽霊船長のフレーバー, langage);
			break;
		case Card.ID.LuckyCat: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.招き猫, langage), 
				Card.Type.Creature, 5, 2, 2, 1, 2);
			card.imageFileName	= "card_illust\\Manekineko.bmp";
			card.param			= 1;
			// CatLuck is the only skill here, and it receives param 1, the same value formatted
			// into its description.
			card.AddSkill (new Card.Skill (Card.SkillID.CatLuck, card.param));
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.猫に小判の説明, langage), card.param);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.招き猫のフレーバー, langage);
			break;
		case Card.ID.Werelion: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ワーライオン, langage), 
				Card.Type.Creature, 5, 2, 0, 3, 3);
			card.imageFileName = "card_illust\\Werelion.bmp";
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ワーライオンのフレーバー, langage);
			break;
		case Card.ID.Dhampir: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ダンピール, langage), 
				Card.Type.Creature, 5, 3, 0, 3, 2);
			card.imageFileName = "card_illust\\Dhampir.bmp";
			// FirstStrike and Vampire take no arguments, so the comment is plain text joined by a
			// blank line.
			card.AddSkill (new Card.Skill (Card.SkillID.FirstStrike));
			card.AddSkill (new Card.Skill (Card.SkillID.Vampire));
			card.comment		= CardStrings.GetString (CardStrings.ID.先制攻撃, langage) + "\n\n" + 
				CardStrings.GetString (CardStrings.ID.吸血の説明, langage);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ダンピールのフレーバー, langage);
			break;
		case Card.ID.NeckOfTheFireDragon: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.火竜の首, langage), 
				Card.Type.Creature, 5, 2, 0, 2, 1);
			if (langage == CardLangage.English) {
				card.nameFontSize		= 14;
			}
			card.imageFileName = "card_illust\\NeckOfTheFireDragon.bmp";
			card.param = 1;
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			// PayAdd_FlyingSparks receives param 1, and the same 1 is formatted into its
			// description on the second line of the comment.
			card.AddSkill (new Card.Skill (Card.SkillID.PayAdd_FlyingSparks, card.param));
			card.comment		= 
				CardStrings.GetString (CardStrings.ID.飛行, langage) + "\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.ペイアド_飛び火の説明, langage), card.param);
			// English gets 9 and every other language 10, so the size is fixed for all languages.
			if (langage == CardLangage.English) {
				card.commentFontSize	= 9;
			} else {
				card.commentFontSize	= 10;
			}
			card.flavorText		= CardStrings.GetString (CardStrings.ID.火竜の首のフレーバー, langage);
			break;
		case Card.ID.QueenOfTheIce:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.氷の女王, langage), 
				Card.Type.Creature, 5, 2, 0, 2, 2);
			card.imageFileName = "card_illust\\QueenOfTheIce.bmp";
			card.param = 2;
			card.AddSkill (new Card.Skill (Card.SkillID.IceLock));
			// The comment is a plain lookup with no string.Format, so param does not appear in
			// this card's text.
			card.comment		= CardStrings.GetString (CardStrings.ID.アイスロックの説明, langage);
			if (langage == CardLangage.English) {
				card.commentFontSize	= 8;
			} else {
				card.commentFontSize	= 10;
			}
			break;
		case Card.ID.YoungYggdrasil:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.世界樹の若木, langage), 
				Card.Type.Creature, 6, 3, 2, 2, 4);
			card.imageFileName = "card_illust\\Yggdrasill.png";
			card.AddSkill (new Card.Skill (Card.SkillID.FlyingBlockable));
			card.AddSkill (new Card.Skill (Card.SkillID.FlyingBlockRevise));
			// param and param2 are assigned after the skills are added. That order has no effect
			// on the skills, since neither FlyingBlockable nor FlyingBlockRevise receives them.
			card.param		= 3;
			card.param2		= 0;
			// Here param 3 and param2 0 reach only the description, each passed through
			// CardStrings.GetRevise before string.Format uses them.
			card.comment		= CardStrings.GetString (CardStrings.ID.飛行ブロック可能の説明, langage) + "\n\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.世界樹の若木能力の説明, langage), 
				CardStrings.GetRevise (card.param), CardStrings.GetRevise (card.param2));
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.世界樹の若木のフレーバー, langage);
			break;
		case Card.ID.Minotaur:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ミノタウロス, langage), 
				Card.Type.Creature, 6, 3, 1, 4, 4);
			card.imageFileName = "card_illust\\Minotaur.bmp";
			card.flavorText	= CardStrings.GetString (CardStrings.ID.ミノタウロスのフレーバー, langage);
			break;
		case Card.ID.BlueFireDemon: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.蒼炎の悪魔, langage), 
				Card.Type.Creature, 6, 2, 2, 6, 2);
			if (langage == CardLangage.English) {
				card.nameFontSize		= 14;
			}
			card.imageFileName	= "card_illust\\BlueFireDemon.bmp";
			// param 6 is passed to the BlueFireDemon skill and formatted into its description, so
			// the skill value and the text always match.
			card.param			= 6;
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			card.AddSkill (new Card.Skill (Card.SkillID.BlueFireDemon, card.param));
			card.comment		= 
				CardStrings.GetString (CardStrings.ID.速攻, langage) + "\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.蒼炎の悪魔能力の説明, langage), card.param);
			// 9 for every language, because no langage check is made here.
			card.commentFontSize	= 9;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.蒼炎の悪魔のフレーバー, langage);
			break;
		case Card.ID.Treant: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.トレント, langage), 
				Card.Type.Creature, 6, 3, 1, 3, 5);
			card.imageFileName	= "card_illust\\Treant.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			card.AddSkill (new Card.Skill (Card.SkillID.Treant));
			card.comment		= 
				CardStrings.GetString (CardStrings.ID.飛行, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.トレント能力の説明, langage);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.トレントのフレーバー, langage);
			break;
		case Card.ID.EggsWakeUp:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.目覚める卵, langage), 
				Card.Type.Creature, 6, 2, 2, 0, 0);
			card.imageFileName	= "card_illust\\EggsWakeUp.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.Copy));
			card.comment		= CardStrings.GetString (CardStrings.ID.コピーの説明, langage);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.目覚める卵のフレーバー, langage);
			break;
		case Card.ID.Vampire:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ヴァンパイア, langage), 
				Card.Type.Creature, 7, 4, 2, 4, 4);
			card.imageFileName	= "card_illust\\Vampire.png";
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			// Vampire here is the same argument-free skill the Dhampir case adds, paired with
			// Flying instead of FirstStrike.
			card.AddSkill (new Card.Skill (Card.SkillID.Vampire));
			card.comment		= 
				CardStrings.GetString (CardStrings.ID.飛行, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.吸血の説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ヴァンパイアのフレーバー, langage);
			break;
		case Card.ID.Golem:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ストーンゴーレム, langage), 
				Card.Type.Creature, 7, 4, 1, 5, 5);
			card.imageFileName	= "card_illust\\Golem.png";
			card.AddSkill (new Card.Skill (Card.SkillID.OverAttack));
			card.comment		= CardStrings.GetString (CardStrings.ID.オーバーアタックの説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ストーンゴーレムのフレーバー, langage);
			break;
		case Card.ID.Samurai:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.侍, langage), 
				Card.Type.Creature, 7, 4, 0, 5, 2);
			// param is set before the image path; the order among these assignments makes no
			// difference, as long as param is set before the skill and format read it.
			card.param	= 4;
			card.imageFileName	= "card_illust\\Samurai.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.FirstStrike));
			// SecondSlash receives param 4, and the same 4 is formatted into the 二の太刀 description
			// after a blank line.
			card.AddSkill (new Card.Skill (Card.SkillID.SecondSlash, card.param));
			card.comment		= CardStrings.GetString (CardStrings.ID.先制攻撃の説明, langage) + "\n\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.二の太刀の説明, langage), card.param);
			// English gets 8 and other languages 9, the smallest comment sizes among the creature
			// cases.
			if (langage == CardLangage.English) {
				card.commentFontSize	= 8;
			} else {
				card.commentFontSize	= 9;
			}
			card.flavorText		= CardStrings.GetString (CardStrings.ID.侍のフレーバー, langage);
			break;
		case Card.ID.Troll: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.トロール, langage), 
				Card.Type.Creature, 7, 3, 1, 3, 3);
			card.imageFileName	= "card_illust\\Troll.bmp";
			card.param	= 2;
			card.AddSkill (new Card.Skill (Card.SkillID.OverAttack));
			card.AddSkill (new Card.Skill (Card.SkillID.PayAdd_HeavyPhysical, card.param));
			// param 2 is formatted twice, once as the raw number and once through
			// CardStrings.GetRevise, so the description's two arguments both derive from the same
			// value.
			card.comment		= CardStrings.GetString (CardStrings.ID.オーバーアタック, langage) + "\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.ペイアド_豪体の説明, langage), 
				card.param, CardStrings.GetRevise (card.param));
			if (langage == CardLangage.English) {
				card.commentFontSize	= 9;
			} else {
				card.commentFontSize	= 10;
			}
			card.flavorText		= CardStrings.GetString (CardStrings.ID.トロールのフレーバー, langage);
			break;
		case Card.ID.SatanClaus: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.サタンクローズ, langage), 
				Card.Type.Creature, 7, 3, 2, 2, 4);
			card.imageFileName	= "card_illust\\SatanClaus.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			card.AddSkill (new Card.Skill (Card.SkillID.PresentForYou));
			card.comment		= CardStrings.GetString (CardStrings.ID.飛行, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.プレゼントフォーユーの説明, langage);
			if (langage == CardLangage.English) {
				card.commentFontSize	= 9;
			} else {
				card.commentFontSize	= 10;
			}
			break;
		case Card.ID.Dragon: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ドラゴン, langage), 
				Card.Type.Creature, 8, 4, 2, 5, 5);
			card.imageFileName = "card_illust\\Dragon.png";
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			card.AddSkill (new Card.Skill (Card.SkillID.Flying));
			card.AddSkill (new Card.Skill (Card.SkillID.OverAttack));
			// The three short skill names are joined by single newlines, and no font size is set,
			// so the Card default applies.
			card.comment		= CardStrings.GetString (CardStrings.ID.速攻, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.飛行, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.オーバーアタック, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ドラゴンのフレーバー, langage);
			break;
		case Card.ID.Lich: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.リッチ, langage), 
				Card.Type.Creature, 8, 3, 3, 3, 3);
			card.imageFileName	= "card_illust\\Lich.bmp";
			card.param = 2;
			card.param2 = 2;
			// Same Magicbolt construction as LittleWitch, but with param 2 and param2 2, giving
			// Magicbolt(2, 2).
			card.AddSkill (new Card.Skill (Card.SkillID.Magicbolt, card.param, card.param2));
			card.comment	= string.Format (
				CardStrings.GetString (CardStrings.ID.魔弾の説明, langage), card.param, card.param2);
			card.commentFontSize	= 10;
			card.flavorText	= CardStrings.GetString (CardStrings.ID.リッチのフレーバー, langage);
			break;
		case Card.ID.RedOgre:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.赤鬼, langage), 
				Card.Type.Creature, 8, 3, 2, 3, 3);
			card.param	= 2;
			card.imageFileName	= "card_illust\\AkaOni.bmp";
			// Fling receives param 2, which is also the only value formatted into its description.
			card.AddSkill (new Card.Skill (Card.SkillID.Fling, card.param));
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.投げ飛ばしの説明, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.赤鬼のフレーバー, langage);
			break;
		case Card.ID.Magatsukami: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.禍津神, langage), 
				Card.Type.Creature, 8, 3, 0, 6, 3);
			card.param	= 3;
			card.imageFileName	= "card_illust\\Magatsukami.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.SpeedAssult));
			card.AddSkill (new Card.Skill (Card.SkillID.OverAttack));
			// Only the third skill takes an argument: ContractRenewalFee receives param 3.
			// SpeedAssult and OverAttack are created bare.
			card.AddSkill (new Card.Skill (Card.SkillID.ContractRenewalFee, card.param));
			// The comment has three lines. Only the last is formatted, with param 3, and the font
			// is 9 for every language.
			card.comment		= CardStrings.GetString (CardStrings.ID.速攻, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.オーバーアタック, langage) + "\n" + 
				string.Format (CardStrings.GetString (CardStrings.ID.契約更新料の説明, langage), card.param);
			card.commentFontSize	= 9;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.禍津神のフレーバー, langage);
			break;
		case Card.ID.Behemoth:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ベヒモス, langage), 
				Card.Type.Creature, 9, 5, 3, 7, 7);
			card.imageFileName	= "card_illust\\Behemoth.bmp";
			card.AddSkill (new Card.Skill (Card.SkillID.OverAttack));
			// Both skills are argument-free, and neither a param nor a font size is set.
			card.AddSkill (new Card.Skill (Card.SkillID.SecondStrike));
			card.comment		= CardStrings.GetString (CardStrings.ID.オーバーアタック, langage) + "\n" + 
				CardStrings.GetString (CardStrings.ID.後手の説明, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ベヒモスのフレーバー, langage);
			break;
		// No Witchcraft case from here to the end adds a Skill object. Each effect's numbers live
		// only in param, param2 and param3, and the description is formatted from them.
		case Card.ID.FireArrow: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ファイアアロー, langage), 
				Card.Type.Witchcraft, 2, 1, 1, 0, 0);
			card.imageFileName	= "card_illust\\Sparks.png";
			// FireArrow, FireBall, FireJavelin and Thunderbolt share one description format. They
			// differ only in param, which is 1, 2, 4 and 5 respectively.
			card.param			= 1;
			card.comment			= string.Format (
				CardStrings.GetString (CardStrings.ID.ウィッチもしくは使い魔単体火力のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ファイアアローのフレーバー, langage);
			break;
		case Card.ID.FireBall: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ファイアボール, langage), 
				Card.Type.Witchcraft, 4, 2, 2, 0, 0);
			card.imageFileName	= "card_illust\\FireBall.png";
			card.param			= 2;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.ウィッチもしくは使い魔単体火力のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ファイアボールのフレーバー, langage);
			break;
		case Card.ID.FireJavelin: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ファイアジャベリン, langage), 
				Card.Type.Witchcraft, 6, 3, 2, 0, 0);
			card.imageFileName	= "card_illust\\FireJavelin.png";
			card.param			= 4;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.ウィッチもしくは使い魔単体火力のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ファイアジャベリンのフレーバー, langage);
			break;
		case Card.ID.Thunderbolt: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.サンダーボルト, langage), 
				Card.Type.Witchcraft, 7, 4, 3, 0, 0);
			card.imageFileName	= "card_illust\\Thunderbolt.jpg";
			card.param			= 5;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.ウィッチもしくは使い魔単体火力のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.サンダーボルトのフレーバー, langage);
			break;
		case Card.ID.TriArrow: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.トライアロー, langage), 
				Card.Type.Witchcraft, 5, 4, 2, 0, 0);
			card.imageFileName	= "card_illust\\TriArrow.jpg";
			card.param			= 1;
			card.param2			= 3;
			// The description is formatted with param2, which is 3, using a format different from
			// the single-target damage cards above.
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.望む数のウィッチもしくは使い魔に対してダメージを割り振る火力のフォーマット, langage), card.param2);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.トライアローのフレーバー, langage);
			break;
		case Card.ID.CrossRain:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.十字架の雨, langage), 
				Card.Type.Witchcraft, 5, 2, 2, 0, 0);
			card.imageFileName	= "card_illust\\RainOfCross.jpg";
			// Uses its own format with param 2. EarthQuake below uses yet another format with
			// param 4.
			card.param			= 2;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.使い魔全てへの火力のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.十字架の雨のフレーバー, langage);
			break;
		case Card.ID.EarthQuake:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.アースクエイク, langage), 
				Card.Type.Witchcraft, 6, 3, 2, 0, 0);
			card.imageFileName	= "card_illust\\EarthQuake.gif";
			card.param			= 4;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.飛行を持たない全ての使い魔への火力のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.アースクエイクのフレーバー, langage);
			break;
		case Card.ID.LightOfTheJudgment:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.裁きの光, langage), 
				Card.Type.Witchcraft, 10, 5, 4, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 14;
			}
			card.imageFileName	= "card_illust\\LightOfTheJudgment.jpg";
			// param 20 is formatted into a format different from the FireArrow group, and the
			// English name font is shrunk to 14.
			card.param			= 20;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.ウィッチ単体火力のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.裁きの光のフレーバー, langage);
			break;
		case Card.ID.BloodJuice: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ブラッドジュースメイク, langage), 
				Card.Type.Witchcraft, 5, 3, 2, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 16;
			}
			card.imageFileName	= "card_illust\\BloodJuice.jpg";
			// param fields can be negative. Here param and param2 are -1 and go through
			// CardStrings.GetRevise, while param3 is passed to string.Format as the plain number
			// 1.
			card.param			= -1;
			card.param2			= -1;
			card.param3			= 1;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.ブラッドジュースメイクのフォーマット, langage), CardStrings.GetRevise (card.param), CardStrings.GetRevise (card.param2), card.param3);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ブラッドジュースメイクのフレーバー, langage);
			break;
		case Card.ID.Unsummon: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.送還, langage), 
				Card.Type.Witchcraft, 4, 3, 2, 0, 0);
			// No params are set, so the description is a plain lookup without string.Format.
			card.imageFileName	= "card_illust\\Unsummon.png";
			card.comment			= 
				CardStrings.GetString (CardStrings.ID.送還のフォーマット, langage);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.送還のフレーバー, langage);
			break;
		case Card.ID.HugeTrap:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.巨大トラバサミ, langage), 
				Card.Type.Witchcraft, 3, 3, 1, 0, 0);
			card.imageFileName	= "card_illust\\HugeTrap.jpg";
			// param 4 is the only value formatted into this card's description.
			card.param			= 4;
			card.comment		= string.Format(
				CardStrings.GetString (CardStrings.ID.巨大トラバサミのフォーマット, langage), card.param);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.巨大トラバサミのフレーバー, langage);
			break;
		case Card.ID.AntiMagicField: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.アンチマジックフィールド, langage), 
				Card.Type.Witchcraft, 4, 0, 2, 0, 0);
			card.imageFileName	= "card_illust\\AntiMagic.jpg";
			// param 1 and param2 1 are passed to string.Format as its first and second arguments.
			card.param			= 1;
			card.param2			= 1;
			card.comment		= 
				string.Format (
					CardStrings.GetString (CardStrings.ID.アンチマジックフィールドのフォーマット, langage), card.param, card.param2);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.アンチマジックフィールドのフレーバー, langage);
			break;
		case Card.ID.Remodel: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.カスタマイズ, langage), 
				Card.Type.Witchcraft, 3, 0, 1, 0, 0);
			card.imageFileName	= "card_illust\\Customize.png";
			// param 0 is formatted raw, while param2 3 goes through CardStrings.GetRevise first,
			// so the two arguments are produced differently.
			card.param			= 0;
			card.param2			= 3;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.カスタマイズのフォーマット, langage), card.param, CardStrings.GetRevise (card.param2));
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.カスタマイズのフレーバー, langage);
			break;
		case Card.ID.ExcessManaExtraction:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.過剰魔力抽出, langage), 
				Card.Type.Witchcraft, 5, 0, 1, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 15;
			}
			card.imageFileName	= "card_illust\\ExcessManaExtraction.png";
			// param 2 is used only through CardStrings.GetRevise, never as a raw number.
			card.param			= 2;
			card.comment	= string.Format (
				CardStrings.GetString (CardStrings.ID.過剰魔力抽出のフォーマット, langage), CardStrings.GetRevise (card.param));
			card.flavorText		= CardStrings.GetString (CardStrings.ID.過剰魔力抽出のフレーバー, langage);
			break;
		case Card.ID.Selection: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.取捨選択, langage), 
				Card.Type.Witchcraft, 2, 1, 1, 0, 0);
			card.imageFileName	= "card_illust\\Apple-on-Book.jpg";
			// Formatted with param 1 and param2 2, both as raw numbers.
			card.param			= 1;
			card.param2			= 2;
			card.comment		= 
				string.Format (CardStrings.GetString (CardStrings.ID.取捨選択のフォーマット, langage), card.param, card.param2);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.取捨選択のフレーバー, langage);
			break;
		case Card.ID.ImprovementPlan:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.改善案, langage), 
				Card.Type.Witchcraft, 3, 0, 0, 0, 0);
			card.imageFileName	= "card_illust\\ImprovementPlan.jpg";
			// A single raw value of 1 is formatted into the description, and the font is 10 for
			// every language.
			card.param			= 1;
			card.comment		= 
				string.Format (CardStrings.GetString (CardStrings.ID.改善案のフォーマット, langage), card.param);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.改善案のフレーバー, langage);
			break;
		case Card.ID.DreamDivination:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.夢占い, langage), 
				Card.Type.Witchcraft, 4, 0, 2, 0, 0);
			card.imageFileName	= "card_illust\\DreamDivination2.png";
			// param 2 and param2 1 are formatted raw; English gets comment size 9 and other
			// languages 10.
			card.param			= 2;
			card.param2			= 1;
			card.comment		= 
				string.Format (CardStrings.GetString (CardStrings.ID.夢占いのフォーマット, langage), card.param, card.param2);
			if (langage == CardLangage.English) {
				card.commentFontSize	= 9;
			} else {
				card.commentFontSize	= 10;
			}
			card.flavorText		= CardStrings.GetString (CardStrings.ID.夢占いのフレーバー, langage);
			break;
		case Card.ID.SpeedReading: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.速読, langage), 
				Card.Type.Witchcraft, 2, 1, 1, 0, 0);
			card.imageFileName	= "card_illust\\SpeedReading.png";
			// param 2 is the only formatted value. SuperSpeedReading below uses param 3 and param2
			// 1 with its own format.
			card.param			= 2;
			card.comment		= string.Format (CardStrings.GetString (CardStrings.ID.速読のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.速読のフレーバー, langage);
			break;
		case Card.ID.SuperSpeedReading:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.超速読, langage), 
				Card.Type.Witchcraft, 5, 1, 2, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 15;
			}
			card.imageFileName	= "card_illust\\SuperSpeedReading.jpg";
			card.param			= 3;
			card.param2			= 1;
			card.comment		= 
				string.Format (CardStrings.GetString (CardStrings.ID.超速読のフォーマット, langage), card.param, card.param2);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.超速読のフレーバー, langage);
			break;
		case Card.ID.UseYourGrandma:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.グランマのお使い, langage), 
				Card.Type.Witchcraft, 5, 0, 2, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 15;
			}
			card.imageFileName	= "card_illust\\granma.png";
			// Both values are 1 and both are formatted raw, with the English name font reduced to
			// 15.
			card.param			= 1;
			card.param2			= 1;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.グランマのお使いのフォーマット, langage), card.param, card.param2);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.グランマのお使いのフレーバー, langage);
			break;
		case Card.ID.InterestOfPopulation:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.集団の利, langage), 
				Card.Type.Witchcraft, 5, 2, 1, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 15;
			}
			card.imageFileName	= "card_illust\\InterestOfPopulation.jpg";
			// Both values are 1 but, unlike UseYourGrandma, each goes through
			// CardStrings.GetRevise before formatting.
			card.param			= 1;
			card.param2			= 1;
			card.comment		= string.Format (CardStrings.GetString (CardStrings.ID.集団の利のフォーマット, langage), 
				CardStrings.GetRevise (card.param), CardStrings.GetRevise (card.param2));
			card.flavorText		= CardStrings.GetString (CardStrings.ID.集団の利のフレーバー, langage);
			break;
		case Card.ID.Militia:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.焚書官の召喚, langage), 
				Card.Type.Witchcraft, 6, 0, 1, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 14;
			}
			card.imageFileName	= "card_illust\\Militia.png";
			// param 3 is the single formatted value, with the English name font at 14.
			card.param			= 3;
			card.comment		= string.Format (CardStrings.GetString (CardStrings.ID.焚書官のフォーマット, langage), card.param);
			card.flavorText		= CardStrings.GetString (CardStrings.ID.焚書官のフレーバー, langage);
			break;
		case Card.ID.BlackCatPresentation:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.黒猫贈呈, langage), 
				Card.Type.Witchcraft, 3, 0, 0, 0, 0);
			if (langage == CardLangage.English) {
				// 13 is the smallest name size set anywhere in the switch, and it is English-only.
				card.nameFontSize	= 13;
			}
			card.imageFileName	= "card_illust\\BackCatSend.jpeg";
			card.param			= 1;
			card.param2			= 1;
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.黒猫贈呈のフォーマット, langage), card.param, card.param2);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.黒猫贈呈のフレーバー, langage);
			break;
		case Card.ID.ShadowAttack: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.シャドウアタック, langage), 
				Card.Type.Witchcraft, 4, 0, 2, 0, 0);
			card.imageFileName	= "card_illust\\ShadowAttack.jpg";
			// ShadowAttack and LureEffect set the same values (1, 0, 0) in the same way: param
			// raw, param2 and param3 through GetRevise. They differ in format string and comment
			// font size.
			card.param			= 1;
			card.param2			= 0;
			card.param3			= 0;
			card.comment		= string.Format (CardStrings.GetString (CardStrings.ID.シャドウアタックのフォーマット, langage), 
				card.param, CardStrings.GetRevise (card.param2), CardStrings.GetRevise (card.param3));
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.シャドウアタックのフレーバー, langage);
			break;
		case Card.ID.LureEffect: 
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.ルアー効果, langage), 
				Card.Type.Witchcraft, 4, 0, 2, 0, 0);
			card.imageFileName	= "card_illust\\LureEffect.png";
			card.param			= 1;
			card.param2			= 0;
			card.param3			= 0;
			card.comment		= string.Format (CardStrings.GetString (CardStrings.ID.ルアー効果のフォーマット, langage), 
				card.param, CardStrings.GetRevise (card.param2), CardStrings.GetRevise (card.param3));
			card.commentFontSize	= 9;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.ルアー効果のフレーバー, langage);
			break;
		case Card.ID.DragonForce:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.封印竜の宝玉, langage), 
				Card.Type.Witchcraft, 6, 2, 2, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 15;
			}
			card.imageFileName	= "card_illust\\DragonForce.png";
			// param and param2, both 4, go through CardStrings.GetRevise, while param3 2 is passed
			// raw.
			card.param			= 4;
			card.param2			= 4;
			card.param3			= 2;
			card.comment		= string.Format (CardStrings.GetString (CardStrings.ID.封印竜の宝玉のフォーマット, langage), 
				CardStrings.GetRevise (card.param), CardStrings.GetRevise (card.param2), card.param3);
			card.commentFontSize	= 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.封印竜の宝玉のフレーバー, langage);
			break;
		case Card.ID.Trainer:
			card	= new Card (id, CardStrings.GetString (CardStrings.ID.使い魔調教師の召喚, langage), 
				Card.Type.Witchcraft, 7, 5, 0, 0, 0);
			if (langage == CardLangage.English) {
				card.nameFontSize	= 14;
			}
			card.imageFileName	= "card_illust\\Trainer.png";
			// string.Format is called with the format string alone and no values to substitute.
			card.comment		= string.Format (
				CardStrings.GetString (CardStrings.ID.使い魔調教師の召喚のフォーマット, langage)
			);
			card.commentFontSize = 10;
			card.flavorText		= CardStrings.GetString (CardStrings.ID.使い魔調教師の召喚のフレーバー, langage);
			break;
		// An ID with no case lands here and gets a Card of type Null with a fixed name literal and
		// all five stats zero. No image, text or skills are set, but the tail still applies guid
		// and owner and registers the card.
		default : 
			card	= new Card (id, "不明", Card.Type.Null, 0, 0, 0, 0, 0); 
		break;
		}
		// A null guid keeps whatever guid the Card constructor assigned; any other value replaces
		// it.
		if (guid != null) {
			card.guid	= guid;
		}
		// The owner is assigned unconditionally, so the id-only overload leaves the card with a
		// null owner.
		card.owner	= owner;
		// Registration comes after guid and owner are set, so CardManager receives the card with
		// both in place. Passing false returns the card without adding it.
		if (isRegistCardManager) {
			CardManager.AddCard (card);
		}
		return card;
	}
}
