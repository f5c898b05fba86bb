/*
 * Turns one player status property into mission progress, listening for
 * Player_UpdateStatusProperty. InitMission reads the property with sid t_subData into value. When
 * t_subData2 is nonzero, InitMission scales the property by one plus two other properties.
 * ValueStr and CountStr format the current value and the target t_count. NameProgressStr and
 * ProgressStr insert those strings into translated templates.
 */
using Core;

	public class AddtionMission : Mission
	{
		static string[] Cmds = new string[] {"Player_UpdateStatusProperty"};
		readonly int t_subData2;

		public override string NameProgressStr
		{
			get
			{
				return Language.Trans("##8746", this.Name, this.ValueStr, this.CountStr);
			}
		}

		public override string ProgressStr
		{
			get
			{
				return Language.Trans("##8050", this.ValueStr, this.CountStr);
			}
		}
		public string ValueStr
		{
			get
			{
                // Below 200 the raw integer is shown. From 200 up the number is read as tenths of
                // a percent: 125 gives "12.5%", and 120 gives "12%" because a zero tenths digit is
                // dropped.
                if (this.t_subData < 200) return this.value.ToString();
                int num = this.value % 10;
                return (num == 0) ? (this.value / 10) + "%" : (this.value / 10) + "." + num + "%";                
            }
		}
		public string CountStr
		{
			get
			{
                // Uses the same rule as ValueStr, applied to the target count so both sides of the
                // progress read alike.
                if (this.t_subData < 200) return this.t_count.ToString();
                int num = this.t_count % 10;
				return (num == 0) ? (this.t_count / 10) + "%" : (this.t_count / 10) + "." + num + "%";
			}
		}

        public override string[] GetCmds()
        {
            return Cmds;
        }

        public override void InitMission()
        {
            if (this.t_subData2 == 0)
            {
                this.value = (int)Player.Instance.Property.GetValue((StatusPropertyType)this.t_subData);
            }
            else
            {
                StatusPropertyCollect status = Player.Instance.Property;
                // Example: a property of 100 with the other two at 0.2 and 0.3 gives 100 × 1.5 =
                // 150. The int cast cuts off any fraction.
                this.value = (int)(Player.Instance.Property.GetValue((StatusPropertyType)this.t_subData) * (status.GetValue((StatusPropertyType)this.t_subData2) + status.GetValue(StatusPropertyType.SourceProductUp) + 1m));
            }
        }

 		# region 构造/析构
 		public AddtionMission()
 		{
 			t_subData2 = 0;
 		}
 		# endregion
	}
