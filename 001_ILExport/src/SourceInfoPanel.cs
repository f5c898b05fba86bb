/*
 * Shows production details for a resource building: the Sid, cast to SourceBuildingType, picks the
 * icons and name key, and the texts show hourly product, capacity and how many buildings of this
 * type exist out of AppCfg.SourceBuildingMaxCountPerType. SetBuildingData must run before Start,
 * and later refreshes happen only when a build-complete command names this building.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class SourceInfoPanel : CmdComponent
{
    [SerializeField]
    protected Image sourceIcon = null;
    [SerializeField]
    protected Text sourceName = null;
    [SerializeField]
    protected Image littleIcon_1 = null;
    [SerializeField]
    protected Image littleIcon_2 = null;
    [SerializeField]
    protected Text productTxt = null;
    [SerializeField]
    protected Text capacityTxt = null;
    [SerializeField]
    protected Text countTxt = null;
    [SerializeField]
    protected Clickable uiHollowedArea;

    /// <summary>
    /// Null when SetBuildingData received a Building that is not a SourceBuilding, because of the
    /// as cast.
    /// </summary>
    SourceBuilding buildingData;

    void Start()
    {
        this.RegistCmd(CMDDef.Building_BuildComplete);
        this.RegistCmd(CMDDef.Building_BuildCompleteByCoin);
        uiHollowedArea.OnClick.AddListener(Onclick_HollowedArea);
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        // Any type other than the two checked falls into the last branch.
        SourceBuildingType type = (SourceBuildingType)buildingData.Sid;
        Sprite sourceIconSprite = null, littleIconSprite = null;
        if (type == SourceBuildingType.FaMuChang)
        {
            sourceIconSprite = ResourceManager.Instance.GetAsset<Sprite>("pb_mucai_01");
            littleIconSprite = ResourceManager.Instance.GetAsset<Sprite>("ResIconS_Wood");
            sourceName.text = Language.Trans("##1166");
        }
        else if (type == SourceBuildingType.TieKuangChang)
        {
            sourceIconSprite = ResourceManager.Instance.GetAsset<Sprite>("pb_shitou_01");
            littleIconSprite = ResourceManager.Instance.GetAsset<Sprite>("ResIconS_Iron");
            sourceName.text = Language.Trans("##1167");
        }
        else
        {
            sourceIconSprite = ResourceManager.Instance.GetAsset<Sprite>("pb_yinbi_01");
            littleIconSprite = ResourceManager.Instance.GetAsset<Sprite>("ResIconS_Silver");
            sourceName.text = Language.Trans("##1168");
        }
        sourceIcon.sprite = sourceIconSprite;
        sourceIcon.SetNativeSize();
        // Both small icons share one sprite; SetNativeSize sizes each image to its sprite.
        littleIcon_1.sprite = littleIcon_2.sprite = littleIconSprite;
        littleIcon_1.SetNativeSize();
        littleIcon_2.SetNativeSize();
        // A product of 3600 shows as "3,600/h" under an en-US culture.
        productTxt.text = string.Format("{0:N0}/h", buildingData.GetProduct());
        capacityTxt.text = buildingData.GetCapacity().ToString("N0");
        countTxt.text = Language.Trans("##1128", Player.Instance.City.GetSourceBuildingCount(buildingData.Sid), AppCfg.SourceBuildingMaxCountPerType);
    }

    public void SetBuildingData(Building data)
    {
        buildingData = data as SourceBuilding;
    }

    protected void Onclick_HollowedArea()
    {
        UIWindow topWindow = UIManager.Instance.GetTopWindow();
        if (topWindow != null && topWindow.Key != null) UIManager.Instance.CloseWindow((WINDOW_DEF)topWindow.Key.Sid);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.Building_BuildComplete || cmd == CMDDef.Building_BuildCompleteByCoin)
        {
            // args[0] is cast to BuildingBuildInfo; completions for other buildings are ignored.
            if ((args[0] as BuildingBuildInfo).BuildingId == buildingData.Id)
            {
                UpdateInfo();
            }
        }
    }
    /// <summary>
    /// Loads the prefab synchronously by path, parents it without keeping world position and puts
    /// it first among siblings.
    /// </summary>
    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject buildInfoPanel = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Building/SourceInfoPanel.prefab");
        buildInfoPanel.transform.SetParent(parent, false);
        buildInfoPanel.transform.SetAsFirstSibling();
        return buildInfoPanel;
    }
}
