/*
 * Shows the icon and fill level of the resource collection building at slot _buildingLoc. The
 * component listens for "ServerTime" only while enabled, and each such command refreshes it
 * through UpdateState. Setting BuildingLoc to a new slot also refreshes at once. A click sends a
 * collect request for the building's type. ShowCollectAnimation dispatches a scene effect command
 * carrying the type, the icon's world position and the collected amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SourceCollectIcon : CmdComponent
{
    [SerializeField]
    protected Image            _uiIcon;

    [SerializeField]
    protected ProgressBar      _uiProgressBar;

    protected SourceBuildingType _type;    // 资源采集站类型

    protected byte _buildingLoc;    // 建筑插槽位置

    protected void OnEnable()
    {
        (this as ICmdReceiver).RegistCmd("ServerTime");
    }

    protected void OnDisable()
    {
        (this as ICmdReceiver).UnRegistCmd("ServerTime");
    }

    public byte BuildingLoc
    {
        get { return _buildingLoc; }
        set
        {
            // Assigning the current slot again does nothing, so no refresh runs.
            if (value != _buildingLoc)
            {
                _buildingLoc = value;
                UpdateState();
            }
        }
    }

    public void UpdateState()
    {
        SourceBuilding building = Player.Instance.City.GetSourceBuilding(_buildingLoc);
        if (building != null)
        {
            SourceBuildingType type = (SourceBuildingType)building.Sid;
            // The sprite is reloaded only when the type changes. The null check also covers the
            // first load, when the type still equals the enum default.
            if (type != _type || _uiIcon.sprite == null)
            {
                _type = type;
                Sprite icon;
                if (_type == SourceBuildingType.FaMuChang) {
                    icon = ResourceManager.Instance.GetAsset<Sprite>("ResIconM_Wood");
                }
                else if(_type == SourceBuildingType.TieKuangChang){
                    icon = ResourceManager.Instance.GetAsset<Sprite>("ResIconM_Iron");
                }
                else
                {
                    // Any type other than the two above falls back to the silver icon.
                    icon = ResourceManager.Instance.GetAsset<Sprite>("ResIconM_Silver");
                }
                _uiIcon.sprite = icon;
                (_uiIcon.transform as RectTransform).sizeDelta = icon.rect.size;
			}
            int current = building.SourceQuantity;
            int max = building.GetCapacity();
            // The guard avoids dividing by zero. For example, 30 of a capacity of 120 gives a fill
            // of 0.25.
            if (current != 0 && max != 0)
            {
                _uiProgressBar.Percent = (float)current / max;
            }
            else
            {
                _uiProgressBar.Percent = 0;
            }
        }
    }

    /// <summary>
    /// 显示采集动画
    /// </summary>
    public void ShowCollectAnimation(int collectedNumber)
    {
        SourceBuilding building = Player.Instance.City.GetSourceBuilding(_buildingLoc);
        if (building != null)
        {
            SourceBuildingType type = (SourceBuildingType)building.Sid;
            // Listeners receive the type as a boxed enum and the icon's world position, not a
            // local one.
            CMDCenter.DispatchCmd("MainSceneEffect_CollectSource", type, _uiIcon.transform.position, collectedNumber);
        }
    }

    /// <summary>
    /// 处理UI事件
    /// </summary>
    public void OnClick()
    {
        SourceBuilding building = Player.Instance.City.GetSourceBuilding(_buildingLoc);
        if(building != null)
        {
            new RqtCollectSource((SourceBuildingType)building.Sid).Exec();
        }
        else
        {
            // No building at the slot only produces a log message, and no request is sent.
            UnityEngine.Debug.LogFormat("_buildingLoc:{0} 没获取到数据", _buildingLoc);
        }
	}
		
	/// <summary>
	/// CMD命令处理
	/// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            UpdateState();
        }
	}

}
