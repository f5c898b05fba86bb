/*
 * Base class for a clickable building spot in the main scene. On Awake it builds its appearance
 * from a template, sends the appearance's clicks to the abstract OnClick, and subscribes to two
 * scene commands. HandlerCmd unpacks those commands and passes them to the virtual
 * HandleBackFromBuildingWindow and HandleBuildingFoucsComplete hooks. Subclasses override these
 * hooks along with OpenVerify and OpenWindow. Labels are added and removed by dispatching commands
 * keyed by a byte id.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unity adds the hint and focus-argument components whenever this component is added, so
/// subclasses can always get them with GetComponent.
/// </summary>
[RequireComponent(typeof(BuildingLocationHint))]
[RequireComponent(typeof(BuildingFocusArgments))]
public abstract class BuildingLocation : NetWorkCmdComponent
{
    [Header("建筑标签的URL")]
    [SerializeField]
    protected string _buildingLabelURL = "UPrefabs/MainScene/Buildings/BuildingLabels.prefab";
    [Header("建筑标签的初始位置")]
    [SerializeField]
    protected Vector3 _buildingLabelInitPosition = new Vector3(0, 100, 0);

    [Header("进度条的位置")]
    [SerializeField]
    protected Vector2 _pregressBarAnchoredPosition = Vector2.zero;
    [Header("气泡的位置")]
    [SerializeField]
    protected Vector2 _bubbleAnchoredPosition = Vector2.zero;

    [Header("Prefab模板-建筑外观")]
    [SerializeField]
    protected BuildingAppearance _buildingAppearanceTemplate;
    protected BuildingAppearance _uiBuildingAppearance;
    protected override void Awake()
    {
        base.Awake();

        _uiBuildingAppearance = GameObject.Instantiate(_buildingAppearanceTemplate, transform, false);
        // Making the appearance the first sibling means it draws beneath any UI children created
        // later, such as bars and bubbles.
        _uiBuildingAppearance.transform.SetAsFirstSibling();
        _uiBuildingAppearance.OnClick += OnClick;

        this.RegistCmd("MainScene_PreOpenBuilding_Complete");
        this.RegistCmd("MainScene_BackFromBuildingWindow");
    }

    protected virtual void Start()
    {
    }

    protected void AddLabel(byte uniqueID, Building building)
    {
        Core.CMDCenter.DispatchCmd("MainScene_AddBuildingLabel", uniqueID, building, transform, _buildingLabelInitPosition, _buildingLabelURL);
    }
    protected void RmvLabel(byte uniqueID)
    {
        Core.CMDCenter.DispatchCmd("MainScene_RmvBuildingLabel", uniqueID);
    }

    public abstract void OnClick();

    public virtual bool OpenVerify(bool isTip = true)
    {
        return true;
    }


    public virtual void OpenWindow()
    {
    }


    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "MainScene_BackFromBuildingWindow")
        {
            HandleBackFromBuildingWindow(args[0] as UIWindow);
        }
        else if (cmd == "MainScene_PreOpenBuilding_Complete")
        {
            BuildingType sid = (BuildingType)args[0];
            // Convert.ToByte accepts any boxed numeric type, but it throws if the value is outside
            // 0 to 255.
            byte b = Convert.ToByte(args[1]);
            HandleBuildingFoucsComplete(sid,b);
        }
    }
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
    }
    protected virtual void HandleBackFromBuildingWindow(UIWindow window)
    {
    }
    protected virtual void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
    {
    }
}
