/*
 * Displays one tent in a list. It shows up to headList.Count soldier heads with counts, a
 * countdown of the tent's remaining time, and an arrow button that hands this item to the callback
 * given to Create. Setting Info redraws everything, and the registered ServerTime command
 * refreshes the countdown until it runs out. UpdateSoldierCount and ReductionSoldierCount let
 * another panel update the head labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections.Generic;
using System;

public class TentItem : MonoBehaviour,ICmdReceiver
{
    [SerializeField]
    List<GameObject> headList = new List<GameObject>(3);

    [SerializeField]
    Text timeTxt = null;

    [SerializeField]
    UIButton arrorBtn = null;

    [SerializeField]
    Image upImg = null;

    [SerializeField]
    Image downImg = null;

    bool _isUp = false;

    CallBack<TentItem> _arrorDownCall;

    TentInfo _tentInfo = null;

    public TentInfo Info
    {
        set
        {
            _tentInfo = value;
            UpdateDisplay();
        }
        get { return _tentInfo; }

    }

    public int Id {
        // Info must be set before Id is read.
        get { return _tentInfo.Id; }
    }

    /// <summary>
    /// Shows the up image when true and the down image otherwise, so exactly one of the two is
    /// enabled.
    /// </summary>
    public bool IsUp
    {
        set
        {
            _isUp = value;
            upImg.enabled = _isUp;
            downImg.enabled = !_isUp;
        }
        get { return _isUp; }
    }


    private void Start()
    {
        this.RegistCmd("ServerTime",false,CmdPriority.LOW);

        arrorBtn.onClick.AddListener(Onclick_Arror);
    }

    private void OnDestroy()
    {
        this.UnRegistCmd("ServerTime");
    }

    private void UpdateDisplay()
    {
        // Soldiers beyond the number of heads are not shown, and heads with no soldier are hidden.
        var list = _tentInfo.GetAllSoldiers();

        for (int i = 0; i < headList.Count; i++)
        {
            bool isActive = i < list.Count;

            if (isActive)
            {
                headList[i].GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>(list[i].icon);
                // Each label starts with a chosen amount of 0; UpdateSoldierCount later fills in
                // the chosen value.
                headList[i].GetComponentInChildren<Text>().text = Language.Trans("##14050", 0, list[i].Count);
            }

            headList[i].SetActive(isActive);
        }

        timeTxt.text = Number2StringUtils.Number2Time(_tentInfo.GetRemainingtime());
    }

    private void Onclick_Arror()
    {
        _arrorDownCall?.Invoke(this);
    }

    public void UpdateSoldierCount(Pair<ushort, int> pair)
    {
        // Only the head whose soldier Sid matches the pair key is relabelled, with the pair's
        // value over that soldier's total. If no head matches, nothing changes.
        var list = _tentInfo.GetAllSoldiers();

        for (int i = 0; i < headList.Count; i++)
        {
            bool isActive = i < list.Count;

            if (isActive)
            {
                if(list[i].Sid == pair.Key)
                    headList[i].GetComponentInChildren<Text>().text = Language.Trans("##14050", pair.Value, list[i].Count);
            }
        }
    }

    
    public void ReductionSoldierCount()
    {
        UpdateDisplay();
    }

    public static TentItem Create(Transform parentTf, CallBack<TentItem> callBack, TentInfo info)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hospital/TentItem.prefab", null, false);

        TentItem item = obj.GetComponent<TentItem>();

        item.transform.SetParent(parentTf, false);
        // Info is set last because its setter calls UpdateDisplay.
        item.IsUp = false;
        item._arrorDownCall = callBack;
        item.Info = info;
        return item;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            if (_tentInfo.GetRemainingtime() > 0)
            {
                timeTxt.text = Number2StringUtils.Number2Time(_tentInfo.GetRemainingtime());
            }
            else
            {
                // When the time is up the command is unregistered, and Destroy(this) removes this
                // component, not its GameObject.
                this.UnRegistCmd("ServerTime");
                Destroy(this);
            }
        }
    }
}
