/*
 * Shows how much wood, iron and silver is protected, based on values from the player's status
 * properties. Start registers for build-complete commands and draws the panel once. HandlerCmd
 * redraws only when the completed build belongs to the building given through SetBuildingData.
 * ShowGameObject creates the panel under a parent and places it behind its siblings. Clicking the
 * hollowed area closes the top window.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class StorageInfoPanel : CmdComponent
{
    [SerializeField]
    protected UIText woodStoreCount = null;

    [SerializeField]
    protected UIText ironStoreCount = null;

    [SerializeField]
    protected UIText siliverStoreCount = null;

    [SerializeField]
    protected Clickable uiHollowedArea;

    private Building buildingData;

    private void Start()
    {
        this.RegistCmd("Building_BuildComplete", false, CmdPriority.Normal);
        this.RegistCmd("Building_BuildCompleteByCoin", false, CmdPriority.Normal);
        this.UpdateInfo();

        uiHollowedArea.OnClick.AddListener(Onclick_HollowedArea);
    }

    public void UpdateInfo()
    {
        StatusPropertyCollect property = Player.Instance.Property;
        // Each amount is base × (1 + resource-specific bonus + shared bonus), computed in decimal.
        // For example, a base of 10000 with bonuses 0.2 and 0.1 gives 13000, shown as "13,000".
        this.woodStoreCount.text = Language.Trans("##8005",
            (property.GetValue(StatusPropertyType.WoodProtected) * (decimal.One + property.GetValue(StatusPropertyType.WoodProtectedUp) + property.GetValue(StatusPropertyType.ResoucreProtectedUp))).ToString("N0")
            );
        this.ironStoreCount.text = Language.Trans("##8005",
            (property.GetValue(StatusPropertyType.IronProtected) * (decimal.One + property.GetValue(StatusPropertyType.IronProtectedUp) + property.GetValue(StatusPropertyType.ResoucreProtectedUp))).ToString("N0")
            );
        this.siliverStoreCount.text = Language.Trans("##8005",
            (property.GetValue(StatusPropertyType.SilverProtected) * (decimal.One + property.GetValue(StatusPropertyType.SilverProtectedUp) + property.GetValue(StatusPropertyType.ResoucreProtectedUp))).ToString("N0")
            );
    }

    public void SetBuildingData(Building data)
    {
        print(data.GetType());
        this.buildingData = data;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            // args[0] is cast to BuildingBuildInfo. Only a build whose BuildingId matches the
            // stored building's Id causes a redraw.
            if ((args[0] as BuildingBuildInfo).BuildingId == this.buildingData.Id)
            {
                UpdateInfo();
            }
        }
    }

    public static GameObject ShowGameObject(UnityEngine.Transform parent)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Cangku/StoragePanel.prefab", null, false);
        obj.transform.SetParent(parent, false);
        // As the first sibling it is drawn before the others, so it sits behind them.
        obj.transform.SetAsFirstSibling();
        return obj;
    }
    #region UI Drive

    protected void Onclick_HollowedArea()
    {
        var window = UIManager.Instance.GetTopWindow();
        // Closes by the top window's Key.Sid, and only when both the window and its Key exist.
        if (window != null && window.Key != null)
        {
            UIManager.Instance.CloseWindow(window.Key.Sid);
        }

    }

    #endregion
}
