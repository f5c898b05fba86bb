/*
 * Shows a legion's finance messages, either donations or spending, in a loop list. Assigning Type,
 * which SetInitParams does from its first argument, rebuilds the view. It clears the list, sets
 * the title and tip for that kind and reads the matching list from the player's own legion. The
 * tip object shows only when that list is empty; otherwise each entry is numbered from 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
using System;
using UnityEngine.EventSystems;

public class LegionShowPropertyWindow : UIWindow, IPointerClickHandler
{
    [Serializable]
    public enum PropertyType : byte
    {
       Donate = 0, //捐献
       CostGold = 1, //消耗
    }

    private PropertyType _type;

    [SerializeField]
    private LoopListController _uiLoopItemContent = null;

    [SerializeField]
    private GameObject tipObj = null;
    [SerializeField]
    private Text tipTxt = null;
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    public PropertyType Type
    {
        set
        {
            _type = value;
            UpdateItem();
        }
        get
        {
            return _type;
        }
    }

    private void UpdateItem()
    {
        // Cleared first so that an empty result leaves no rows from the previous type.
        _uiLoopItemContent.SetDatas(null);
        List<LegionMessage> mList =null;
         if(Type==PropertyType.Donate)
        {
            titleText.text = Language.Trans("##14233");
            tipTxt.text = Language.Trans("##14228");
            mList = Player.Instance.LegionMgr.Self.LegionPropertyDonateMsg;
            Debug.LogFormat("捐献财务消息数量：{0}", mList.Count);
        }
         else
        {
            titleText.text = Language.Trans("##14234");
            tipTxt.text = Language.Trans("##14229");
            mList = Player.Instance.LegionMgr.Self.LegionPropertyExpendMsg;
            Debug.LogFormat("消耗财务消息数量：{0}", mList.Count);
        }
        bool flag = mList.Count > 0;
        tipObj.SetActive(!flag);
        if (flag)
        {
            List<LegionPropertyItemMessage> mMeassageList = new List<LegionPropertyItemMessage>(mList.Count);
            for (int i = 0; i < mList.Count; i++)
            {
                // Display numbers start at 1, so the first message shows as entry 1.
                int index = i+1;
                mMeassageList.Add(new LegionPropertyItemMessage(index, mList[i]));
            }
            _uiLoopItemContent.SetDatas(mMeassageList);
        }


    }
   
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args != null)
        {
            Type = (PropertyType)args[0];
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only clicks whose hit object is this window itself close it; clicks on child elements do
        // not.
        if (eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }
}
