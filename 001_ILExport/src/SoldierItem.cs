/*
 * Shows one soldier type's name, level, count, icon and wounded count, and keeps them current.
 * Setting Soldier redraws the item. A Soldier_Update command for a soldier with the same Sid makes
 * the item fetch the latest soldier from BattalionMgr and set it again.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SoldierItem : CmdComponent
{
    [SerializeField]
    protected Image soldierIcon = null;
    [SerializeField]
    protected Text nameTxt = null;
    [SerializeField]
    protected Text levelTxt = null;
    [SerializeField]
    protected Text countTxt = null;
    [SerializeField]
    protected Text woundedTxt = null;

    protected Soldier m_soldier;

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Soldier_Update");
    }

    public Soldier Soldier
    {
        set
        {
            m_soldier = value;
            UpdateDisplay();
        }
        get
        {
            return m_soldier;
        }
    }

    private void UpdateDisplay()
    {
        nameTxt.text = m_soldier.Name;
        levelTxt.text = Language.Trans("##8052",m_soldier.t_level);
        countTxt.text = Language.Trans("##1170", Number2StringUtils.NumberFormatByChar(m_soldier.Count, ','));
        soldierIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_soldier.icon);

        // The wounded count is looked up in HospitalMgr by Sid instead of being read from the
        // soldier object.
        woundedTxt.text= Language.Trans("##1171", Number2StringUtils.NumberFormatByChar(Player.Instance.HospitalMgr.GetCountBySid(m_soldier.Sid), ','));
    }

    public void ItemClickHandler()
    {
        // Opens the info window with a new entity built from config for this Sid, not with the
        // instance on display.
        UIManager.Instance.ShowWindow(WINDOW_DEF.SoldierInfoWindow, BaseConfig<Soldier,SoldierFactory>.CreateEntity(m_soldier.Sid));
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Soldier_Update")
        {
            Soldier soldier = args[0] as Soldier;
            if (soldier.Sid == m_soldier.Sid)
            {
                Soldier = Player.Instance.BattalionMgr.GetSoldier(m_soldier.Sid);
            }
        }
    }

    public static SoldierItem CreateInstant(Soldier soldier, Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/SoldierItem.prefab", parent, false);
        SoldierItem item = go.GetComponent<SoldierItem>();
        item.Soldier = soldier;
        return item;
    }
}
