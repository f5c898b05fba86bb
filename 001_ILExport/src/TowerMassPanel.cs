/*
 * Lists the unfinished rallies held by the player's tower manager and shows a row of toggles for
 * the tower's defense energy. Start subscribes to four commands and builds the list. UpdateInfo
 * destroys the existing rows and recreates one TowerItem per rally whose IsCompleted is false.
 * SetBuildingData reads the energy capacity from the building's status properties, clones one
 * toggle per unit and turns them all on. Each Tower_UsePower command lowers PowerCount by one,
 * which clamps the value to the range 0 to capacity and redraws the toggles.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class TowerMassPanel : CmdComponent
{
    [SerializeField] GameObject towerTip;
    [SerializeField] Text bottomTip;
    [SerializeField] Transform itemParentTf;
    [SerializeField] Text powerTxt;
    [SerializeField] Text nextPowerTxt;
    [SerializeField] Text allPowerTxt;
    [SerializeField] GameObject powerObj;

    private Building buildingData;

    private int _powerCount;
    /// <summary>
    /// Setting PowerCount runs ChangePower, which may clamp the stored value, so the value read
    /// back can differ from the value set. With a capacity of 3, setting 5 stores 3.
    /// </summary>
    public int PowerCount
    {
        set
        {
            _powerCount = value;
            ChangePower();
        }
        get { return _powerCount; }
    }
    /// <summary>
    /// Setting this only stores the value; it neither rebuilds the toggles nor re-clamps
    /// PowerCount.
    /// </summary>
    private int _powerMaxCount;
    public int PowerMaxCount
    {
        set
        {
            _powerMaxCount = value;
        }
        get { return _powerMaxCount; }
    }

    List<Toggle> powerList;

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        this.RegistCmd("Building_BuildComplete", false);
        this.RegistCmd("Tower_ReceiveMessages", false);
        this.RegistCmd("Tower_RemoveComplete", false);
        this.RegistCmd("Tower_UsePower", false);

        UpdateInfo();
    }

    public void UpdateInfo()
    {
        ClearViews();

        nextPowerTxt.text = Number2StringUtils.Number24Time(0);
        allPowerTxt.text = Number2StringUtils.Number24Time(0);

        TowerItem itemObj = null;

        var list = Player.Instance.TowerMgr.MassMsgList;
        // When rallies exist but all are completed, the tip stays hidden and no rows are added.
        if (list.Count > 0)
        {
            towerTip.SetActive(false);
            bottomTip.text = Language.Trans("##14014");
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsCompleted)
                {

                }
                else
                {
                    itemObj = TowerItem.Create(list[i], itemParentTf);
                }
            }
        }
        else
        {
            towerTip.SetActive(true);
        }
    }

    private void ClearViews()
    {
        int count = itemParentTf.childCount;
        // Children are destroyed back to front by index. Unity's Destroy is deferred to the end of
        // the frame, so the old rows still count as children until then.
        for (int i = count - 1; i >= 0; i--)
        {
            Destroy(itemParentTf.GetChild(i).gameObject);
        }
    }

    public void SetBuildingData(Building data)
    {
        print(data.GetType());
        //数据修改
        this.buildingData = data;
        StatusPropertyCollect propertyCollect = buildingData.GetStatusProperty();
        // The capacity is truncated to int and also sizes the toggle list.
        _powerMaxCount = (int)propertyCollect.GetValue(StatusPropertyType.PowerCount);
        Debug.LogFormat("获取到哨塔的能量容量：{0}",PowerMaxCount);

        //设置可选的能量内容
        powerList = new List<Toggle>(PowerMaxCount);
        for (int i = 0; i < PowerMaxCount; i++)
        {
            // Each clone of the powerObj template is placed under the template's parent and
            // activated explicitly. The template itself is never added to powerList.
            GameObject obj = GameObject.Instantiate(powerObj);
            obj.transform.SetParent(powerObj.transform.parent, false);
            obj.SetActive(true);
            powerList.Add(obj.GetComponent<Toggle>());
        }
        // Assigning through the property rather than the field runs ChangePower, so every toggle
        // starts on.
        PowerCount = _powerMaxCount;
    }

    private void ChangePower()
    {
        if (_powerCount >= PowerMaxCount) 
		{
			_powerCount = PowerMaxCount;
		}
        if (_powerCount <= 0) 
		{
			_powerCount = 0;
		}
			

        powerTxt.text = Language.Trans("##14048", PowerCount, PowerMaxCount);
        // Toggles 0 to count-1 are turned on and the rest off. With a capacity of 4 and a count of
        // 2, indices 0 and 1 go on and 2 and 3 go off.
        for (int i = 0; i < _powerCount; i++)
        {
            powerList[i].isOn = true;
        }
        for (int i = _powerCount; i < PowerMaxCount; i++)
        {
            powerList[i].isOn = false;
        }
    }

    void ItemOnClick_Mass(TowerMassMessage message)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TowerMassWindow, message);
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Tower/TowerMassPanel.prefab");
        go.transform.SetParent(parent, false);
        // As the first sibling, the panel is drawn before, and so behind, later siblings in the
        // UI.
        go.transform.SetAsFirstSibling();
        return go;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Building_BuildComplete")
        {
            // Only a build-complete event for this panel's own building triggers a refresh, and
            // args[0] is read as a BuildingBuildInfo.
            if ((args[0] as BuildingBuildInfo).BuildingId == buildingData.Id)
            {
                UpdateInfo();//建造完成时刷新
            }
        }
        else if (cmd == "Tower_ReceiveMessages")
        {
            UpdateInfo();//收到消息时刷新
        }
        else if (cmd == "Tower_RemoveComplete")
        {
            UpdateInfo();//消除警允讯息响应时刷新
        }

        // This is a separate if rather than part of the else-if chain, so energy use is handled
        // apart from the refresh commands.
        if (cmd == "Tower_UsePower")
        {
            //使用了一个警讯防御能量
            PowerCount -= 1;
        }
    }
}
