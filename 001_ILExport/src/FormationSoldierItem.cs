/*
 * Fills one formation slot with a soldier's head, name, level and count, or with the inspector
 * defaults when no soldier is set. Clicks are reported as the slot's serialized type byte. SetData
 * stores the soldier and an optional maximum, then redraws.
 */
using Core;
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;


public class FormationSoldierItem : MonoBehaviour
{
    [SerializeField]
    [Header("默认士兵头像")]
    protected Sprite defaultHead = null;

    [SerializeField]
    [Header("默认士兵名称")]
    protected string defaultName = null;

    [SerializeField]
    protected UIImage s_head = null;

    [SerializeField]
    protected UIText s_name = null;

    [SerializeField]
    protected UIText s_levelTxt = null;

    [SerializeField]
    protected UIImage s_levelBg = null;

    [SerializeField]
    protected UIText s_count = null;

    [SerializeField]
    protected UIButton btn = null;

    [SerializeField]
    protected byte type;
    public byte Type
    {
        get
        {
            return type;
        }

    }
    private int maxCount = 0;

    private Soldier m_soldier = null;
    private Action<byte> m_listener;
    /// <summary>
    /// The setter removes and then re-adds the handler, so assigning the same handler twice leaves
    /// a single subscription. A different handler is added alongside the old one, not in its place.
    /// </summary>
    public Action<byte> Listener { set { m_listener -= value; m_listener += value; } get { return m_listener; } }

    void Start()
    {
        btn.onClick.AddListener(ClickHandler);
    }

    void ClickHandler()
    {
        // Passes the serialized type so one listener can serve several slots.
        m_listener?.Invoke(type);
    }

    public void SetData(Soldier soldier, int maxcount = 0)
    {
        m_soldier = soldier;
        maxCount = maxcount;
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        if (m_soldier == null)
        {
            s_levelBg.enabled = false;
            s_levelTxt.text = "";
            s_head.sprite = defaultHead;
            s_name.text = Language.Trans(defaultName);
            // A positive maximum shows the ##8050 count-out-of-max form, for example 0 of 5. A
            // maximum of 0 shows the bare count.
            if (maxCount > 0)
            {
                s_count.text = Language.Trans("##8050", 0, maxCount);
            }
            else
            {
                s_count.text = "0";
            }
        }
        else
        {
            s_levelBg.enabled = true;
            s_levelTxt.text = Language.Trans("##8052", m_soldier.t_level);
            s_head.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_soldier.icon);
            if (s_name != null)
                s_name.text = m_soldier.Name;
            if (maxCount > 0)
            {
                s_count.text = Language.Trans("##8050", m_soldier.Count, maxCount);
            }
            else
            {
                s_count.text = m_soldier.Count.ToString();
            }
        }
    }
}
