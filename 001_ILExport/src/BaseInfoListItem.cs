/*
 * Expandable row summarizing one resource type chosen by _resType (wood, iron or silver): the
 * amount held and the summed building output. UpdateState runs on Start and on each source or
 * status-property command. It enables the switch button only when the player's production property
 * is nonzero. The switch opens or closes a detail panel and resizes the row to fit it. Any size
 * change raises _OnDimensionsChange, so a parent container can rebuild its layout.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Core;

public class BaseInfoListItem : CmdComponent
{
	[Serializable]
	public class DimensionsChangeEvent : UnityEngine.Events.UnityEvent {}
	[FormerlySerializedAs("0nDimensionsChange")]
	[SerializeField]
	protected DimensionsChangeEvent _OnDimensionsChange = new DimensionsChangeEvent();

	[SerializeField]
	protected RectTransform _uiBaseInfoContainer;
	[SerializeField]
	protected Text _uiResourcesTitle;
	[SerializeField]
	protected Image _uiResourcesIcon;
	[SerializeField]
	protected Text _uiHave;
	[SerializeField]
	protected Text _uiOutput;

	[SerializeField]
	protected BaseInfoListItemSwitchButton _uiSwitchButton;
	[SerializeField]
	protected BaseInfoListItemOpen _uiDetailItem;

	[SerializeField]
	protected SourceBuildingType _resType;

	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("Player_SourceChanged");
		this.RegistCmd("Player_UpdateStatusProperty");
	}

	protected void Start()
	{
		_uiSwitchButton.Selected = false;
		UpdateState();
	}

	/// <summary>
	/// 更新状态
	/// </summary>
	protected void UpdateState()
	{
		string formatStr = Language.Trans("##PlayerBaseInfo_NumberFormat");
		Player player = Player.Instance;
		decimal productValue = 0;

		// The three checks are separate ifs; any other type leaves the labels untouched and
		// productValue at 0, which disables the switch.
		if (_resType == SourceBuildingType.FaMuChang)
		{
			_uiResourcesTitle.text = Language.Trans("##PlayerBaseInfo_WoodItemTitle");
			_uiResourcesIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("icon_daoju_(60)");
			_uiHave.text = player.Wood.ToString(formatStr);
			productValue = player.Property.GetValue(StatusPropertyType.WoodProduct);
			// Output is the sum of GetProduct over every building of this type, e.g. 1200 + 800 =
			// 2000, formatted with ',' and suffixed "/h"; a null list shows "0/h".
			var towns = player.City.GetSourceBuildings(_resType);
			int output = 0;
			if (towns!=null)
			{
				for (int i = 0; i < towns.Count; i++)
				{
					output += towns[i].GetProduct();
				}
				_uiOutput.text = Number2StringUtils.NumberFormatByChar(output,',') + "/h";
			}
			else
			{
				_uiOutput.text = "0/h";
			}
		}
		if (_resType == SourceBuildingType.TieKuangChang)
		{
			_uiResourcesTitle.text = Language.Trans("##PlayerBaseInfo_IronItemTitle");
			_uiResourcesIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("icon_daoju_(61)");
			_uiHave.text = player.Iron.ToString(formatStr);
			productValue = player.Property.GetValue(StatusPropertyType.IronProduct);
			var towns = player.City.GetSourceBuildings(_resType);
			int output = 0;
			if (towns != null)
			{
				for (int i = 0; i < towns.Count; i++)
				{
					output += towns[i].GetProduct();
				}
				_uiOutput.text = Number2StringUtils.NumberFormatByChar(output,',') + "/h";
			}
			else
			{
				_uiOutput.text = "0/h";
			}
		}
		if (_resType == SourceBuildingType.ZhuBiChang)
		{
			_uiResourcesTitle.text = Language.Trans("##PlayerBaseInfo_SliverItemTitle");
			_uiResourcesIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("icon_daoju_(65)");
			_uiHave.text = player.Silver.ToString(formatStr);
			productValue = player.Property.GetValue(StatusPropertyType.SilverProduct);
			var towns = player.City.GetSourceBuildings(_resType);
			int output = 0;
			if (towns != null)
			{
				for (int i = 0; i < towns.Count; i++)
				{
					output += towns[i].GetProduct();
				}
				_uiOutput.text = Number2StringUtils.NumberFormatByChar(output,',') + "/h";
			}
			else
			{
				_uiOutput.text = "0/h";
			}
		}
	    // The switch depends on the status property, not on the building sum shown; at zero an
	    // open detail panel is collapsed.
	    if (productValue == 0M)
        {
			_uiSwitchButton.Enabled = false;
			if(_uiSwitchButton.Selected)
			{
				CloseDetail();
			}
        }
		else
		{
			_uiSwitchButton.Enabled = true;
			if(_uiSwitchButton.Selected)
			{
				// With the detail open, reassigning ResType refreshes its contents.
				_uiDetailItem.ResType = _resType;
			}
		}
	}

	// 按钮点击反应
	public void OnClickSwitchButton()
	{
		if (_uiSwitchButton.Selected)
		{
			CloseDetail();
		}
		else
		{
			OpenDetail();
		}
		// The flag is flipped after acting, so the branch above reads the state from before the
		// click.
		_uiSwitchButton.Selected = !_uiSwitchButton.Selected;
	}

	/// <summary>
	/// 打开详情
	/// </summary>
	protected void OpenDetail()
	{
		_uiDetailItem.gameObject.SetActive(true);
		// The row height becomes the summary container height plus the detail height; Unity then
		// calls OnRectTransformDimensionsChange, which fires the event.
		_uiDetailItem.ResType=_resType;
		(transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical , _uiBaseInfoContainer.rect.height + (_uiDetailItem.transform as RectTransform).rect.height);
	}

	/// <summary>
	/// 关闭详情
	/// </summary>
	protected void CloseDetail()
	{
		_uiDetailItem.gameObject.SetActive(false);
		(transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical , _uiBaseInfoContainer.rect.height);
	}

	/// <summary>
	/// 界面刷新时，自适应大小
	/// </summary>
	protected void OnRectTransformDimensionsChange()
	{
		if (_OnDimensionsChange != null)
		{
			_OnDimensionsChange.Invoke();
		}
	}

	public override void HandlerCmd(string cmd,params  object[] args)
	{
		if (cmd.Equals("Player_SourceChanged"))
		{
			UpdateState();
		}
		else if(cmd.Equals("Player_UpdateStatusProperty"))
		{
			UpdateState();
		}
	}
}
