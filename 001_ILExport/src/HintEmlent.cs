/*
 * Acts as the base for guide hints attached to scene objects, each tied to a config entry through
 * _hintID. Every instance listens for "Hint_Start". When the first argument matches its ID and a
 * HintConfig exists, HandleHint marks it as hinting and sends "Hint_Show" with this transform,
 * which HintsLayer uses to place its pointer. CloseHint sends "Hint_Hide". The static Hint method
 * sends a source ID either to a building-navigation helper or to a "Hint_Start" broadcast.
 */
using UnityEngine;

using Core;

/// <summary>
/// 引导项基类
/// </summary>
public partial class HintEmlent : NetWorkCmdComponent
{
    /// <summary>
    /// 建筑获取信息时使用此标识调用hint
    /// </summary>
    public const int SOURCE_HINT = 14;

    /// <summary>
    /// 引导ID，需要和配置表对应
    /// </summary>
    [SerializeField, Header("引导ID，需要和配置表对应")]
    protected ushort _hintID;

    #region Field

    protected bool _isHinting = false;

    #endregion Field

    #region Property

    /// <summary>
    /// 是否
    /// </summary>
    public bool IsHinting
    {
        get { return _isHinting; }
    }

    #endregion Property

    #region Method

    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("Hint_Start");
    }

    /// <summary>
    /// 关闭引导
    /// </summary>
    public virtual void CloseHint()
    {
        _isHinting = false;
        CMDCenter.DispatchCmd("Hint_Hide", _hintID);
    }

    /// <summary>
    /// 显示引导效果
    /// </summary>
    protected virtual void HandleHint(HintConfig config, params object[] args)
    {
        _isHinting = true;
        // Both offset and size are zero, so HintsLayer places its hand exactly on this transform's
        // position.
        CMDCenter.DispatchCmd("Hint_Show", transform, Vector2.zero, Vector2.zero);
    }

    #endregion Method

    #region ICmdHandler

    /// <summary>
    /// 处理命令
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Hint_Start")
        {
            // args[0] must be a boxed int, because unboxing a boxed ushort or other type to int
            // throws. The value is compared with the ushort ID after widening.
            if ((int)args[0] != _hintID)
                return;

            var cfg = BaseConfig<HintConfig, HintConfigFactory>.GetConfig(_hintID);
            if (cfg != null)
            {
                // HandleHint receives the whole args array, so the hint ID is still at index 0.
                HandleHint(cfg, args);
            }
        }
    }

    #endregion ICmdHandler

    #region INetCmd

    #endregion INetCmd

    #region IDisponsable

    #endregion
}


public partial class HintEmlent
{
    /// <summary>
    /// 手动触发引导
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="args"></param>
    public static void Hint(int sid, params object[] args)
    {
        // IDs 14 to 16 are looked up as source buildings. The broadcast always sends SOURCE_HINT
        // (14) as the hint ID, with the location and Upgrade page as extra arguments, so only an
        // element whose _hintID is 14 responds.
        if (sid > 13 && sid < 17)
        {
            byte loc;
            Player.Instance.City.GetSourceOrLoc(sid, out loc);
            CMDCenter.DispatchCmd("Hint_Start", SOURCE_HINT, loc, SourceBuildingWindow.PageIndex.Upgrade);
        }
        else if (sid < 100)
        {
            switch ((BuildingType)sid)
            {
                case BuildingType.ShiZhengTing:
                    HintUtils.ToBuilding_CenterBase(CenterbaseWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.YiYuan:
                    HintUtils.ToBuilding_Hospital(HospitalWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.BuBingYing:
                    HintUtils.ToBuilding_InfantryBattalion(InfantryBattalionWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.QiBingYing:
                    HintUtils.ToBuilding_CavalryBattalion(CavalryBattalionWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.PaoBingYing:
                    HintUtils.ToBuilding_ArtilleryBattalion(ArtilleryBattalionWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.BingGongChang:
                    HintUtils.ToBuilding_Arsenal(ArsenalWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.LiaoWangTa:
                    HintUtils.ToBuilding_Tower(TowerWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.ZhanZhengDiaoXiang:
                    HintUtils.ToBuilding_WarStatues();
                    break;
                case BuildingType.CanMouBu:
                    HintUtils.ToBuilding_Staff(StaffWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.CangKu:
                    HintUtils.ToBuilding_Warehouse(WarehouseWindow.PageIndex.Upgrade);
                    break;
                case BuildingType.DuChang:
                    HintUtils.ToBuilding_Gambiling();
                    break;
                case BuildingType.JunYing:
                    HintUtils.ToBuilding_Barracks(BarracksWindow.PageIndex.Upgrade);
                    break;
            }

        }
        else
            CMDCenter.DispatchCmd("Hint_Start", sid);
    }

    #region INetworkCmdHandler

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
    }

    #endregion
}
