/*
 * Lists the preset props of one buff type in a panel whose height fits the rows shown. Create
 * instantiates the prefab under a parent. ChangeInfo moves an existing panel to a new parent and
 * sibling index and assigns BuffShell, and that setter refills the serialized rows. Clicking a
 * row's prop either sends a coin-use request or opens the prop-using window.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
/// <summary>
///  道具条目
/// </summary>
public class ShellPropItems : MonoBehaviour
{
	#region 成员变量
	[SerializeField]
	private List<PropQuickItem> shellPropItem;
	private PropBuffType m_propBuffType;
	public PropBuffType BuffShell
	{
		set
		{
			m_propBuffType = value;
			UpdateDisplay();
		}
		get
		{
			return m_propBuffType;
		}
	}
	#endregion
	#region 成员方法
	private void Start()
	{	
	}

	private void UpdateDisplay()
	{
		float h = 0;
		List<Prop> presetPropData = BaseConfig<PropBuffType, PropBuffTypeFactory>.GetConfig(BuffShell.Sid).GetPresetProps();//预设
		int propId = 0;
		int propCount = presetPropData.Count;
		int cap = Player.Instance.TentMgr.GetMaxCount();
		// Rows are filled from last to first while propId counts up, so preset 0 goes into the
		// last row. With 3 rows and 2 presets, row 2 gets prop 0, row 1 gets prop 1 and row 0 is
		// hidden; h sums only the shown rows' heights.
		for (int i = shellPropItem.Count - 1; i >= 0; i--)
		{
			bool isShow = (propId < propCount);
			if (isShow)
			{
				shellPropItem[i].Prop = presetPropData[propId];
				shellPropItem[i].OnClick = UsingButtonClick;
				h += (shellPropItem[i].gameObject.transform as RectTransform).rect.height;
			}
			shellPropItem[i].gameObject.SetActive(isShow);
			propId++;
		}
		(transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, h);
		Debug.LogFormat(" shellPopItemsHight hight is {0}", h);
	}
	//使用按钮的点击事件
	void UsingButtonClick(Prop p)
	{
		//p.Count 表示道具数量（等于零，表示没有）
		if (p.Count == 0)
		{
			new RqtUsePropByCoin(p, 1).Exec();
		}
		else
			UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)0, p);
	}

	#region 开放接口
	public ShellPropItems ChangeInfo(Transform parentTf, int index, PropBuffType buffShell)
	{
		transform.SetParent(parentTf, false);
		transform.SetSiblingIndex(index);
		BuffShell = buffShell;
		return this;
	}

	public static ShellPropItems Create(Transform parentTf)
	{
		GameObject gO = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/BaseGain/ShellPropItems.prefab", parentTf);
		ShellPropItems sP = gO.GetComponent<ShellPropItems>();
		return sP;
	}
	#endregion
	#endregion
}
