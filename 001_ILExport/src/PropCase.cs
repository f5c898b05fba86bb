/*
 * A gift case prop with a list of granted props. Its description names each item with its amount.
 * Using it adds those props to the inventory and shows them as an award.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 玩法道具的基类：随机获得道具
/// </summary>
public class PropCase : Prop
{
    /// <summary>
    /// Flat pairs of prop sid and amount, so {2236, 5, 2237, 3} means five of one prop and three of
    /// another. Null means an empty case.
    /// </summary>
    protected readonly int[] t_content;

    public override string Desc
    {
        get
        {
            if (this.t_content == null)
            {
                return Language.Trans("##" + base.t_desc);
            }
            string str = "";
            for (int i = 0; i < this.t_content.Length; i += 2)
            {
                if (i > 0)
                {
                    str += " ,";
                }
                // Each item's name comes from that prop's own config, so it carries the prop's own
                // value label.
                str += string.Format("{0} x{1}", BaseConfig<Prop, PropFactory>.GetConfig((ushort)this.t_content[i]).Name, this.t_content[i + 1]);
            }
            return Language.Trans("##" + base.t_desc, str);
        }
    }

    public bool GetInt(out int va)
    {
        va = 0;
        return true;
    }

    public List<Prop> GetCaseContent()
    {
        List<Prop> list = new List<Prop>();
        if (t_content != null)
        {
            for (int i = 0; i < this.t_content.Length; i += 2)
            {
                // A fresh entity is made for each entry, so setting Count here does not change any
                // prop the manager holds.
                Prop prop = BaseConfig<Prop, PropFactory>.CreateEntity((ushort)this.t_content[i]);
                prop.Count = this.t_content[i + 1];
                list.Add(prop);
            }
        }
        return list;
    }

    public override void DoUsing(int count)
    {
        if (t_content == null)
        {
            return;
        }

        var content = GetCaseContent();
        // The contents go through the batch UpdateProp, which creates missing entries and sends
        // one Prop_UpdateBatch.
        Player.Instance.PropMgr.UpdateProp(content.ToArray());
        ShowAward.Show(content.ToArray());
    }
}
