/*
 * Represents one hero: read-only config fields (the t_ fields) plus the player's live state for
 * that hero, which is level, exp, packed quality level, skills and worn equipment. Init turns the
 * config sid arrays into StatusProperty dictionaries and skill lists. The Get*Property methods sum
 * those into StatusPropertyCollect values, and Attack, Defense, MarchingSpeed and ArmyCap combine
 * them with Player.Instance.Property. Methods that change state (AddExp, QualityUp, WearEquip and
 * the others) then call Player.Instance.UpdateStatusProperty and dispatch "Hero_InfoUpdate".
 * BytesRead fills the live state from a server ByteArray and relies on the collections Init
 * creates.
 */
using System;
using System.Collections.Generic;
using Core;

public class Hero : BaseConfig<Hero, HeroFactory>, IDataDisplayIcon
{
	public const byte TYPE_PLAYER_HERO = 0;
	public const byte TYPE_NPC_HERO = 1;

	public const byte TYPE_SOURCE_MARKET = 0;					//市场获得
	public const byte TYPE_SOURCE_GIFT = 1;						//新手礼包
	public const byte TYPE_SOURCE_EVENT_7POWERRANK = 2;			//7日战力排行榜获得
	public const byte TYPE_SOURCE_LOGIN_8DAY = 3;				//每日累计登录
	public const byte TYPE_SOURCE_FIRST_CHARGE = 4;				//首冲赠送
	public const byte TYPE_SOURCE_COLLECT_CHARGE = 5;			//集结奖励
	public const byte TYPE_SOURCE_CHAPTER = 6;					//通关卡章节

	public const byte MAX_QUALITY = 4;		//英雄最大品阶

	/// <summary>
	/// Quality values 0 to 3 each map to their own translation key; every other value, including
	/// MAX_QUALITY (4), falls to the default key.
	/// </summary>
	public static string GetQualityString(byte quality)
	{
		switch ( quality )
		{
			case 0:
				return Language.Trans("##1370");
			case 1:
				return Language.Trans("##1371");
			case 2:
				return Language.Trans("##1372");
			case 3:
				return Language.Trans("##1373");
			default:
				return Language.Trans("##1374");
		}
	}

#region 基础属性
	public readonly byte t_type;				//类型 0：玩家英雄 1：NPC英雄
	public readonly byte t_source;				//获得来源 0：市场获得 1：新手礼包 2：属性排行榜 3：每日累计登录 4：首冲赠送 5：集结奖励 6：通关卡关
	public readonly ushort t_country;			//所属 国家 
	public readonly string t_headIcon;			//头像 
	public readonly string t_bust;				//立绘 
	public readonly string t_roundness;			//圆形头像
	public readonly int t_Rating;				//评价 勋章
	public readonly ushort t_speed;				//行军速度
	protected readonly string t_name;			//名称 
	protected readonly string t_desc;			//描述 
	public readonly ushort t_unlockCondition;	//解锁条件
#endregion

#region 基础属性
	protected readonly ushort t_condition;			//品阶升级条件
	protected readonly ushort[] t_levelProperty;	//等级属性列表 
	/// <summary>
	/// Keyed by property type and built in Init; two config entries of the same type would make
	/// Dictionary.Add throw.
	/// </summary>
	protected Dictionary<StatusPropertyType, StatusProperty> m_levelProerty;
#endregion

#region 天赋技能
	protected readonly ushort[] t_talentSkills;		//天赋技能
	protected List<TalentSkill> m_talentSkills;
#endregion

#region 品阶属性
	protected readonly ushort[] t_qualityProperty;	//品阶属性列表
	protected Dictionary<StatusPropertyType, StatusProperty> m_qualityProerty;
#endregion

#region 武将技能
	public readonly int t_maxLevel;					//最大等级
	protected readonly ushort[] t_skills;			//技能 英雄内的技能
	protected List<HeroSkill> m_heroSkills;
#endregion

#region 武将装备
	protected readonly int[] t_exps;				//要升级的经验
	protected Dictionary<byte, HeroEquip> m_heroEquips;
#endregion

	private byte m_level = 1;
	public virtual string Name
	{
		get
		{
			// The config stores a bare key, so "##" is prefixed here to match the key format used
			// in GetQualityString.
			return Language.Trans("##" + this.t_name);
		}
	}

	public virtual string Desc
	{
		get
		{
			return Language.Trans("##" + this.t_desc);
		}
	}

	public byte Level
	{
		protected set
		{
			this.m_level = value;
		}
		get
		{
			return this.m_level;
		}
	}			//等级	

	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int m_exp;
	public int Exp
	{
		set
		{
			this.m_exp = value;
		}
		get
		{
			return this.m_exp;
		}
	}				//经验

	/// <summary>
	/// Packs the quality tier into the tens digit: Quality is m_qualityLevel / 10, so 23 means tier
	/// 2 and 40 means tier 4 (MAX_QUALITY).
	/// </summary>
	protected byte m_qualityLevel;					//品级
	public byte QualityLevel
	{
		get
		{
			return this.m_qualityLevel;
		}
		set
		{
			this.m_qualityLevel = value;
		}
	}

	public int Quality
	{
		get
		{
			return this.m_qualityLevel / 10;
		}
	}

	/// <summary>
	/// Text keys start at 1711 plus the tier, so tier 2 gives "##1713", or "##1714" with nextRank.
	/// At max tier, nextRank falls through and returns the current tier's text.
	/// </summary>
	public string GetQualityRank(bool nextRank = false)
	{
		if ( nextRank )
		{
			if ( this.Quality != MAX_QUALITY )
			{
				return Language.Trans("##" + ( 1711 + this.Quality + 1 ) + "");
			}
		}
		return Language.Trans("##" + ( 1711 + this.Quality ) + "");
	}

	public bool Unlock
	{
		get
		{
			// Asks the player's hero manager whether it holds a hero with this sid; the state of
			// this instance is not consulted.
			return Player.Instance.HeroMgr.GetHero(this.Sid) != null;
		}
	}

	/**是否可提升*/
	public bool EnableRise()
	{
		//判断装备,材料，品级是否可提升
		return this.HadEnableEquip() || this.EnableQualityRise() || this.EnableSkillRise();
	}

	/**基础攻击力 */
	public decimal BaseAttack
	{
		get
		{
			// Reads the level table at index Level - 1, so level 1 reads entry 0.
			StatusPropertyCollect levelProperty = this.GetLevelProerty();
			return levelProperty.GetValue(StatusPropertyType.HeroAttack);
		}
	}

	/**攻击力 = 基础攻击力*（1 + 其他加成）*/
	public decimal Attack
	{
		get
		{
			decimal baseAttack = this.BaseAttack;
			// Combines player, non-halo talent, skill, equip and quality bonuses; the level
			// collection is merged next with a map that names only HeroAttack.
			StatusPropertyCollect propertyCollect = Player.Instance.Property + this.GetPrivateTalentSkillProperty() + this.GetSkillProperty() + this.GetEquipProperty() + this.GetQualityProperty();
			StatusPropertyCollect levelPropety = this.GetLevelProerty();
			propertyCollect.Add(levelPropety, new Dictionary<StatusPropertyType, bool>() {
					{ StatusPropertyType.HeroAttack, true }
				});

			// The percentage bonus scales the base, then the flat bonus is added: base 100,
			// HeroAttackUp 0.2 and flat 10 give 100 * 1.2 + 10 = 130.
			baseAttack *= decimal.One + propertyCollect.GetValue(StatusPropertyType.HeroAttackUp);
			baseAttack += propertyCollect.GetValue(StatusPropertyType.HeroAttack);

			return baseAttack;
		}
	}

	/**基础防御力 */
	public decimal BaseDefense
	{
		get
		{
			StatusPropertyCollect levelProperty = this.GetLevelProerty();
			return levelProperty.GetValue(StatusPropertyType.HeroDefense);
		}
	}

	/**防御力 = 基础防御力 * （1 + 其他加成）*/
	public decimal Defense
	{
		get
		{
			decimal baseDefense = this.BaseDefense;
			// Same steps as Attack, using HeroDefense and HeroDefenseUp.
			StatusPropertyCollect propertyCollect = Player.Instance.Property + this.GetPrivateTalentSkillProperty() + this.GetSkillProperty() + this.GetEquipProperty() + this.GetQualityProperty();
			StatusPropertyCollect levelPropety = this.GetLevelProerty();
			propertyCollect.Add(levelPropety, new Dictionary<StatusPropertyType, bool>() {
					{ StatusPropertyType.HeroDefense, true }
				});

			baseDefense *= decimal.One + propertyCollect.GetValue(StatusPropertyType.HeroDefenseUp);
			baseDefense += propertyCollect.GetValue(StatusPropertyType.HeroDefense);

			return baseDefense;
		}
	}

	/**英雄速度 = 基础速度 X（1+其他加成）（包括行军速度和资源采集速度） */
	public decimal MarchingSpeed
	{
		get
		{
			// GetAllProperty leaves out halo talents and the player's own bonuses, so
			// Player.Instance.Property is added here.
			StatusPropertyCollect propertyCollect = this.GetAllProperty() + Player.Instance.Property;

			decimal multiply = decimal.One + propertyCollect.GetValue(StatusPropertyType.ArmySpeedUp);
			// Only the percentage applies to the config speed: 300 with ArmySpeedUp 0.5 gives 450.
			decimal speed = this.t_speed * multiply;
			return speed;
		}
	}

	/**带领的士兵数量 = 带领的初始值 + 其他加成（各种类型的士兵，其中携带量是一样的）*/
	public int ArmyCap
	{
		get
		{
			// Each call includes the shared ArmyAdd, so it counts three times: ArmyAdd 100 with
			// type bonuses 10, 0 and 20 gives 330. The cast truncates any fraction.
			return (int)( this.GetArmyCap(1) + this.GetArmyCap(2) + this.GetArmyCap(3) );
		}
	}

	/**根据兵种获取携带*/
	public decimal GetArmyCap(byte soldierType)
	{
		decimal armyCap = 0;
		StatusPropertyCollect propertyCollect = Player.Instance.Property + this.GetAllProperty();
		armyCap = propertyCollect.GetValue(StatusPropertyType.ArmyAdd);
		// Soldier types other than 1 to 3 get only the shared ArmyAdd.
		switch ( soldierType )
		{
			case 1:
				armyCap += propertyCollect.GetValue(StatusPropertyType.M_ArmyAdd);
				break;
			case 2:
				armyCap += propertyCollect.GetValue(StatusPropertyType.C_ArmyAdd);
				break;
			case 3:
				armyCap += propertyCollect.GetValue(StatusPropertyType.A_ArmyAdd);
				break;
		}
		return armyCap;
	}

	//获取头像边框图片名字
	public string GetFrameName()
	{
		return "hero_uiframe_1";
	}
	//根据品阶不同获取头像背景图片名字
	public string GetQualityBackground()
	{
		// Image names start at 1, so tier 0 uses "hero_qualitybg_1".
		return "hero_qualitybg_" + ( this.Quality + 1 );
	}
	//根据评价不同获取勋章图片名字
	public string GetMedalName()
	{
		return "hero_medal_" + this.t_Rating;
	}

	public override void Init()
	{
		// Only the equip dictionary is always created. The other collections stay null when their
		// config array is null, and the methods that loop over them have no null checks.
		this.m_heroEquips = new Dictionary<byte, HeroEquip>();
		if ( this.t_levelProperty != null )
		{
			this.m_levelProerty = new Dictionary<StatusPropertyType, StatusProperty>();
			for ( int i = 0; i < this.t_levelProperty.Length; i++ )
			{
				StatusProperty property = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(this.t_levelProperty[i]);
				this.m_levelProerty.Add(property.Type, property);
			}
		}

		if ( this.t_qualityProperty != null )
		{
			this.m_qualityProerty = new Dictionary<StatusPropertyType, StatusProperty>();
			for ( int i = 0; i < this.t_qualityProperty.Length; i++ )
			{
				StatusProperty property = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(this.t_qualityProperty[i]);
				this.m_qualityProerty.Add(property.Type, property);
			}
		}

		if ( this.t_talentSkills != null )
		{
			this.m_talentSkills = new List<TalentSkill>();
			for ( int i = 0; i < this.t_talentSkills.Length; i++ )
			{
				// Talent skills come from the HeroSkill factory but are created as the TalentSkill
				// subtype.
				this.m_talentSkills.Add(BaseConfig<HeroSkill, HeroSkillFactory>.CreateEntity<TalentSkill>(this.t_talentSkills[i]));
			}
		}

		if ( this.t_skills != null )
		{
			this.m_heroSkills = new List<HeroSkill>(this.t_skills.Length);
			for ( int i = 0; i < this.t_skills.Length; i++ )
			{
				this.m_heroSkills.Add(BaseConfig<HeroSkill, HeroSkillFactory>.CreateEntity(this.t_skills[i]));
			}
		}
	}

	//是否被使用中 
	public bool IsBattle()
	{
		// False when the hero has no troop or its troop is not in battle.
		NormalizeTroops troops = Player.Instance.BattalionMgr.GetHeroTroops(this.sid);

		if ( troops == null || !troops.IsBattle() )
		{

			return false;
		}
		return true;
	}

	//是否空闲 
	public bool IsFree()
	{
		// True only when no troop holds the hero, so a hero in a troop that is not fighting is
		// neither in battle nor free.
		return Player.Instance.BattalionMgr.GetHeroTroops(this.sid) == null;
	}

	/**获得英雄出战队伍*/
	public NormalizeTroops GetTroops()
	{
		return Player.Instance.BattalionMgr.GetHeroTroops(this.sid);
	}

	/**是否等级满级*/
	public bool IsMax()
	{
		return this.Level == this.t_maxLevel;
	}

	/**是否品阶满级*/
	public bool IsQualityMax()
	{
		return this.Quality == MAX_QUALITY;
	}

	/**品阶提升*/
	public void QualityUp()
	{
		// The condition is consumed before the increment because GetQualityCondition derives its
		// sid from the current m_qualityLevel. Each call adds one to the packed value, so the tier
		// changes only when crossing a ten, for example 19 to 20.
		this.GetQualityCondition().ExcuCondition();
		this.m_qualityLevel++;

		if ( Player.Instance.SetMgr.IsOpenMusicEff() )
		{
			AudioManager.Instance.PlaySound("Audio/Hero/HeroQualityLevel.wav", 1);
		}

		Player.Instance.UpdateStatusProperty(false, false, false);
		CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, sid);

	}

	public int GetLevelUPExp()
	{
		// t_exps[Level] is the exp needed to leave the current level (level 5 reads t_exps[5]); at
		// max level the previous entry is returned instead.
		return this.IsMax() ? this.t_exps[this.Level - 1] : this.t_exps[this.Level];
	}

	/**根据sid获取技能*/
	public HeroSkill GetSkill(ushort sid)
	{
		// Linear search; returns null when no skill has this sid.
		for ( int i = 0; i < this.m_heroSkills.Count; i++ )
		{
			if ( this.m_heroSkills[i].Sid == sid )
			{
				return this.m_heroSkills[i];
			}
		}
		return null;
	}

	/**获取技能*/
	public List<HeroSkill> GetSkills()
	{
		// A new list, so callers can reorder or remove without touching the hero's own skill list.
		return new List<HeroSkill>(this.m_heroSkills);
	}

	public bool EnableSkillRise()
	{
		for ( int i = 0; i < this.m_heroSkills.Count; i++ )
		{
			// Returns on the first skill that is below max level and whose upgrade condition is
			// met.
			if ( !this.m_heroSkills[i].IsMax() && this.m_heroSkills[i].GetCondition().IsSatisfy() )
			{
				return true;
			}
		}
		return false;
	}

	/**获取技能天赋*/
	public List<TalentSkill> GetTalentSkills()
	{
		// Updates the shared TalentSkill objects as a side effect: unlocked ones get IsUnlock and
		// the hero's level. Locked ones are still returned, flagged false.
		List<TalentSkill> skills = new List<TalentSkill>(this.m_talentSkills.Count);
		for ( int i = 0; i < this.m_talentSkills.Count; i++ )
		{
			if ( this.Quality >= this.m_talentSkills[i].t_unlockQuality )
			{
				this.m_talentSkills[i].IsUnlock = true;
				this.m_talentSkills[i].SetLevel(this.Level);
			}
			else
			{
				this.m_talentSkills[i].IsUnlock = false;
			}
			skills.Add(this.m_talentSkills[i]);
		}
		return skills;
	}

	public StatusPropertyCollect GetTalentSkillProperty()
	{
		StatusPropertyCollect collect = new StatusPropertyCollect();
		for ( int i = 0; i < this.m_talentSkills.Count; i++ )
		{
			if ( this.Quality >= this.m_talentSkills[i].t_unlockQuality )
			{
				// The level is synced before reading, because the skill's property depends on it.
				this.m_talentSkills[i].SetLevel(this.Level);
				collect += this.m_talentSkills[i].GetSkillProperty();
			}
		}
		return collect;
	}

	public StatusPropertyCollect GetPrivateTalentSkillProperty()
	{
		StatusPropertyCollect collect = new StatusPropertyCollect();
		for ( int i = 0; i < this.m_talentSkills.Count; i++ )
		{
			// Halo talents are excluded here and collected only by GetHaloTalentSkillProperty.
			if ( ! this.m_talentSkills[i].IsHalo() && this.Quality >= this.m_talentSkills[i].t_unlockQuality )
			{
				this.m_talentSkills[i].SetLevel(this.Level);
				collect += this.m_talentSkills[i].GetSkillProperty();
			}
		}
		return collect;
	}

	public StatusPropertyCollect GetHaloTalentSkillProperty()
	{
		StatusPropertyCollect collect = new StatusPropertyCollect();
		for ( int i = 0; i < this.m_talentSkills.Count; i++ )
		{
			if ( this.m_talentSkills[i].IsHalo() && this.Quality >= this.m_talentSkills[i].t_unlockQuality )
			{
				this.m_talentSkills[i].SetLevel(this.Level);
				collect += this.m_talentSkills[i].GetSkillProperty();
			}
		}
		return collect;
	}

	public StatusPropertyCollect GetLevelProerty()
	{
		StatusPropertyCollect collect = new StatusPropertyCollect();
		foreach ( StatusProperty property in this.m_levelProerty.Values )
		{
			// SetIndex repositions the shared StatusProperty on the level table, and its result is
			// summed.
			collect += property.SetIndex((short)( this.Level - 1 ));
		}
		return collect;
	}

	/**获取品阶属性 */
	public StatusPropertyCollect GetQualityProperty()
	{
		StatusPropertyCollect collect = new StatusPropertyCollect();
		foreach ( StatusProperty property in this.m_qualityProerty.Values )
		{
			// Indexed by the raw packed quality level, not by the tier.
			collect += property.SetIndex((short)( this.m_qualityLevel ));
		}
		return collect;
	}

	/**获取技能属性*/
	public StatusPropertyCollect GetSkillProperty()
	{
		StatusPropertyCollect collect = new StatusPropertyCollect();
		for ( int i = 0; i < this.m_heroSkills.Count; i++ )
		{
			collect += this.m_heroSkills[i].GetSkillProperty();
		}
		return collect;
	}

	/**获取装备属性*/
	public StatusPropertyCollect GetEquipProperty()
	{
		StatusPropertyCollect collect = new StatusPropertyCollect();
		foreach ( HeroEquip equip in this.m_heroEquips.Values )
		{
			collect += equip.GetAllProperty();
		}
		return collect;
	}

	/**获取所有属性*/
	public StatusPropertyCollect GetAllProperty()
	{
		// Non-halo talents only, and no player bonuses; callers add Player.Instance.Property where
		// needed.
		return this.GetPrivateTalentSkillProperty() + this.GetLevelProerty() + this.GetQualityProperty() + this.GetEquipProperty() + this.GetSkillProperty();
	}

	public StatusPropertyCollect GetShowProperty()
	{
		StatusPropertyCollect propertyCollect = this.GetAllProperty();
		// Each raw total is cancelled and replaced by the final computed value: a raw HeroAttack
		// of 50 with Attack 130.7 becomes 130.
		propertyCollect.Add(StatusPropertyType.ArmyAdd, -propertyCollect.GetRawValue(StatusPropertyType.ArmyAdd));
		propertyCollect.Add(StatusPropertyType.ArmyAdd, this.ArmyCap);

		propertyCollect.Add(StatusPropertyType.HeroAttack, -propertyCollect.GetRawValue(StatusPropertyType.HeroAttack));
		propertyCollect.Add(StatusPropertyType.HeroAttack, (int)this.Attack);

		propertyCollect.Add(StatusPropertyType.HeroDefense, -propertyCollect.GetRawValue(StatusPropertyType.HeroDefense));
		propertyCollect.Add(StatusPropertyType.HeroDefense, (int)this.Defense);

		return propertyCollect;

	}

	public List<StatusProperty> GetLevelStatus()
	{
		List<StatusProperty> properties = new List<StatusProperty>(this.m_levelProerty.Count);
		foreach ( KeyValuePair<StatusPropertyType, StatusProperty> pair in this.m_levelProerty )
		{
			properties.Add(pair.Value.SetIndex((short)( this.Level - 1 )));
		}
		return properties;
	}

	public void AddExp(int exp)
	{
		byte preLevel = this.Level;
		// At max level, exp just accumulates: no level change and no events.
		if ( this.IsMax() )
		{
			this.Exp += exp;
		}
		else
		{
			while ( exp > 0 )
			{
				// Example: Level 1, Exp 30, t_exps[1] 100, gain 150. The first pass needs 70,
				// leaving 80 at Level 2 with Exp 0; if t_exps[2] is 200, the 80 is stored as Exp.
				int reqExp = this.t_exps[this.Level] - this.Exp;
				if ( reqExp > exp )
				{
					this.Exp += exp;
					break;
				}
				else
				{
					exp -= reqExp;
					this.Exp = 0;
					this.Level++;
					// Exp left over on reaching max level is kept in Exp, not dropped.
					if ( this.IsMax() )
					{
						this.Exp += exp;
						break;
					}
				}
			}

			// Stat refresh, the synchronous "Hero_LevelUp" and the sound happen only on a level
			// change; the info update below is sent on every non-max call, even for zero exp.
			if ( preLevel != this.Level )
			{
				Player.Instance.UpdateStatusProperty(false, false, false);
				CMDCenter.DispatchCmd("Hero_LevelUp", this.Sid, this);
				if ( Player.Instance.SetMgr.IsOpenMusicEff() )
				{
					AudioManager.Instance.PlaySound("Audio/Hero/HeroLevel.wav", 1);
				}
			}
			CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, sid);
		}
	}

	public bool EnableQualityRise()
	{
		//判断品级是否达到最大
		if ( this.IsQualityMax() )
		{
			return false;
		}

		//求出对应品阶一下的品级满足条件 有则提升 
		return this.GetQualityCondition().IsSatisfy();
	}

	public Condition GetQualityCondition()
	{
		if ( this.IsQualityMax() )
		{
			// At max tier an empty Condition is returned rather than a configured one.
			return new Condition();
		}
		// Conditions are laid out consecutively from t_condition: base 500 with quality level 12
		// gives sid 512.
		ushort sid = (ushort)( this.m_qualityLevel + this.t_condition ); 
		Condition condition = BaseConfig<Condition, ConditionFactory>.CreateEntity<Condition>(sid);
		return condition;
	}

	/**装备数 */
	public int EquipCount
	{
		get
		{
			return this.m_heroEquips.Count;
		}
	}

	/**英雄是否穿戴了对应装备*/
	public bool IsWearEquip(HeroEquip equip)
	{
		// Looks up by slot type, then compares IDs, so another equip of the same type gives false.
		HeroEquip currentEquip = this.GetHeroEquip(equip.t_type);
		if ( currentEquip == null )
		{
			return false;
		}
		return currentEquip.ID == equip.ID;
	}

	/**获取英雄穿戴的装备*/
	public HeroEquip GetHeroEquip(byte type)
	{
		HeroEquip equip;
		// Null when the slot is empty.
		this.m_heroEquips.TryGetValue(type, out equip);
		return equip;
	}

	/**放上装备后updateinfo之前调用检测装备是否可用*/
	public bool HadEnableEquip()
	{
		HeroEquipManager equipMgr = Player.Instance.EquipMgr;
		// Checks slots 1 to 5: true if any slot is empty while the equip manager reports an item
		// for that slot.
		for ( byte i = 1; i <= 5; i++ )
		{
			if ( this.GetHeroEquip(i) == null && equipMgr.HadEquip(i) )
			{
				return true;
			}
		}
		return false;
	}

	public int GetProsperity()
	{
		return (int)this.GetAllProperty().GetValue(StatusPropertyType.Prosperity);
	}


	/**穿戴装备*/
	public void WearEquip(int id)
	{
		// The item is taken out of the player's inventory first. Any item already in the slot goes
		// back to the inventory, which also frees the key for Dictionary.Add.
		HeroEquip equip = Player.Instance.EquipMgr.RemoveEquip(id);

		if ( this.m_heroEquips.ContainsKey(equip.t_type) )
		{
			HeroEquip removeEquip = this.m_heroEquips[equip.t_type];
			this.m_heroEquips.Remove(equip.t_type);
			Player.Instance.EquipMgr.AddEquip(removeEquip);
		}

		this.m_heroEquips.Add(equip.t_type, equip);

		if ( Player.Instance.SetMgr.IsOpenMusicEff() )
		{
			AudioManager.Instance.PlaySound("Audio/Hero/EquipWear.wav", 1);
		}

		Player.Instance.UpdateStatusProperty(false, true, false);
		CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, sid);
	}

	public void UnWearEquip(byte type)
	{
		// An empty slot does nothing: no refresh, event or sound.
		if ( this.m_heroEquips.ContainsKey(type) )
		{
			HeroEquip equip = this.m_heroEquips[type];
			this.m_heroEquips.Remove(type);
			Player.Instance.EquipMgr.AddEquip(equip);

			Player.Instance.UpdateStatusProperty(false, false, false);
			CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, sid);
			if ( Player.Instance.SetMgr.IsOpenMusicEff() )
			{
				AudioManager.Instance.PlaySound("Audio/Hero/EquipWear.wav", 1);
			}
		}
	}

	public List<HeroEquip> GetEquips()
	{
		return new List<HeroEquip>(this.m_heroEquips.Values);
	}

	/**提升技能*/
	public void LeveupSkill(ushort sid)
	{
		// The sid must belong to one of this hero's skills, because GetSkill returns null
		// otherwise.
		this.GetSkill(sid).LevelUp();
		Player.Instance.UpdateStatusProperty(false, false, false);
		CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, this.sid);
	}

	/**提升装备*/
	public void LeveupEquip(byte type)
	{
		if ( Player.Instance.SetMgr.IsOpenMusicEff() )
		{
			AudioManager.Instance.PlaySound("Audio/Hero/EquipLevel.wav", 1);
		}

		// The slot must hold equipment; the sound plays before the level-up.
		this.GetHeroEquip(type).LevelUp();
		Player.Instance.UpdateStatusProperty(false, false, false);
		CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, sid);
	}

	//装备洗练 
	public void RecastEquipBytesRead(byte type, ByteArray data)
	{
		// The hero's refresh and event follow only after the equip has read its recast data.
		this.GetHeroEquip(type).RecastBytesRead(data, true);
		Player.Instance.UpdateStatusProperty(false, false, false);
		CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, sid);
	}

	public void UpdateExpBytesRead(ByteArray data)
	{
		// Reads level (uint8) then exp (int32); both values are taken as sent, without the
		// leveling logic of AddExp.
		this.Level = data.ReadUInt8();
		this.Exp = data.ReadInt32();
		Player.Instance.UpdateStatusProperty(false, false, false);
		CMDCenter.DispatchAsynCmd("Hero_InfoUpdate", 0, sid);

	}

	public Hero BytesRead(ByteArray data)
	{
		// Layout: level uint8, exp int32, quality level uint8, skill count uint8, then per skill a
		// uint16 sid and that skill's data.
		this.Level = data.ReadUInt8();
		this.Exp = data.ReadInt32();
		this.m_qualityLevel = data.ReadUInt8();

		//技能
		int skillNum = data.ReadUInt8();
		ushort skillSid = 0;
		for ( int i = 0; i < skillNum; i++ )
		{
			skillSid = data.ReadUInt16();
			HeroSkill skill = this.GetSkill(skillSid);
			if ( skill == null )
			{
				// A sid this hero lacks is logged, and skill.BytesRead is not called for it.
				UnityEngine.Debug.LogErrorFormat("英雄 sid ： {0} 没有技能 sid = {1} 的技能", this.sid, skillSid);
			}
			else
			{
				skill.BytesRead(data);
			}
		}

		//装备 穿戴信息服记录的装备
		int equipNum = data.ReadUInt8();
		// Worn equipment is fully replaced by the server list: count uint8, then per item a uint16
		// sid and the equip's own data.
		this.m_heroEquips.Clear();
		ushort equipSid = 0;
		for ( int i = 0; i < equipNum; i++ )
		{
			equipSid = data.ReadUInt16();
			HeroEquip herEuip = BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(equipSid).BytesRead(data);
			this.m_heroEquips.Add(herEuip.t_type, herEuip);
		}

		// Returns this so the call can be chained after creation.
		return this;
	}

	public String GetIcon()
	{
		// The icon shown is the full-body image, not the head icon.
		return this.t_bust;
	}

	public int GetCount()
	{
		// A hero always counts as a single item for display.
		return 1;
	}

	public String GetName()
	{
		return this.Name;
	}

	public String GetDesc()
	{
		return this.Name;
	}


	public static Hero CreateMaxHero(ushort sid)
	{
		Hero hero = BaseConfig<Hero, HeroFactory>.CreateEntity(sid);
		// Max level and quality level 40, which is tier 4 and equals MAX_QUALITY.
		hero.Level = (byte)hero.t_maxLevel;
		hero.QualityLevel = 40;

		//技能
		List<HeroSkill> skills = new List<HeroSkill>();
		foreach ( ushort skillSid in hero.t_skills )
		{
			skills.Add(HeroSkill.CreateMaxSkill(skillSid));
		}
		// Replaces the skill list from Init with max-level skills; equipment is left empty.
		hero.m_heroSkills = skills;

		return hero;
	}

}
