/*
 * On Start, builds a table with one row per building level, from 1 to the maxLevel of building
 * config 1. Each row shows the CrazeBuffTimeAdd property of the ShiZhengTing building at that
 * level.
 */
using Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuffDescWindow : UIWindow, IPointerClickHandler
{
	#region 成员变量
	[SerializeField]
	protected GameObject itemMode;
	[SerializeField]
	protected UIScrollRect scrollView;
	#endregion
	#region 成员方法
	protected override void Start()
	{
		base.Start();
		backButton.onClick.AddListener(this.Close);
		titleText.text = Language.Trans("##14154");
		StatusProperty shengzhengting = Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).GetPropertyByType(StatusPropertyType.CrazeBuffTimeAdd);
		int maxLv = BaseConfig<Building, BuildingFactory>.GetConfig(1).maxLevel;
		for (int i = 1; i <= maxLv; i++)
		{
			// The property index is zero-based, so level i reads index i - 1; for example, level 1
			// reads index 0.
			shengzhengting.SetIndex((short)(i - 1));
			GameObject contentItem = GameObject.Instantiate(itemMode, (scrollView.content as RectTransform), false);
			// Even-numbered rows get a clear background, so the visible shading alternates row by
			// row.
			if (i % 2 == 0)
			{
				contentItem.GetComponent<Image>().color = Color.clear;
			}
			contentItem.transform.Find("Level").GetComponent<Text>().text = i.ToString();
			// A value of 0 shows the "##14157" text; any other value shows "##14158" formatted
			// with that value.
			contentItem.transform.Find("Limit").GetComponent<Text>().text = shengzhengting.Value == 0 ? Language.Trans("##14157") : Language.Trans("##14158", shengzhengting.Value);
		}

	}


	#region 接口
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.pointerEnter == this.gameObject)
		{
			Close();
		}
	}
	#endregion
	#endregion
}
