/*
 * Lets the player pick one soldier of a given type from the player's battalion and hands the pick
 * to a listener on confirm. SetInitParams builds one selectable item per soldier and keeps a
 * soldier-to-item map, so selection changes can update the highlight. Confirm calls the listener
 * only if a soldier was chosen, and always closes the window.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Core;
using System;

public class ChooseSoldierWindow : UIWindow
{
    [SerializeField] private Transform content=null;
    [SerializeField] private UIButton sure_btn = null;

    Soldier chooseSoldier = null;
    System.Action<Soldier> m_listener;
    Dictionary<Soldier, SoldierSelectItem> dict;

    public Action<Soldier> Listener
    {
        get { return m_listener; }
        // Assigning adds the handler rather than replacing it. Removing it first keeps the same
        // handler from being registered twice.
        set
        {
            m_listener -= value;
            m_listener += value;
        }
    }
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(delegate ()
        {
            UIManager.Instance.CloseWindow(Key.Sid);
        });
        sure_btn.onClick.AddListener(OnClickSure);
    }

    void OnClickSure()
    {
        if (chooseSoldier != null)
        {
            m_listener?.Invoke(chooseSoldier);
        }
        Close();
    }

    void UpdateInfo(byte type)
    {
        dict = new Dictionary<Soldier, SoldierSelectItem>();
        // Builds the title key from the type. For example, type 2 gives "##8025".
        int typeId = 8023+ type;
        titleText.text = Language.Trans("##8047") + Language.Trans("##" + typeId);
        List<Soldier> soldiers=Player.Instance.BattalionMgr.GetSoldierByType(type);
        for (int i = 0; i < soldiers.Count; i++)
        {
             dict.Add(soldiers[i],
                 SoldierSelectItem.CreateItem(soldiers[i], content, ChooseSoldier));

        }
    }
    void ChooseSoldier(Soldier soldier)
    {
        // Keeps a single selection: reselecting does nothing, otherwise the old item is
        // unhighlighted before the new one is highlighted.
        if (chooseSoldier == soldier)
            return;
        if (chooseSoldier != null)
        {
            dict[chooseSoldier].SetChoose(false);
        }
        chooseSoldier = soldier;
        dict[soldier].SetChoose(true);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // args[0] must be a boxed byte, since an unboxing cast fails for any other type.
        UpdateInfo((byte)args[0]);      
    }
}
