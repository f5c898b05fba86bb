/*
 * Fills one row of a looped VIP property list: icon, name, the property's value at the index
 * before its current one, and the value at the current index, shown in green when it rises.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class VIPPropertyItem : MonoBehaviour, ILoopIItem
{
    [SerializeField]
    protected Image icon;

    [SerializeField]
    protected Text nameTxt;

    [SerializeField]
    protected Text valueTxt;

    [SerializeField]
    protected Text next_valueTxt;

    //------------------------------------------------------------------

    RectTransform ILoopIItem.GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    void ILoopIItem.SetLoopItemData(object data)
    {
        StatusProperty sp = data as StatusProperty;

        icon.sprite = null;

		// Config subDatas holds comma-separated pairs of numeric type and icon path, so the loop
		// checks every even slot; e.g. "3,x,5,y" with type 5 matches slot 2 and loads slot 3.
		string temString = ((short)sp.Type).ToString();
		string[] icons = CommonConfig.GetConfig(CommonCfgType.VIP_PROPERTY_ICON).subDatas.Split(',');
		for (int i = 0; i < icons.Length; i+=2 ) 
		{
			if(icons[i] == temString)
			{
				icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(icons[i+1]);
				break;
			}
		}


        if ((sp.Type == StatusPropertyType.DailyMissionAdd && sp.GetIndex() >= 5)|| 
            sp.Type==StatusPropertyType.LegionMissionAdd && sp.GetIndex()>=7)
        {
            nameTxt.text = Language.Trans("##1309",StatusProperty.GetDescription(sp.Type)); 
        }
        else
        {
            nameTxt.text = StatusProperty.GetDescription(sp.Type);
        }

        short curLevel = sp.GetIndex();

        int value = sp.Value;
        // SetIndex changes the shared entity, so it is stepped back one index to read the old
        // value and then restored for later readers.
        int old_value = sp.SetIndex((short)(curLevel - 1)).Value;
        sp.SetIndex(curLevel);

        valueTxt.text = StatusProperty.GetValueDescription(sp.Type, old_value);
        next_valueTxt.text = StatusProperty.GetValueDescription(sp.Type, value);
        if(value > old_value)
        {
            next_valueTxt.color = ColorCC.BUTTON_GREEN;
        }
        else
        {
            next_valueTxt.color = ColorCC.WHITE;
        }
    }
}
