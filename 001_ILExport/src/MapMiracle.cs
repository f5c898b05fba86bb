/*
 * Holds one miracle row of game config. Raw fields are kept read-only and exposed through getters
 * that translate text keys or turn award and buff ids into entities on each read. Init must run
 * before the parsed members are used, since it fills the sub-reward dictionary, the stage integral
 * array and the target award ids from their delimited strings. The other methods hand those parsed
 * results to callers, except GetRewardSid, which parses the raw sub-reward string again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Core;

/// <summary>
///  - 奇迹
/// </summary>
public class MapMiracle : BaseConfig<MapMiracle, MapMiracleFactory>
{
		#region proto_define
		/// <summary>
		/// 奇迹解开的时间
		/// </summary>
		protected readonly byte t_time; 
        public byte time { 
			get { return t_time; } 
		}
		
		/// <summary>
		/// 图标
		/// </summary>
		protected string t_icon; 
        public string icon { 
			get { return t_icon; } 
		}
		
		/// <summary>
		/// 发起奇迹所需的个人积分
		/// </summary>
		protected readonly byte t_unitIntegral; 
        public byte unitIntegral { 
			get { return t_unitIntegral; } 
		}
		
		/// <summary>
		/// 联盟维持奇迹所需的积分
		/// </summary>
		protected readonly ushort t_maxIntegral; 
        public ushort maxIntegral { 
			get { return t_maxIntegral; } 
		}
		
		/// <summary>
		/// 个人预约时间(单位分钟)
		/// </summary>
		protected readonly ushort t_maxTime; 
        public ushort maxTime { 
			get { return t_maxTime; } 
		}
		
		/// <summary>
		/// 名字
		/// </summary>
		protected readonly string t_name; 
        /// <summary>
        /// Text fields store a bare key; the getter prefixes ## and translates it on every read.
        /// </summary>
        public string name { 
			get { return Language.Trans("##" + t_name); } 
		}
		
		/// <summary>
		/// 描述
		/// </summary>
		protected readonly string t_desc; 
        public string desc { 
			get { return Language.Trans("##" + t_desc); } 
		}
		

		/// <summary>
		/// 开启奖励
		/// </summary>
		protected readonly ushort t_honorReward; 
        /// <summary>
        /// Each read calls CreateEntity with the stored id instead of keeping the result.
        /// </summary>
        public AwardData honorReward {
            get { return Core.BaseConfig<AwardData, AwardFactory>.CreateEntity(t_honorReward); }
		}
		
		/// <summary>
		/// 结束奖励(已经弃用)
		/// </summary>
		protected readonly ushort t_reward; 
        public AwardData reward {
            get { return Core.BaseConfig<AwardData, AwardFactory>.CreateEntity(t_reward); }
		}
		
		/// <summary>
		/// 子服结束个人奖励
		/// </summary>
		protected readonly string t_subReward; 
        public System.Collections.Generic.Dictionary<string, AwardData> m_subReward;
		
		/// <summary>
		/// 子服结束目标奖励
		/// </summary>
		protected readonly string t_targetReward; 
        public ushort[] m_targetReward;
		
		/// <summary>
		/// 阶段积分区间
		/// </summary>
		protected readonly string t_integral; 
        public int[] m_integral;
		
		/// <summary>
		/// 军团胜利方奖励
		/// </summary>
		protected readonly ushort t_legionReward; 
        public AwardData legionReward {
            get { return Core.BaseConfig<AwardData, AwardFactory>.CreateEntity(t_legionReward); }
		}

        /// <summary>
        /// 军团胜利者可获得的buff加成
        /// </summary>
        protected readonly int t_legionBuff; 
        /// <summary>
        /// The int id is cast to ushort, so values above 65535 wrap; for example, 65537 becomes 1.
        /// </summary>
        public BaseGain  m_miracleLegionBuff {
            get { return Core.BaseConfig<BaseGain, BaseGainFactory>.CreateEntity((ushort)t_legionBuff); }
        }
		#endregion

        public override void Init()
        {
			
		#region string,array init
        m_subReward = new System.Collections.Generic.Dictionary<string, AwardData>();
        // Expects key,id pairs joined by '|'. For example, "1,101|2,102" gives keys "1" and "2"
        // with awards 101 and 102. An empty string, a segment without a comma, a non-numeric id or
        // a repeated key makes this throw.
        string[] _subReward1 = t_subReward.Split(new char[]{'|'});
        for (int _subReward2 = 0; _subReward2 < _subReward1.Length; _subReward2++) 
        {
            m_subReward.Add(_subReward1[_subReward2].Split(new char[]{','})[0], Core.BaseConfig<AwardData, AwardFactory>.CreateEntity(ushort.Parse(_subReward1[_subReward2].Split(new char[]{','})[1])));
        }
        // Stage integral bounds and target award ids are parsed by the ConfigUtils helpers from
        // their own strings.
        m_integral = Core.ConfigUtils.ParseIntArr(t_integral);
        m_targetReward = Core.ConfigUtils.ParseUShortArr(t_targetReward);
		#endregion
			
        }

		public int[] GetTargetIntegral()
		{
			// Returns the cached array itself, so changes made by a caller alter this config row.
			return m_integral;
		}
		

        /// <summary>
        /// 获取个人奖励id列表
        /// </summary>
        /// <returns></returns>
        public List<ushort> GetRewardSid()
        {
            // Splits the raw string again instead of reading m_subReward, so ids come back in
            // string order: "1,101|2,102" gives [101, 102].
            List<ushort> list = new List<ushort>();
            string[] _subReward1 = t_subReward.Split(new char[] { '|' });
            for (int _subReward2 = 0; _subReward2 < _subReward1.Length; _subReward2++)
            {
                list.Add(ushort.Parse(_subReward1[_subReward2].Split(new char[] { ',' })[1]));
            }
            return list;
        }

        /// <summary>
        /// 获取个人阶段奖励表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, AwardData> GetAdvancedReward()
        {
            return m_subReward;
        }

        /// <summary>
        /// 获取联盟阶段奖励
        /// </summary>
        /// <returns></returns>
        public List<AwardData> GetTargetReward()
        {
            // Builds a fresh award list in the order of m_targetReward, with one CreateEntity call
            // per id.
            List<AwardData> list = new List<AwardData>(m_targetReward.Length);
            for (ushort i = 0; i < m_targetReward.Length; i++)
            {
                list.Add(BaseConfig<AwardData, AwardFactory>.CreateEntity(m_targetReward[i]));
            }
            return list;
        }

        public Sprite GetBuffIcon()
        {
            // Loads the sprite named by the legion buff's Icon, taken from a freshly created buff
            // entity.
            Sprite icon = ResourceManager.Instance.GetAsset<Sprite>(m_miracleLegionBuff.Icon);
           return icon;
        }
}
