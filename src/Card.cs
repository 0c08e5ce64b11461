/*
 * Holds one card's game data and its on-screen state: identity enums, costs, stats with per-turn
 * and lasting revisions, and two skill lists, one lasting and one cleared by CleanUp. Update must
 * run once per frame; it eases position and rotation toward targets set by MoveTo, RotateTo and
 * LerpRotateTo, and the Draw methods pass the current pose to CardImageManager. Methods that
 * change damage, tap state, revisions, summon sleep or selector state mirror the new value to the
 * other side through GlobalRPC, keyed by guid. OnSummon picks one summon effect by skill and calls
 * the supplied finish callback when it ends, sometimes only after a selector callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Card
{
	public const float ALPHA_TO_THRESHOLD = 0.1f;
	/// <summary>
	/// Distance below which Update stops easing and snaps pos exactly onto the MoveTo target.
	/// </summary>
	public const float MOVE_TO_THRESHOLD = 10f;

	/// <summary>
	/// Start and ManaSeed share 0, so ParseToID's loop from Start to Max covers every card, and
	/// Null (-1) lies outside it. Later members are numbered by declaration order, so inserting an
	/// entry shifts the value of every entry after it.
	/// </summary>
	public enum ID
	{
		Null = -1,

		Start = 0,

		#region Mana
		ManaSeed = 0,
		ManaFruit,
		ManaAlcohol,
		ManaCristal,
		BlackCat,
		#endregion

		#region とりあえず戦闘要員

		#region 緑
		Crow,
		Skeleton,
		Monolith,
		MermaidPrincess,
		Mummy,
		Werewolf,
		ElvenArcher,
		FireHorse,
		#endregion
		#region 赤
		Loner,
		Leprechaun,
		Grizzly,
		Phoenix,
		LittleWitch,
		Centaur,
		WerecatArcher,
		Sage,
		#endregion
		#region オレンジ
		DeathApprentice,
		Buffalo,
		GhostCaptain,
		LuckyCat,
		Werelion,
		Dhampir,
		HerdWolf,
		NeckOfTheFireDragon,	// 火竜の首
		#endregion
		#region 黄
		QueenOfTheIce,
		YoungYggdrasil,	// ヤングユグドラシル
		Minotaur,
		BlueFireDemon,	// ブルーファイヤーデモン
		Treant,
		EggsWakeUp,		// あの子達
		Vampire,		// 吸血鬼術師
		Golem,
		#endregion
		#region 白
		Samurai,
		Troll,
		SatanClaus,
		Dragon,
		Lich,
		RedOgre,
		Magatsukami,
		Behemoth,
		#endregion

		#endregion

		#region 魔法
		FireArrow,
		Selection,
		SpeedReading,
		HugeTrap,
		Remodel,
		ImprovementPlan,
		BlackCatPresentation,
		Unsummon,
		AntiMagicField,
		DreamDivination,
		ShadowAttack,
		LureEffect,
		FireBall,
		TriArrow,
		CrossRain,
		BloodJuice,
		ExcessManaExtraction,
		SuperSpeedReading,
		UseYourGrandma,
		InterestOfPopulation,
		FireJavelin,
		EarthQuake,
		Militia,
		DragonForce,
		Thunderbolt,
		Trainer,
		LightOfTheJudgment,
		#endregion

		/// <summary>
		/// One past the last card; used only as the loop bound, not a real card.
		/// </summary>
		Max
	}

	/// <summary>
	/// Linear search that compares each member's name with str exactly, so case matters. An unknown
	/// or null string returns Start, which equals ManaSeed, not Null: "Crow" gives Crow, "crow"
	/// gives ManaSeed.
	/// </summary>
	public static Card.ID ParseToID(string str)
	{
		for(Card.ID id = Card.ID.Start; id < Card.ID.Max; ++id) {
			if( id.ToString() == str ) {
				return id;
			}
		}
		
		return Card.ID.Start;
	}
	
	/// <summary>
	/// True for the five mana-range IDs and for Behemoth; every other value, including Null and
	/// Max, gives false.
	/// </summary>
	public static bool IsConstCard(Card.ID id)
	{
		if( id == Card.ID.ManaSeed ) return true;
		if( id == Card.ID.ManaFruit ) return true;
		if( id == Card.ID.ManaAlcohol ) return true;
		if( id == Card.ID.ManaCristal ) return true;
		if( id == Card.ID.BlackCat ) return true;
		if( id == Card.ID.Behemoth ) return true;
		return false;
	}

	/// <summary>
	/// Start aliases ManaSource at 0, the same pattern as ID, so a default-initialised Type reads
	/// as ManaSource.
	/// </summary>
	public enum Type
	{
		Null = -1,

		Start = 0,

		ManaSource = 0,
		Creature,
		Witchcraft,

		Max
	}

	/// <summary>
	/// Set by OnSummon to mark which summon flow is running; the HeavyPhysical callback always
	/// resets it to Normal, the FlyingSparks callback only when the player declines.
	/// </summary>
	public enum Mode
	{
		Normal = 0,					// 通常
		CopyOnSummon,				// コピー召還時
		PayAddOnSummon,				// ペイアド時
	}

	public Card.Mode mode;
	public void SetMode(Card.Mode mode)
	{
		this.mode = mode;
	}
	
	/// <summary>
	/// Generated by both constructors as 32 hex digits without hyphens ("N" format) and passed as
	/// the key to every GlobalRPC call on this card.
	/// </summary>
	private string _guid;
	public string guid { get{ return _guid; } set {_guid=value;} }
	
	public CardImageManager.ImageType imageType;
	
	public Card.ID id;
	public string name;
	public int nameFontSize;
	public Card.Type type;

	/// <summary>
	/// 素で入手に必要なCP値
	/// </summary>
	public int getCost;
	/// <summary>
	/// CP補正効果を受けての入手に必要なCP値
	/// </summary>
	public int totalGetCost {
		// Subtracts the local player's supplyPriceDown when player data exists and floors the
		// result at 0: getCost 3 with supplyPriceDown 5 gives 0.
		get {
			int cost = getCost;
			if( CardGlobal.playerDataOwn != null ) {
				cost -= CardGlobal.playerDataOwn.supplyPriceDown;
			}
			if( cost < 0 ) cost = 0;
			return cost;
		}
	}

	public int useCost;

	// ManaSourceでは生成回数
	// 上記の合計回数が15回以上になると勝ち
	public int mana;

	public string comment;
	public int commentFontSize;

	/// <summary>
	/// Keeps at most one skill per SkillID in skillList. A duplicate is dropped, except
	/// AntiMagicField, whose param is added to the existing one (2 plus 3 gives 5). Only skillList
	/// is checked, so the same ID can also sit in skillListInTurn.
	/// </summary>
	public void AddSkill(Card.Skill skill)
	{
		foreach(Card.Skill existSkill in skillList) {
			if( existSkill.id == skill.id ) {
				if( existSkill.id == Card.SkillID.AntiMagicField ) {
					existSkill.param += skill.param;
				}
				return;
			}
		}

		skillList.Add(skill);
	}
	
	/// <summary>
	/// Does nothing if the ID is already a lasting skill; otherwise applies the same merge rule as
	/// AddSkill inside the turn list.
	/// </summary>
	public void AddSkillInTurn(Card.Skill skill)
	{
		foreach(Card.Skill existSkill in skillList) {
			if( existSkill.id == skill.id ) {
				return;
			}
		}
		
		foreach(Card.Skill existSkill in skillListInTurn) {
			if( existSkill.id == skill.id ) {
				if( existSkill.id == Card.SkillID.AntiMagicField ) {
					existSkill.param += skill.param;
				}
				return;
			}
		}
		
		skillListInTurn.Add(skill);
	}
	
	/// <summary>
	/// Matches are collected first and removed afterwards, because removing from a List while
	/// foreach walks it throws InvalidOperationException. Each match is removed from both lists;
	/// Remove just returns false where it is absent.
	/// </summary>
	public void RemoveSkill(Card.SkillID skillId)
	{
		List <Card.Skill> deleteSkillList = new List<Card.Skill>();
		foreach(Card.Skill skill in skillList) {
			if( skill.id == skillId ) {
				deleteSkillList.Add(skill);
			}
		}
		
		foreach(Card.Skill skill in skillListInTurn) {
			if( skill.id == skillId ) {
				deleteSkillList.Add(skill);
			}
		}
		
		foreach(Card.Skill skill in deleteSkillList) {
			skillList.Remove(skill);
			skillListInTurn.Remove(skill);
		}
	}

	/// <summary>
	/// New list with lasting skills first, then turn skills. The Skill objects are references, so
	/// changing a param through this list changes the card's skill.
	/// </summary>
	public List<Card.Skill> GetSkillAll()
	{
		List <Card.Skill> retval = new List<Card.Skill>();
		retval.AddRange(skillList);
		retval.AddRange(skillListInTurn);
		return retval;
	}

	/// <summary>
	/// Searches both lists; CanAttack, CanBlock, OnSummon and damage handling all rely on it.
	/// </summary>
	public bool IsExistSkill(Card.SkillID skillID)
	{
		foreach(Card.Skill skill in skillList) {
			if( skill.id == skillID ) {
				return true;
			}
		}
		foreach(Card.Skill skill in skillListInTurn) {
			if( skill.id == skillID ) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Skills that last for the current turn only; CleanUp empties this list.
	/// </summary>
	public List<Card.Skill> skillListInTurn = new List<Card.Skill>();

	public string imageFileName;
	public string imageFileName2;
	public string illustrator = string.Empty;

	/// <summary>
	/// Base strength and HP. hpMax keeps the constructor's hp so CleanUp can restore hp, and
	/// damageTotal is subtracted only in totalHp.
	/// </summary>
	public int st;
	public int hp;
	public int hpMax;
	public int damageTotal = 0;

	public int param;
	public int param2;
	public int param3;

	public string flavorText;

	/// <summary>
	/// PayAdd skill chosen in OnSelectPayAdd_FlyingingSparks; read by OnSelectAddDamageByPayAdd and
	/// cleared once the damage lands or an AntiMagicField selection ends the effect.
	/// </summary>
	private Card.Skill useSkill;

	/// <summary>
	/// InTurn revisions are reset by CleanUp, AllTurn revisions by Reflesh; both are added into
	/// totalSt, totalHp and revisedHp.
	/// </summary>
	public int reviseInTurnSt;
	public int reviseAllTurnSt;
	public int reviseInTurnHp;
	public int reviseAllTurnHp;

	/// <summary>
	/// Sets only id and a fresh guid; every other field keeps its default, so type is ManaSource
	/// and hpMax is 0.
	/// </summary>
	public Card(Card.ID id)
	{
		this._guid = System.Guid.NewGuid().ToString("N");
		this.id = id;
	}

	public Card(Card.ID id, string name, Card.Type type, int getCost, int useCost, int mana, int st, int hp)
	{
		this._guid = System.Guid.NewGuid().ToString("N");
		this.id = id;
		this.name = name;
		this.type = type;
		this.getCost = getCost;
		this.useCost = useCost;
		this.mana = mana;
		this.st = st;
		this.hp = hp;
		this.hpMax = hp;
	}

	/// <summary>
	/// ここらへんの値がリアルタイム値
	/// ※戦闘時の計算させるとき以外は totalSt か totalHp を使うこと
	/// </summary>
	/// <value>The total st.</value>
	public int totalSt {
		// Sum of base and both revisions, floored at 0: st 3, in-turn -5, all-turn 1 gives -1,
		// returned as 0.
		get {
			int retval = st + reviseInTurnSt + reviseAllTurnSt;
			if( retval < 0 ) retval = 0;
			return retval;
		}
	}

	public int totalHp {
		get {
			// Current HP after damage: hp 4, in-turn +1, all-turn 0, damageTotal 3 gives 2. It
			// never goes below 0.
			int retval = hp + reviseInTurnHp + reviseAllTurnHp - damageTotal;
			if( retval < 0 ) retval = 0;
			return retval;
		}
	}

	public int revisedHp {
		get {
			// Same sum as totalHp without damage, i.e. the card's revised HP ceiling.
			int retval = hp + reviseInTurnHp + reviseAllTurnHp;
			if( retval < 0 ) retval = 0;
			return retval;
		}
	}

	/// <summary>
	/// 自分の場所
	/// </summary>
	public Vector2 pos;

	/// <summary>
	/// サイズ（幅高）
	/// </summary>
	public Vector2 size;

	/// <summary>
	/// 表裏の回転角度
	/// </summary>
	public float rotationY;

	/// <summary>
	/// 縦横の回転角度
	/// </summary>
	public float rotationZ;
	
	public float alpha = 1f;

	/// <summary>
	/// Each animation has a flag and a target; Update clears the flag when the target is reached,
	/// and a new call simply overwrites the target.
	/// </summary>
	private bool isMoveTo;
	private Vector2 moveToPos;

	private bool isRotateTo;
	private float rotateToRotationY;
	private float rotateToSpeedY;

	private bool isLerpRotateTo;
	private float lerpRotateToRotationY;
	/// <summary>
	/// One degree converted by MathHelper.DegreeToRadian; Update compares it with the gap between
	/// rotationY and the LerpRotateTo target.
	/// </summary>
	private static float LERP_ROTATE_TO_THRESHOLD = MathHelper.DegreeToRadian(1f); // 1°

	/// <summary>
	/// 所有者
	/// </summary>
	public NetworkPlayerData owner;

	/// <summary>
	/// 操作者
	/// </summary>
	public NetworkPlayerData controller;

	/// <summary>
	/// カーソルが被ってる
	/// </summary>
	public bool isSelector = false;

	/// <summary>
	/// 選択者
	/// </summary>
	public bool isSelectInHand = false;

	/// <summary>
	/// Transparent until Update, while isSelector is set, makes it red with alpha following
	/// sin(Time.time * 8).
	/// </summary>
	public Color selectorColor = new Color(0f, 0f, 0f, 0f);
	public int selectorBlinkLineWidth = 3;

	/// <summary>
	/// Set by Dead; cleared by AddDamage, CommitAddDamage and CleanUp.
	/// </summary>
	public bool isDead = false;
	public bool isTap = false;

	/// <summary>
	/// Cleared by Upkeep; CanAttack refuses while it is set unless the card has SpeedAssult.
	/// </summary>
	public bool isSummonDrank = false;	// サモンスリープ中？

	public List<Card.Skill> skillList = new List<Card.Skill>();

	public bool isCompleteCombat = false;

	/// <summary>
	/// ダメージリアクション（＝揺らす効果）カウンタ
	/// </summary>
	int damageReactionCount = 0;

	/// <summary>
	/// Sum of damage since InitAddDamage; CommitAddDamage shows it as a single reaction.
	/// </summary>
	private int addDamageTmp = 0;

	#region Mode スキル実行時処理で必要な変数達
	/// <summary>
	/// Stored by OnSummon so selector callbacks can finish the summon later; most paths null it
	/// after calling it so it runs once.
	/// </summary>
	private Card.OnFinishOnSummon onFinishOnSummon;
	#endregion

	/// <summary>
	/// Values come from declaration order, and skill.id is passed to GlobalRPC calls such as
	/// RemoveCardSkillRPC, so new IDs must be appended.
	/// </summary>
	public enum SkillID
	{
		Flying,				// 飛行
		FlyingBlockable,	// 対空
		FlyingBlockRevise,	// 対空修正
		Wall,				// 壁
		SpeedAssult,		// 速攻
		OverAttack,			// オーバーアタック
		Vampire,			// 吸血
		AddBuy,				// 多買
		Funsho,				// 焚書
		AntiMagicField,		// アンチマジックフィールド
		集魂,				// 集魂
		遺産,				// 遺産
		Shadow,				// 幻影
		FinalBlow,			// ラストブロー
		Resurrection,		// 復活
		Arrow,				// 弓矢
		BlueFireDemon,		// ブルーファイヤーデモン
		BlueFireDemonDone,	// 生贄 ° ブルーファイヤーデモン
		FirstStrike,		// 先制攻撃
		SecondStrike,		// 後手
		Magicbolt,			// 魔弾
		Treant,				// トレント・繁殖
		Lure,				// 誘う
		Prey,				// 獲物
		ReturnFire,			// 帰り火
		Fling,				// 投げ飛ばし
		SecondSlash,		// 二の太刀
		CatLuck,			// 猫に小判
		Recycling,			// リサイクル
		Crowd,				// 群集
		Copy,				// コピー
		ContractRenewalFee,	// 契約更新料
		PayAdd_FlyingSparks,// ペイアド：飛び火
		PayAdd_HeavyPhysical,//ペイアド：豪体
		AGoodDream,			// 良い夢を
		AGoodDreamDone,		// 良い夢定着済み
		IceLock,
		IcePickled,			// 氷漬け
		PresentForYou,		// プレゼントフォーユー

		// 詰め直し禁止!!!
	}
	
	/// <summary>
	/// An id plus up to three ints whose meaning depends on the id: AntiMagicField stacks param, 遺産
	/// and ReturnFire use param as the amount applied on death, and IcePickled counts param down in
	/// CleanUp.
	/// </summary>
	public class Skill
	{
		public Card.SkillID id;
	
		public int param;
		public int param2;
		public int param3;
		
		public Skill(Card.SkillID id)
		{
			this.id = id;
		}

		public Skill(Card.SkillID id, int param)
		{
			this.id = id;
			this.param = param;
		}

		public Skill(Card.SkillID id, int param, int param2)
		{
			this.id = id;
			this.param = param;
			this.param2 = param2;
		}

		public Skill(Card.SkillID id, int param, int param2, int param3)
		{
			this.id = id;
			this.param = param;
			this.param2 = param2;
			this.param3 = param3;
		}

		/// <summary>
		/// True for exactly seven IDs; GetExecutableSkills filters on this.
		/// </summary>
		public bool IsExecutable()
		{
			if( id == Card.SkillID.Arrow ) return true;
			if( id == Card.SkillID.Magicbolt ) return true;
			if( id == Card.SkillID.Fling ) return true;
			if( id == Card.SkillID.SecondSlash ) return true;
			if( id == Card.SkillID.CatLuck ) return true;
			if( id == Card.SkillID.Recycling ) return true;
			if( id == Card.SkillID.IceLock ) return true;
			return false;
		}

		public bool IsPayAdd()
		{
			if( id == Card.SkillID.PayAdd_FlyingSparks ) return true;
			if( id == Card.SkillID.PayAdd_HeavyPhysical ) return true;
			return false;
		}
	}

	/// <summary>
	/// Lasting skills come first, then turn skills, the same order as GetSkillAll.
	/// </summary>
	public List<Card.Skill> GetExecutableSkills()
	{
		List<Card.Skill> retval = new List<Card.Skill>();
		foreach(Card.Skill skill in skillList) {
			if( skill.IsExecutable() ) {
				retval.Add(skill);
			}
		}
		foreach(Card.Skill skill in skillListInTurn) {
			if( skill.IsExecutable() ) {
				retval.Add(skill);
			}
		}
		return retval;
	}
	
	public bool IsSelectable()
	{
		return true;
	}
	
	/// <summary>
	/// Only records the target; Update does the movement over later frames.
	/// </summary>
	public void MoveTo(Vector2 pos)
	{
		this.isMoveTo = true;
		this.moveToPos = pos;
	}
	
	/// <summary>
	/// Update adds deltaTime * speedY each frame and stops once rotationY passes the target in the
	/// direction of the speed's sign: from 0 toward 180 at speed 360 it arrives after about 0.5 s.
	/// </summary>
	public void RotateTo(float rotationY, float speedY)
	{
		this.isRotateTo = true;
		this.rotateToRotationY = rotationY;
		this.rotateToSpeedY = speedY;
	}

	public void LerpRotateTo(float rotationY)
	{
		this.isLerpRotateTo = true;
		this.lerpRotateToRotationY = rotationY;
	}
	
	/// <summary>
	/// Uses Time.deltaTime, so it must be called once per rendered frame.
	/// </summary>
	public void Update()
	{
		if( isMoveTo ) {
			if( (pos - moveToPos).magnitude <= MOVE_TO_THRESHOLD ) {
				isMoveTo = false;
				pos = moveToPos;
			}
			else {
				// Vector2.Lerp clamps t to 1, so at 60 fps each step covers about 1/6 of the
				// remaining gap, and a frame longer than 0.1 s jumps straight to the target.
				pos = Vector2.Lerp(pos, moveToPos, Time.deltaTime * 10f);
			}
		}
		
		if( isRotateTo ) {
			// The step is applied before the checks, so a speed of 0 snaps to the target on the
			// first Update.
			rotationY += Time.deltaTime * rotateToSpeedY;
			if( rotateToSpeedY == 0 ) {
				isRotateTo = false;
				rotationY = rotateToRotationY;
			}
			else if( rotateToSpeedY < 0 ) {
				if( rotationY <= rotateToRotationY ) {
					isRotateTo = false;
					rotationY = rotateToRotationY;
				}
			}
			else {
				if( rotationY >= rotateToRotationY ) {
					isRotateTo = false;
					rotationY = rotateToRotationY;

				}
			}
			if( isRotateTo == false ) {
				// Angles are wrapped only after the exact target has been assigned, never during
				// the turn.
				rotationY = MathHelper.ClampAngle(rotationY);
			}
		}
		
		if( isLerpRotateTo ) {
			if( Math.Abs(rotationY - lerpRotateToRotationY) < LERP_ROTATE_TO_THRESHOLD ) {
				isLerpRotateTo = false;
				rotationY = lerpRotateToRotationY;
			}
			else {
				rotationY = FloatHelper.Lerp(rotationY, lerpRotateToRotationY, Time.deltaTime * 10f);
			}
		}

		if( isSelector ) {
			// Alpha completes one sine cycle every 2π/8, about 0.79 s.
			selectorColor = new Color(1f, 0f, 0f, Mathf.Sin(Time.time * 8f) );
		}

		if( isTap ) {
			// Runs every frame regardless of other flags: tapped cards ease toward -90 on Z,
			// untapped ones back to 0.
			rotationZ = FloatHelper.Lerp(rotationZ, -90f, Time.deltaTime * 10f);
		}
		else {
			rotationZ = FloatHelper.Lerp(rotationZ, 0f, Time.deltaTime * 10f);
		}

		// ダメージリアクション（＝揺らす効果）カウンタを減らす
		if( damageReactionCount > 0 ) {
			// Each of the 20 frames set by Shake or DamageReaction moves pos by up to 4 units on
			// each axis.
			--damageReactionCount;
			pos += new Vector2( UnityEngine.Random.Range(-4f, 4f), UnityEngine.Random.Range(-4f, 4f) );
		}
	}
	
	public bool Draw(out bool isLongDown)
	{
		// isLongDown and the returned value both come straight from CardImageManager.DrawCard.
		return CardImageManager.DrawCard(imageType, id, pos.x, pos.y, size.x, size.y, rotationY, rotationZ, isSelector, selectorColor, selectorBlinkLineWidth, alpha, out isLongDown);
	}
	
	public bool Draw()
	{
		bool isLongDown = false;
		return CardImageManager.DrawCard(imageType, id, pos.x, pos.y, size.x, size.y, rotationY, rotationZ, isSelector, selectorColor, selectorBlinkLineWidth, alpha, out isLongDown);
	}

	/**
	 * ゲーム内で使うカード（つまり vs で使われるカード）を表示する
	 */
	public bool DrawGameCard(bool isDrawStHp)
	{
		bool isPush = CardImageManager.DrawGameCard(imageType, id, pos.x, pos.y, rotationY, rotationZ, isSelector, selectorColor, selectorBlinkLineWidth, alpha);

		// Builds "st/hp", then one line each for a changed controller, summon sleep and every
		// skill with non-empty text; nothing is drawn unless the card is a creature and the caller
		// asks.
		if( IsCreature() && isDrawStHp ) {
			string str = string.Empty + totalSt + "/" + totalHp;

			if( owner != controller ) {
				str += "\n" + CardStrings.GetString(CardStrings.ID.調教済み, CardGlobal.langage);
			}

			if( isSummonDrank ) {
				str += "\n" + CardStrings.GetString(CardStrings.ID.サモンスリープ, CardGlobal.langage);
			}

			// 持っているスキルをそのまま画面に書く（ゴリ）
			foreach(Card.Skill skill in GetSkillAll()) {
				string skillText = Card.GetSkillText(skill);
				if( skillText != string.Empty ) {
					str += "\n" + skillText;
				}
			}

			// 64 is half the 128-unit card width used in IsCollisionToPoint, so the centred label
			// sits on the card's middle; English text uses 18 instead of 20.
			float x = pos.x + 64;
			float y = pos.y + 90;
			int fontSize = 20;
			if( CardGlobal.langage == CardLangage.English ) fontSize = 18;
			GUIHelper.LabelOutline(new Vector2(x, y), str, fontSize, Color.white, Color.black, GUIHelper.TextAlign.Center);
		}

		// 手札の時の選択者だぜ
		if( isSelectInHand ) {
			string str = "Select";
			float x = pos.x + 64;
			float y = pos.y + 90;
			GUIHelper.LabelOutline(new Vector2(x, y), str, 28, Color.white, Color.black, GUIHelper.TextAlign.Center);
		}

		// Every face-up draw records this card in CardDrawHistory.
		if( IsFace() ) {
			CardDrawHistory.AddCard(this);
		}
		
		return isPush;
	}

	public bool DrawHandCard()
	{
		// Same as a game card, but without the strength/HP text block.
		bool isPush = DrawGameCard(false);
		
		return isPush;
	}

	public bool DrawSupplyCard()
	{
		// Uses the editor image with no text overlays.
		bool isPush = CardImageManager.DrawEditorCard(imageType, id, pos.x, pos.y, isSelector, selectorColor, selectorBlinkLineWidth);
		
		if( IsFace() ) {
		}
		
		return isPush;
	}
	
	/// <summary>
	/// An untapped card is the 128x180 box at pos. A tapped card is a 180x128 box sharing the same
	/// right and bottom edges: pos (0,0) gives the rectangle (-52, 52, 180, 128).
	/// </summary>
	public bool IsCollisionToPoint(float x, float y)
	{
		if( isTap ) {
			return RectHelper.IsCollisionToPoint( new Rect(pos.x + 128 - 180, pos.y + 180 - 128, 180, 128), x, y );
		}
		
		return RectHelper.IsCollisionToPoint( new Rect(pos.x, pos.y, 128, 180), x, y );
	}
	
	public bool IsFace()
	{
		return CardImageManager.IsCardFace( rotationY );
	}

	public bool IsCreature()
	{
		return type == Card.Type.Creature;
	}

	/// <summary>
	/// Static, so one handler serves every card; Dead calls it last, after skill effects.
	/// </summary>
	public static Card.OnDead onDead = null;
	public delegate void OnDead(Card card);

	/// <summary>
	/// 死んだよ
	/// </summary>
	public void Dead()
	{
		// Only lasting skills are examined: 遺産 gives the controller param mana, ReturnFire gives
		// the controller param damage, and AntiMagicField is removed locally and over RPC. Removal
		// waits for the loop to finish, because removing inside it would throw.
		isDead = true;
		List<Card.Skill> deleteList = new List<Card.Skill>();
		foreach(Card.Skill skill in skillList) {
			if( skill.id == Card.SkillID.遺産 ) {
				controller.AddMana(skill.param);
			}
			else if( skill.id == Card.SkillID.ReturnFire ) {
				controller.AddDamage(skill.param);
			}
			else if( skill.id == Card.SkillID.AntiMagicField ) {
				deleteList.Add(skill);
			}
		}

		foreach(Card.Skill skill in deleteList) {
			skillList.Remove(skill);
			GlobalRPC.RemoveCardSkillRPC(guid, skill.id);
		}

		if( onDead != null ) onDead(this);
	}

	/// <summary>
	/// 揺らす効果開始
	/// </summary>
	public void Shake()
	{
		// 20 frames of jitter with no sound and no damage number.
		damageReactionCount = 20;
	}

	public void DamageReaction(int damage)
	{
		// The sound and the shake happen even for 0 damage; only the number is skipped.
		SE.Play(SE.ID.Damage);
		
		// ダメージが 0 ならアニメーションを表示しない
		damageReactionCount = 20;
		if( damage == 0 ) return;
		
		DamageEffectManager.AddDamage(damage, pos.x + 64, pos.y + 64, 0);
	}

	/// <summary>
	/// Starts a batch: call this, then TmpAddDamage any number of times, then CommitAddDamage.
	/// </summary>
	public void InitAddDamage()
	{
		addDamageTmp = 0;
	}

	public void TmpAddDamage(int damage, Card card, NetworkPlayerData player)
	{
		// If the damage source has 集魂, its controller gains life equal to the damage.
		if( card != null && card.IsExistSkill(Card.SkillID.集魂) ) {
			card.controller.AddLife(damage);
		}

		// Applied to damageTotal at once, but with no reaction or RPC; negative damage lowers the
		// total, floored at 0.
		damageTotal += damage;
		if( damageTotal < 0 ) damageTotal = 0;

		addDamageTmp += damage;
	}

	/// <summary>
	/// Hits of 2, 3 and 1 since InitAddDamage show one number, 6, then send the final damageTotal;
	/// the RPC is sent even when the batch is empty.
	/// </summary>
	public void CommitAddDamage()
	{
		isDead = false;
		if( addDamageTmp > 0 ) {
			DamageReaction(addDamageTmp);
		}
		GlobalRPC.SetCardDamageTotalRPC(guid, damageTotal);
		addDamageTmp = 0;
	}

	/// <summary>
	/// ダメージ徴収
	/// </summary>
	/// <param name="damage">Damage.</param>
	public void AddDamage(int damage, Card card, NetworkPlayerData player)
	{
		// Immediate version of the batch: 集魂 life gain, damage, reaction and RPC in one call.
		isDead = false;

		if( card != null && card.IsExistSkill(Card.SkillID.集魂) ) {
			card.controller.AddLife(damage);
		}

		damageTotal += damage;
		if( damageTotal < 0 ) damageTotal = 0;

		DamageReaction(damage);

		GlobalRPC.SetCardDamageTotalRPC(guid, damageTotal);
	}

	/// <summary>
	/// リフレッシュ！！効果
	/// </summary>
	public void Reflesh()
	{
		// Untaps, then zeroes damage and the all-turn revisions and syncs them; in-turn revisions
		// and skills are left as they are.
		Untap();

		#region Reflesh Clear

			damageTotal = 0;
			
			#region ターン終了時の補正値を０にする
				
			reviseAllTurnSt = 0;
			reviseAllTurnHp = 0;
			GlobalRPC.SetCardReviseAllTurnStRPC(guid, 0);
			GlobalRPC.SetCardReviseAllTurnHpRPC(guid, 0);

			#endregion

			GlobalRPC.SetCardDamageTotalRPC(guid, 0);

		#endregion
	}
	
	public void AddReviseInTurn(int addSt, int addHp)
	{
		// Peers receive the new totals, not the delta: reviseInTurnSt 1 plus 2 sends 3.
		reviseInTurnSt += addSt;
		reviseInTurnHp += addHp;

		GlobalRPC.SetCardReviseInTurnStRPC(guid, reviseInTurnSt);
		GlobalRPC.SetCardReviseInTurnHpRPC(guid, reviseInTurnHp);
	}
	
	public void AddReviseAllTurn(int addSt, int addHp)
	{
		// Lasting revisions that stay until Reflesh clears them.
		reviseAllTurnSt += addSt;
		reviseAllTurnHp += addHp;
		
		GlobalRPC.SetCardReviseAllTurnStRPC(guid, reviseAllTurnSt);
		GlobalRPC.SetCardReviseAllTurnHpRPC(guid, reviseAllTurnHp);
	}

	/// <summary>
	/// アップキープする時のみ行う
	/// </summary>
	public void Upkeep()
	{
		// Ends summon sleep and syncs the flag.
		isSummonDrank = false;
		
		GlobalRPC.SetCardIsSummonDrankRPC(guid, isSummonDrank);
	}

	public void CleanUp()
	{
		// End-of-turn reset: restores hp, clears damage, in-turn revisions and turn skills, and
		// counts down IcePickled, removing it when param reaches 0, so param 2 lasts two CleanUps.
		// No RPC is sent here.
		isDead = false;
		hp = hpMax;
		damageTotal = 0;

		reviseInTurnSt = 0;
		reviseInTurnHp = 0;

		skillListInTurn.Clear();

		List<Card.Skill> deleteList = new List<Card.Skill>();
		foreach(Card.Skill skill in skillList) {
			if( skill.id == Card.SkillID.IcePickled ) {
				skill.param--;
				if( skill.param <= 0 ) {
					deleteList.Add(skill);
				}
			}
		}
		foreach(Card.Skill skill in deleteList) {
			skillList.Remove(skill);
		}
	}

	public void Tap()
	{
		// Plays the click only on an actual change while base hp is positive; the RPC is sent
		// every time.
		if( isTap == false && hp > 0 ) {
			SE.Play(SE.ID.Click);
		}
		isTap = true;

		GlobalRPC.SetCardIsTapRPC(guid, isTap);
	}

	public void Untap()
	{
		if( isTap == true && hp > 0 ) {
			SE.Play(SE.ID.Click);
		}
		isTap = false;

		GlobalRPC.SetCardIsTapRPC(guid, isTap);
	}

	public void SetIsSelector(bool isSelector)
	{
		// The RPC is sent only when the value actually changes.
		if( this.isSelector != isSelector ) {
			this.isSelector = isSelector;

			GlobalRPC.SetCardIsSelectorRPC(guid, this.isSelector);
		}
	}

	/// <summary>
	/// Tapped, Wall and IcePickled cards cannot attack; summon sleep blocks too unless SpeedAssult
	/// is present.
	/// </summary>
	public bool CanAttack()
	{
		if( isTap ) return false;

		if( IsExistSkill(Card.SkillID.Wall) ) {
			return false;
		}
		
		if( IsExistSkill(Card.SkillID.IcePickled) ) {
			return false;
		}

		if( isSummonDrank && !IsExistSkill(Card.SkillID.SpeedAssult) ) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// A null target, a tapped or IcePickled blocker, or a Shadow attacker means no block. A Flying
	/// attacker needs a blocker with Flying or FlyingBlockable.
	/// </summary>
	public bool CanBlock(Card cardTarget)
	{
		if( cardTarget == null ) return false;

		if( isTap ) return false;

		if( IsExistSkill(Card.SkillID.IcePickled) ) {
			return false;
		}

		if( cardTarget.IsExistSkill(Card.SkillID.Shadow) ) {
			return false;
		}
		if(
			cardTarget.IsExistSkill(Card.SkillID.Flying) &&
			( !IsExistSkill(Card.SkillID.Flying) && !IsExistSkill(Card.SkillID.FlyingBlockable) )
		) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// スキルIDを文章に催す
	/// </summary>
	/// <returns>The skill text.</returns>
	/// <param name="skill">Skill.</param>
	public static string GetSkillText(Card.Skill skill)
	{
		// IDs without a case here, such as FlyingBlockRevise, FinalBlow and AGoodDreamDone, give
		// an empty string, which DrawGameCard skips. Formatted entries insert param, or param and
		// param2 for Arrow and Magicbolt.
		string str = string.Empty;

		if( skill.id == SkillID.Flying ) {
			str = CardStrings.GetString(CardStrings.ID.飛行, CardGlobal.langage);
		}
		else if( skill.id == SkillID.SpeedAssult ) {
			str = CardStrings.GetString(CardStrings.ID.速攻, CardGlobal.langage);
		}
		else if( skill.id == SkillID.OverAttack ) {
			str = CardStrings.GetString(CardStrings.ID.オーバーアタック半角, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Vampire ) {
			str = CardStrings.GetString(CardStrings.ID.吸血, CardGlobal.langage);
		}
		else if( skill.id == SkillID.AddBuy ) {
			str = CardStrings.GetString(CardStrings.ID.多買, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Funsho ) {
			str = CardStrings.GetString(CardStrings.ID.焚書, CardGlobal.langage);
		}
		else if( skill.id == SkillID.AntiMagicField ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.AMF, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.遺産 ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.遺産, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.Shadow ) {
			str = CardStrings.GetString(CardStrings.ID.幻影, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Resurrection ) {
			str = CardStrings.GetString(CardStrings.ID.復活, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Arrow ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.弓矢, CardGlobal.langage), skill.param, skill.param2 );
		}
		else if( skill.id == SkillID.BlueFireDemon && Env.GetEnvKind() == Env.Kind.MANA_CLOUD ) {
			str = "生贄";
		}
		else if( skill.id == SkillID.BlueFireDemonDone && Env.GetEnvKind() == Env.Kind.MANA_CLOUD ) {
			str = "生贄済み";
		}
		else if( skill.id == SkillID.Wall ) {
			str = CardStrings.GetString(CardStrings.ID.壁, CardGlobal.langage);
		}
		else if( skill.id == SkillID.FlyingBlockable ) {
			str = CardStrings.GetString(CardStrings.ID.対空, CardGlobal.langage);
		}
		else if( skill.id == SkillID.SecondStrike ) {
			str = CardStrings.GetString(CardStrings.ID.後手, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Magicbolt ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.魔弾, CardGlobal.langage), skill.param, skill.param2 );
		}
		else if( skill.id == SkillID.Lure ) {
			str = CardStrings.GetString(CardStrings.ID.ルアー, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Prey ) {
			str = CardStrings.GetString(CardStrings.ID.獲物, CardGlobal.langage);
		}
		else if( skill.id == SkillID.集魂 ) {
			str = CardStrings.GetString(CardStrings.ID.集魂, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Treant ) {
			str = CardStrings.GetString(CardStrings.ID.繁殖, CardGlobal.langage);
		}
		else if( skill.id == SkillID.ReturnFire ) {
			str = CardStrings.GetString(CardStrings.ID.帰り火, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Fling ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.投げ飛ばし, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.SecondSlash ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.二の太刀, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.FirstStrike ) {
			str = CardStrings.GetString(CardStrings.ID.先制攻撃, CardGlobal.langage);
		}
		else if( skill.id == SkillID.CatLuck ) {
			str = string.Format	( CardStrings.GetString(CardStrings.ID.猫に小判, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.Recycling ) {
			str = CardStrings.GetString(CardStrings.ID.リサイクル, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Crowd ) {
			str = CardStrings.GetString(CardStrings.ID.群集, CardGlobal.langage);
		}
		else if( skill.id == SkillID.Copy ) {
			str = CardStrings.GetString(CardStrings.ID.コピー, CardGlobal.langage);
		}
		else if( skill.id == SkillID.ContractRenewalFee ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.契約更新料, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.PayAdd_FlyingSparks ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.ペイアド_飛び火, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.PayAdd_HeavyPhysical ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.ペイアド_豪体, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.AGoodDream ) {
			str = CardStrings.GetString(CardStrings.ID.良い夢を, CardGlobal.langage);
		}
		else if( skill.id == SkillID.IceLock ) {
			str = CardStrings.GetString(CardStrings.ID.アイスロック, CardGlobal.langage);
		}
		else if( skill.id == SkillID.IcePickled ) {
			str = string.Format( CardStrings.GetString(CardStrings.ID.氷漬け, CardGlobal.langage), skill.param );
		}
		else if( skill.id == SkillID.PresentForYou ) {
			str = CardStrings.GetString(CardStrings.ID.プレゼントフォーユー, CardGlobal.langage);
		}

		return str;
	}

	#region 攻撃時効果

	/// <summary>
	/// 攻撃宣言時の強制撤回条件チェックで使う
	/// </summary>
	public void OnFinishSelectAttackerStep()
	{
		// With Treant, if the supply still has ManaSeed, a slide animation plays upward for the
		// local controller and downward otherwise, and the controller takes one ManaSeed.
		if( IsExistSkill(Card.SkillID.Treant) ) {
			Card.ID id = Card.ID.ManaSeed;
			if( !SupplySelector.IsCardZero(id) ) {
				if( controller == CardGlobal.playerDataOwn ) {
					GlobalRPC.SlideCardRPC(id, SlideTextureManager.TYPE.BOTTOM_TO_TOP, true);
				}
				else {
					GlobalRPC.SlideCardRPC(id, SlideTextureManager.TYPE.TOP_TO_BOTTOM, true);
				}
				controller.GetSupply(id, true);
			}
		}
	}

	#endregion

	#region 召還時効果

	/// <summary>
	/// 召還時専用セレクタが実行する関数のデリゲート宣言
	/// </summary>
	public delegate void OnFinishOnSummon();

	/// <summary>
	/// 召還時の実行者、召還種族依存の動作が必要なスキル継承してたら子の中で処理させる
	/// </summary>
	public void OnSummon(Card.OnFinishOnSummon onFinishOnSummon)
	{
		// Only the first matching skill runs, in this order: Crowd, Copy, PayAdd_FlyingSparks,
		// PayAdd_HeavyPhysical, otherwise finish at once.
		this.onFinishOnSummon = onFinishOnSummon;

		if( IsExistSkill(Card.SkillID.Crowd) ) {
			// 群集だああああ！
			Card.ID id = this.id;
			// If the supply still has this card's ID, another copy goes to the owner's hand; the
			// summon then finishes immediately.
			if( !SupplySelector.IsCardZero(id) ) {
				GlobalRPC.SlideCardRPC(id, SlideTextureManager.TYPE.BOTTOM_TO_TOP, true);
				owner.GetSupplyToHand(id, true);
			}
			if( onFinishOnSummon != null ) {
				onFinishOnSummon();
				onFinishOnSummon = null;
			}
		}
		else if( IsExistSkill(Card.SkillID.Copy) ) {
			// This branch never calls onFinishOnSummon; it only opens a card selector whose choice
			// is handled by OnSelectCopy.
			SetMode(Card.Mode.CopyOnSummon);
			TargetSelector.onSelect = this.OnSelectCopy;
			TargetSelector.StartSelector(
				TargetSelector.Player.None,
				TargetSelector.PlayerField.All,
				false,
				null
			);
			// For the computer opponent offline, the highlighted card with the largest totalSt +
			// totalHp is chosen and ties keep the first: 3/2 (5) loses to 1/5 (6).
			if( GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline && GlobalRPC.IsOpponentTurn() ) {
				List<Card> cardList = CardManager.GetCardList();
				Card maxStCard = null;
				foreach(Card card in cardList) {
					if( card.isSelector ) {
						if( maxStCard == null || (maxStCard.totalSt + maxStCard.totalHp < card.totalSt + card.totalHp) ) {
							maxStCard = card;
						}
					}
				}

				if( TargetSelector.onSelect != null && maxStCard != null ) {
					TargetSelector.onSelect(TargetSelector.Selected.Card, maxStCard);
				}
				TargetSelector.EndSelector();
			}
		}
		else if( IsExistSkill(Card.SkillID.PayAdd_FlyingSparks) ) {
			// The computer opponent skips the optional payment and finishes at once.
			if(	GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline &&
				GlobalRPC.IsOpponentTurn()
			) {
				// CPUならスキルの実行をスルーする
				if( onFinishOnSummon != null ) onFinishOnSummon();
			}
			else {
				SetMode(Card.Mode.PayAddOnSummon);
				
				// 飛び火取得
				Card.Skill useSkill = null;
				// Takes the first PayAdd_FlyingSparks found, lasting list first.
				foreach(Card.Skill skill in this.GetSkillAll()) {
					if( skill.id == Card.SkillID.PayAdd_FlyingSparks ) {
						useSkill = skill;
						break;
					}
				}
				CardPayAddSelector cardSelector = CardPayAddSelector.GetInstance();
				// When CardPayAddSelector reports the skill cannot be used, the summon finishes
				// without a prompt.
				if( cardSelector.IsCanUse(this, useSkill) ) {
					cardSelector.StartSelector(this, useSkill, OnSelectPayAdd_FlyingingSparks);
				}
				else {
					// 処理使えないならスルー
					if( onFinishOnSummon != null ) onFinishOnSummon();
				}
			}
		}
		else if( IsExistSkill(Card.SkillID.PayAdd_HeavyPhysical) ) {
			if(	GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline &&
				GlobalRPC.IsOpponentTurn()
			) {
				// CPUならスキルの実行をスルーする
				if( onFinishOnSummon != null ) onFinishOnSummon();
			}
			else {
				SetMode(Card.Mode.PayAddOnSummon);
				
				// 豪体取得
				Card.Skill useSkill = null;
				foreach(Card.Skill skill in this.GetSkillAll()) {
					if( skill.id == Card.SkillID.PayAdd_HeavyPhysical ) {
						useSkill = skill;
						break;
					}
				}
				CardPayAddSelector cardSelector = CardPayAddSelector.GetInstance();
				if( cardSelector.IsCanUse(this, useSkill) ) {
					cardSelector.StartSelector(this, useSkill, OnSelectPayAdd_HeavyPhysical);
				}
				else {
					// 処理使えないならスルー
					if( onFinishOnSummon != null ) onFinishOnSummon();
				}
			}
		}
		else {
			if( onFinishOnSummon != null ) {
				onFinishOnSummon();
				onFinishOnSummon = null;
			}
		}
	}

	#endregion

	#region コピー時効果

	/// <summary>
	/// Only a card choice starts the copy, sent over RPC with both guids; player targets are
	/// ignored.
	/// </summary>
	public void OnSelectCopy(TargetSelector.Selected selected, Card selectedCard)
	{
		if( selected == TargetSelector.Selected.PlayerOwn ) return;
		if( selected == TargetSelector.Selected.PlayerOpponent ) return;
	
		if( selected == TargetSelector.Selected.Card ) {
			GlobalRPC.StartCopyCardRPC(guid, selectedCard.guid);
		}
	}

	#endregion

	#region ペイアド時効果

	/// <summary>
	/// フライングスパークス発動（時間差）
	/// </summary>
	/// <returns>The delay by pay add.</returns>
	private System.Collections.IEnumerator AddDamageDelayByPayAdd(TargetSelector.Selected selected, Card selectedCard, Card.Skill useSkill)
	{
		// Damage lands 0.4 s after the selection; a card target gets no source card, so 集魂 does
		// not trigger. Afterwards the skill is cleared and the summon finishes.
		yield return new WaitForSeconds(0.4f);

		if( selected == TargetSelector.Selected.PlayerOwn ) {
			CardGlobal.playerDataOwn.AddDamage(useSkill.param);
		}
		else if( selected == TargetSelector.Selected.PlayerOpponent ) {
			CardGlobal.playerDataOpponent.AddDamage(useSkill.param);
		}
		else if( selected == TargetSelector.Selected.Card ) {
			selectedCard.AddDamage(useSkill.param, null, CardGlobal.playerDataOwn);
		}

		this.useSkill = null;

		if( onFinishOnSummon != null ) {
			onFinishOnSummon();
			onFinishOnSummon = null;
		}
	}

	public void OnSelectAddDamageByPayAdd(TargetSelector.Selected selected, Card selectedCard)
	{
		// Card is not a MonoBehaviour, so the coroutine runs on the active screen. The fire effect
		// RPC goes out at once, and useSkill is captured now, not when the damage lands.
		BaseScreen.GetActiveScreen().StartCoroutine( AddDamageDelayByPayAdd(selected, selectedCard, useSkill) );
		GlobalRPC.AddFireEffectRPC(owner == CardGlobal.playerDataOwn, selected, selectedCard, useSkill.param);
	}

	private void OnSelectPayAdd_FlyingingSparks(bool isUse, Card.Skill skill)
	{
		// On acceptance the skill is stored and a target selector opens over all players and
		// fields.
		if( isUse ) {
			this.useSkill = skill;
			TargetSelector.onSelect = this.OnSelectAddDamageByPayAdd;
			TargetSelector.StartSelector(
				TargetSelector.Player.All,
				TargetSelector.PlayerField.All,
				false,
				null
			);
			// An AntiMagicField selection ends the effect with no damage and finishes the summon.
			TargetSelector.onSelectAntiMagicField = delegate(TargetSelector.Selected selected, Card selectedCard) {
				this.useSkill = null;
				if( onFinishOnSummon != null ) {
					onFinishOnSummon();
					onFinishOnSummon = null;
				}
			};
			if( GlobalRPC.networkMode == GlobalRPC.NetworkMode.Offline && GlobalRPC.IsOpponentTurn() ) {
				List<Card> cardList = CardManager.GetCardList();
				Card maxStCard = null;
				foreach(Card card in cardList) {
					if( card.isSelector ) {
						// The first highlighted card is taken unconditionally; a later one
						// replaces it only if its totalSt is higher and its totalHp is at most
						// param. With no highlighted card, PlayerOwn is chosen.
						if( maxStCard == null || ( maxStCard.totalSt < card.totalSt && card.totalHp <= skill.param ) ) {
							maxStCard = card;
						}
					}
				}

				if( TargetSelector.onSelect != null ) {
					if( maxStCard != null ) {
						TargetSelector.onSelect(TargetSelector.Selected.Card, maxStCard);
					}
					else {
						TargetSelector.onSelect(TargetSelector.Selected.PlayerOwn, null);
					}
				}
				TargetSelector.EndSelector();
			}
		}
		else {
			// Declined: the summon finishes with no damage.
			SetMode(Card.Mode.Normal);

			if( onFinishOnSummon != null ) {
				onFinishOnSummon();
				onFinishOnSummon = null;
			}
		}
	}

	private void OnSelectPayAdd_HeavyPhysical(bool isUse, Card.Skill skill)
	{
		// Accepting adds param to both all-turn revisions, so 3/3 with param 2 becomes 5/5 until
		// Reflesh; the summon finishes either way.
		SetMode(Card.Mode.Normal);
		
		if( isUse ) {
			this.AddReviseAllTurn(skill.param, skill.param);

			if( onFinishOnSummon != null ) {
				onFinishOnSummon();
				onFinishOnSummon = null;
			}
		}
		else {
			if( onFinishOnSummon != null ) {
				onFinishOnSummon();
				onFinishOnSummon = null;
			}
		}
	}

	#endregion
}
