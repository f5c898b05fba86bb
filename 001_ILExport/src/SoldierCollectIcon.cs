/*
 * Collect button for a recruiting building. Its sprite depends on BuildingType, and a click
 * completes that building's current recruitment with a request. The sprite is refreshed on Start,
 * on enable, whenever BuildingType is set, and on each ServerTime command while the button is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// 收集士兵的按钮
/// </summary>
public class SoldierCollectIcon : CmdComponent
{
    [SerializeField]
    protected Image _uiIcon;

    protected BuildingType _buildingType = BuildingType.ShiZhengTing;
    public BuildingType BuildingType
    {
        set
        {
            _buildingType = value;
            UpdateState();
        }
        get { return _buildingType; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected void Start()
    {
        UpdateState();
    }

    public void UpdateState()
    {
        // QiBingYing and BuBingYing have their own sprites. Every other type, including the
        // default ShiZhengTing, gets the PaoBing sprite.
        switch (_buildingType)
        {
            case BuildingType.QiBingYing:
                _uiIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("DrillIcon_QiBing");
                break;
            case BuildingType.BuBingYing:
                _uiIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("DrillIcon_BuBing");
                break;
            default:
                _uiIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("DrillIcon_PaoBing");
                break;
        }
    }

    public void OnClick()
    {
        RecruitInfo recruting = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(_buildingType);
        // No request is sent when the building has no recruitment in progress.
        if (recruting != null)
        {
            new RqtRecruitComplete(recruting).Exec();
        }
    }

    protected void OnEnable()
    {
        UpdateState();
        // The command is registered on enable and removed on disable, so a disabled icon ignores
        // ServerTime.
        this.RegistCmd("ServerTime");
    }

    protected void OnDisable()
    {
        this.UnRegistCmd("ServerTime");
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            UpdateState();
        }
    }
}
