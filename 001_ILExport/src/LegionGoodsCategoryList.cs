/*
 * Rebuilds a grid of goods entries whenever Data is assigned, then resizes the container and this
 * panel to fit the grid one frame later. Assigning Data destroys the old entries, creates one item
 * from the loaded prefab for each goods, gives each item its goods, and starts the resize
 * coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections;
using System.Collections.Generic;

public class LegionGoodsCategoryList : MonoBehaviour
{
	[SerializeField] protected Text _uiTitle;
	[SerializeField] protected RectTransform _uiItemContainer;
	[SerializeField] protected string _goodsItemTemplateURL = "UPrefabs/Window/Legion/LegionStore/LegionGoodsItem.prefab";

	protected List<LegionGoods> _data;
	public List<LegionGoods> Data
	{
		get { return _data; }
		set
		{
			_data = value;
			UpdateState();
		}
	}

	protected void UpdateState()
	{
        foreach (Transform child in _uiItemContainer)
        {
            Object.Destroy(child.gameObject);
        }

        GameObject itemTemplage = ResourceManager.Instance.LoadSync<GameObject>(_goodsItemTemplateURL);
        foreach (var goods in _data)
        {
            LegionGoodsItem item = Object.Instantiate<LegionGoodsItem>(itemTemplage.GetComponent<LegionGoodsItem>(), _uiItemContainer, false);
            item.Data = goods;
        }
        StartCoroutine(UpdateSize());
	}
    protected IEnumerator UpdateSize()
    {
        // Object.Destroy takes effect only at the end of the frame. Waiting one frame keeps the
        // entries just destroyed out of the layout measurement.
        yield return null;

        // Force Rebuild
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(_uiItemContainer);

        float height = _uiItemContainer.GetComponent<GridLayoutGroup>().preferredHeight;
        _uiItemContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        // y is the container's top edge relative to its anchor. For example, anchoredPosition.y
        // -40, pivot.y 1 and height 300 give y = -40, so this panel becomes 340 tall.
        float y = _uiItemContainer.anchoredPosition.y + _uiItemContainer.rect.height * (1 - _uiItemContainer.pivot.y);
        (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, -y + height);
    }
}
