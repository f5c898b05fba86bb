/*
 * Shows the player's production bonus, storage cap and protected amount for one resource building
 * type, then lists one row per building of that type and resizes itself to fit. Setting ResType
 * stores the type and runs UpdateState. UpdateState does all the work in one pass: it fills the
 * three texts, destroys and recreates the rows from the _listItem_t template, and computes the
 * height from the row count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseInfoListItemOpen : MonoBehaviour {
    [SerializeField]
    protected RectTransform _uiSummaryContainer;
    [SerializeField]
    protected Text _uiOutputBonus;
    [SerializeField]
    protected Text _uiSaveCeilling;
    [SerializeField]
    protected Text _uiSaveProtection;
    [SerializeField]
    protected BaseInfoBuildingItem _listItem_t;

    protected SourceBuildingType _resType;
    /// <summary>
    /// Rows made by the previous UpdateState, kept so the next call can destroy them before
    /// rebuilding.
    /// </summary>
    protected readonly List<BaseInfoBuildingItem> _itemList = new List<BaseInfoBuildingItem>();

    protected void UpdateState() {
        // 计算数据
        var strN = Core.Language.Trans("##PlayerBaseInfo_NumberFormat");
        var data = Player.Instance.Property;
        // The general resource bonus is added to the type-specific one, and the sum is formatted
        // with the type-specific property's description.
        var value_up = data.GetRawValue(StatusPropertyType.SourceProductUp);
        // For a type other than these three, the texts keep their previous values, but the row
        // list below is still rebuilt.
        if (_resType == SourceBuildingType.FaMuChang) {
            value_up += data.GetRawValue(StatusPropertyType.WoodProductUp);
            _uiOutputBonus.text = StatusProperty.GetValueDescription(StatusPropertyType.WoodProductUp, value_up);
            _uiSaveCeilling.text = data.GetValue(StatusPropertyType.WoodProductMax).ToString(strN);
            _uiSaveProtection.text = data.GetValue(StatusPropertyType.WoodProtected).ToString(strN);
        } else if (_resType == SourceBuildingType.TieKuangChang) {
            value_up += data.GetRawValue(StatusPropertyType.IronProductUp);
            _uiOutputBonus.text = StatusProperty.GetValueDescription(StatusPropertyType.IronProductUp, value_up);
            _uiSaveCeilling.text = data.GetValue(StatusPropertyType.IronProductMax).ToString(strN);
            _uiSaveProtection.text = data.GetValue(StatusPropertyType.IronProtected).ToString(strN);
        } else if (_resType == SourceBuildingType.ZhuBiChang) {
            value_up += data.GetRawValue(StatusPropertyType.SilverProductUp);
            _uiOutputBonus.text = StatusProperty.GetValueDescription(StatusPropertyType.SilverProductUp, value_up);
            _uiSaveCeilling.text = data.GetValue(StatusPropertyType.SilverProductMax).ToString(strN);
            _uiSaveProtection.text = data.GetValue(StatusPropertyType.SilverProtected).ToString(strN);
        }
        // 更新节点
        foreach (var i in _itemList) {
            // Destroy is deferred to the end of the frame, so old rows may still exist now; the
            // height below is computed from counts, not from children.
            GameObject.Destroy(i.gameObject);
        }
        _itemList.Clear();
        var buildings = Player.Instance.City.GetSourceBuildings(_resType);
        foreach (var i in buildings) {
            var item = GameObject.Instantiate(_listItem_t, transform, false);
            item.Building = i;
            _itemList.Add(item);
        }
        // 更新尺寸
        var listLayout = GetComponent<VerticalLayoutGroup>();
        // Summary height, plus top and bottom padding, plus one template height and one spacing
        // per building: summary 100, padding 10 and 10, and three rows of 50 with spacing 5 give
        // 100 + 20 + 3 × 55 = 285.
        var totalHeight = _uiSummaryContainer.rect.height + listLayout.padding.top + listLayout.padding.bottom
            + buildings.Count * (((RectTransform)_listItem_t.transform).rect.height + listLayout.spacing);
        ((RectTransform)transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, totalHeight);
    }

    public SourceBuildingType ResType
    {
        get { return _resType; }
        set
        {
            _resType = value;
            UpdateState();
        }
    }
}
