/*
 * List row showing one source building's name, level and product; assigning Building stores it and
 * at once refreshes all three labels, so they change only when the property is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BaseInfoBuildingItem : MonoBehaviour
{
	[SerializeField]
	protected Text _uiName; 
	[SerializeField]
	protected Text _uiLevel;
	[SerializeField]
	protected Text _uiOutput;
	protected SourceBuilding _building;

	/// <summary>
	/// 更新状态
	/// </summary>
	protected void UpdateState()
	{
		_uiName.text = _building.Name;
		_uiLevel.text = Language.Trans("##PlayerBaseInfo_SourceBuildingLevel", _building.Level);
		_uiOutput.text = _building.GetProduct().ToString(Language.Trans("##PlayerBaseInfo_NumberFormat"));
	}

	public SourceBuilding Building
	{
		get { return _building; }
		set
		{
			_building = value;
			UpdateState();
		}
	}
}
