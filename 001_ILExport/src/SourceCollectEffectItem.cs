/*
 * Shows a resource icon for a building type and reloads the sprite each time Type is set:
 * FaMuChang gets the wood icon, TieKuangChang the iron icon, and any other type the silver icon.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;


public class SourceCollectEffectItem: MonoBehaviour
{
	#region 成员变量
	[SerializeField]
	protected Image uiSourceIcon;
	protected SourceBuildingType _type;
	public SourceBuildingType Type
	{
		get{return _type; }
		set
		{
			_type = value;
			UpdateState();
		}
	}
	#endregion
	#region 成员方法
	protected void UpdateState()
	{
		Sprite sp;
		if (_type == SourceBuildingType.FaMuChang)
		{
			sp = ResourceManager.Instance.GetAsset<Sprite>("ResIconM_Wood");
		}
		else if (_type == SourceBuildingType.TieKuangChang)
		{
			sp = ResourceManager.Instance.GetAsset<Sprite>("ResIconM_Iron");
		}
		else
		{
			sp = ResourceManager.Instance.GetAsset<Sprite>("ResIconM_Silver");
		}
		// Sizes the icon's RectTransform to the sprite's rect, so the sprite is drawn at its pixel
		// size.
		uiSourceIcon.GetComponent<RectTransform>().sizeDelta = sp.rect.size;
		uiSourceIcon.sprite = sp;
	}
	#endregion
}
