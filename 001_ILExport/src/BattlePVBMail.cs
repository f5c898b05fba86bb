/*
 * Holds the content of a battle mail against a boss. ContentBytesRead decodes up to three leader
 * heroes, a map position, a boss id and a damage value after the base fields, and GetLeaders,
 * GetHeroExps and GetBoss turn the stored ids into entities or experience values. Each member
 * first checks its own static fixer field and, when it is set, forwards the call there instead of
 * running its body.
 */
#pragma warning disable 1591
// ReSharper disable All

using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

#pragma warning disable

public class BattlePVBMail : BattleMail {
	/// <summary>
	/// Flat layout of three ushorts per leader slot (hero sid, quality, then a third byte from the
	/// stream); a sid of 0 marks an empty slot.
	/// </summary>
	protected ushort[] leaderDatas;

	protected ushort bossSid;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int damage;

	/// <summary>
	/// When non-null, the Damage setter hands the value to this fixer instead of storing it; each
	/// other static field here replaces its own member the same way.
	/// </summary>
	private static object __fix_set_Damage__;

	private static object __fix_get_Damage__;

	private static object __c_fix_ctor_0__;

	private static object __c_fix_ctor_1__;

	private static object __fix_GetLeaders__;

	private static object __fix_GetHeroExps__;

	private static object __fix_GetBoss__;

	private static object __fix_ContentBytesRead__;

	public int Damage {
		protected set {
			if (BattlePVBMail.__fix_set_Damage__ != null) {
				HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)BattlePVBMail.__fix_set_Damage__, this, value);
			} else {
				this.damage = value;
			}
			
		}

		get {
			if (BattlePVBMail.__fix_get_Damage__ != null) return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)BattlePVBMail.__fix_get_Damage__, this);
			return this.damage;
		}
	}

	public BattlePVBMail(int unitid) : base(unitid) {
		// The array is allocated before the fixer runs, so a redirected constructor already sees
		// all nine slots.
		this.leaderDatas = new ushort[9];
		if (BattlePVBMail.__c_fix_ctor_0__ != null) {
			HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)BattlePVBMail.__c_fix_ctor_0__, this, unitid);
		}
	}

	public BattlePVBMail(int unitid, byte type) : base(unitid, type) {
		this.leaderDatas = new ushort[9];
		if (BattlePVBMail.__c_fix_ctor_1__ != null) {
			HotIL.Generated.FixerEx.__FixFunction_41__((HotIL.Fixer)BattlePVBMail.__c_fix_ctor_1__, this, unitid, type);
		}
	}

	public List<Hero> GetLeaders() {
		if (BattlePVBMail.__fix_GetLeaders__ != null) return (List<Hero>)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)BattlePVBMail.__fix_GetLeaders__, this);
		List<Hero> list = new List<Hero>(3);
		// i takes 0, 3 and 6, so the list always holds three entries, with null standing in for an
		// empty slot to keep positions.
		for (int i = 0; i < this.leaderDatas.Length; i += 3) {
			if (this.leaderDatas[i] != 0) {
				Hero entity = Core.BaseConfig<Hero, HeroFactory>.CreateEntity((ushort)this.leaderDatas[i]);
				entity.QualityLevel = (byte)this.leaderDatas[i + 1];
				list.Add(entity);
			} else {
				list.Add(null);
			}
		}
		return list;
	}

	public int[] GetHeroExps() {
        if (BattlePVBMail.__fix_GetHeroExps__ != null) return (int[])HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)BattlePVBMail.__fix_GetHeroExps__, this);
		int[] array = new int[3];
		for (int i = 0; i < this.leaderDatas.Length; i += 3) {
			if (this.leaderDatas[i] != 0) {
				// i / 3 maps 0, 3 and 6 to indexes 0, 1 and 2; empty slots keep 0.
				array[i / 3] = Award.GetHeroExp((ushort)this.leaderDatas[i]);
			}
		}
		return array;
	}

	public MapNpcModel GetBoss() {
        if (BattlePVBMail.__fix_GetBoss__ != null) return (MapNpcModel)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)BattlePVBMail.__fix_GetBoss__, this);
        return Core.BaseConfig<MapNpcModel, MapNpcFactory>.CreateEntity((ushort)this.bossSid);
	}

	public override BaseMail ContentBytesRead(Core.ByteArray data) {
        if (BattlePVBMail.__fix_ContentBytesRead__ != null) return (BaseMail)HotIL.Generated.FixerEx.__FixFunction_18__((HotIL.Fixer)BattlePVBMail.__fix_ContentBytesRead__, this, data);
		// Base fields come first in the stream, so this call must precede the reads below.
		base.ContentBytesRead(data);
		// The count is compared with num, which grows by 3 per hero; a count of 9 gives three
		// 4-byte entries, at num 0, 3 and 6.
		int i = (int)data.ReadUInt8();
		int num = 0;
		while (num < i) {
			ushort heroSid = data.ReadUInt16();
			ushort quality = (ushort)data.ReadUInt8();
			ushort extra = (ushort)data.ReadUInt8();
			// Entries past the third are still read, keeping the stream position right, but are
			// not stored.
			if (num + 2 < this.leaderDatas.Length) {
				this.leaderDatas[num] = heroSid;
				this.leaderDatas[num + 1] = quality;
				this.leaderDatas[num + 2] = extra;
			}
			num += 3;
		}
		this.local.x = (int)data.ReadUInt16();
		this.local.y = (int)data.ReadUInt16();
		this.bossSid = data.ReadUInt16();
		// Set through the property so a fixer on the setter receives the value.
		this.Damage = data.ReadInt32();
		return this;
	}
}
