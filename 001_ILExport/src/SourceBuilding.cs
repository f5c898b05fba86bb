/*
 * Resource-producing building that adds an accumulating stock to Building. The stock is the stored
 * quantity plus an hourly product rate times the time since the last collection. The rate and
 * capacity are picked by building type (wood, iron, otherwise silver) from the current level's
 * status properties. The rate is scaled by player-wide bonuses. Reset and DecodeQuantity set the
 * stored quantity and the collection timestamp.
 */
using System;
using Core;

public class SourceBuilding : Building
{
    protected string t_describe;

    protected int m_sourceQuantity = 0;

    protected int m_lastCollectTime;

    public string Describe { get { return Language.Trans("##" + t_describe); } }

    public int SourceQuantity
    {
        // The elapsed time is divided by 3600 and multiplied by the hourly product. For example,
        // 360 per hour over 600 elapsed gives 60 added to the stored amount.
        get { return m_sourceQuantity + (int)(GetProduct() * ((ServerDateSync.Instance.ServerUTC - m_lastCollectTime) / 3600f)); }
    }

    public int LastCollectTime
    {
        get { return m_lastCollectTime; }
        set { m_lastCollectTime = value; }
    }

    public bool Collectible
    {
        // Needs both the configured interval since the last collection and more than 1 unit
        // accumulated.
        get { return ServerDateSync.Instance.ServerUTC - m_lastCollectTime >= AppCfg.SourceBuildingCollectInterval && SourceQuantity > 1; }
    }

    public void Reset()
    {
        m_lastCollectTime = ServerDateSync.Instance.ServerUTC;
        m_sourceQuantity = 0;
    }

    public int GetProduct()
    {
        var type = (BuildingType)sid;
        var ptCollect = Player.Instance.Property;
        switch (type)
        {
            case BuildingType.FaMuChang:
                // The base output is scaled by 1 plus the type-specific and general production
                // bonuses. For example, 100 with bonuses 0.1 and 0.2 gives 130.
                return (int)(GetStatusProperty().GetValue(StatusPropertyType.WoodProduct) * (ptCollect.GetValue(StatusPropertyType.WoodProductUp) + ptCollect.GetValue(StatusPropertyType.SourceProductUp) + Decimal.One));
            case BuildingType.TieKuangChang:
                return (int)(GetStatusProperty().GetValue(StatusPropertyType.IronProduct) * (ptCollect.GetValue(StatusPropertyType.IronProductUp) + ptCollect.GetValue(StatusPropertyType.SourceProductUp) + Decimal.One));
            default:
                return (int)(GetStatusProperty().GetValue(StatusPropertyType.SilverProduct) * (ptCollect.GetValue(StatusPropertyType.SilverProductUp) + ptCollect.GetValue(StatusPropertyType.SourceProductUp) + Decimal.One));
        }
    }


    public int GetCapacity()
    {
        switch ((BuildingType)sid)
        {
            case BuildingType.FaMuChang:
                return (int)GetStatusProperty().GetValue(StatusPropertyType.WoodProductMax);
            case BuildingType.TieKuangChang:
                return (int)GetStatusProperty().GetValue(StatusPropertyType.IronProductMax);
            default:
                return (int)GetStatusProperty().GetValue(StatusPropertyType.SilverProductMax);
        }
    }



    public SourceBuilding DecodeQuantity(ByteArray data)
    {
        // These fields follow the base building fields: a 4-byte quantity, then a 4-byte
        // timestamp.
        m_sourceQuantity = data.ReadInt32();
        m_lastCollectTime = data.ReadInt32();
        return this;
    }

    public override Building BytesRead(ByteArray data)
    {
        base.BytesRead(data);
        DecodeQuantity(data);
        return this;
    }
}
