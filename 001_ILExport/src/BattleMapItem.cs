/*
 * A single battle node on a chapter route map. Assigning Data immediately chooses which small or
 * big icon is visible, greys the star images above the earned star count and, for the first battle
 * of chapter 1, attaches a guide trigger. Create instantiates the prefab, parents and positions
 * it, then assigns Data, so the display is built before Start adds the click listener. A click
 * opens the chapter info window, first playing the battle's dialogue when the battle is Open and
 * has one.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
using UnityEngine.UI;

public class BattleMapItem : MonoBehaviour
{
    #region UI 绑定

    [SerializeField] protected UIButton m_ItemButton;       //按钮
    [SerializeField] protected GameObject m_Small;    //小图标显示
    [SerializeField] protected UIImage m_SmallNotPass;//小图标未通过
    [SerializeField] protected UIImage m_SmallPassed; //小图标通过
    [SerializeField] protected GameObject m_smallShow; //小的已经出现的关卡
    [SerializeField] protected GameObject m_Big;    //大图标显示
    [SerializeField] protected UIImage m_BigNotPass; //大图标未通过
    [SerializeField] protected UIImage m_BigPassed; //大图标通过
    [SerializeField] protected UIImage m_BigPassedHead; //大图标头像
    [SerializeField] protected List<UIImage> m_BigPassedStart; //大图标通过星级
    #endregion

    /// <summary>
    /// UpdateDisplay reads this without a null check, so Data must be given a real object.
    /// </summary>
    private ChapterBattleData m_data;

    //数据
    public ChapterBattleData Data
    {
        // Every assignment rebuilds the display, even when the same object is assigned again.
        set
        {
            m_data = value;
            UpdateDisplay();
        }
        get
        {
            return m_data;
        }
    }

    void Start()
    {
        m_ItemButton.onClick.AddListener(Onclick_Item);
    }

    /// <summary> 更新显示 </summary>
    void UpdateDisplay()
    {
        // Default hides the whole node. Type 1 nodes stay clickable in any visible state, while
        // other nodes are clickable only when Open. Any Type other than 0 is drawn with the big
        // icons.
        bool active = m_data.State != ChapterBattleData.OpenState.Default;
        bool interactable = m_data.State == ChapterBattleData.OpenState.Open || m_data.Type == 1;
        bool passed = m_data.State == ChapterBattleData.OpenState.Finish;
        bool small = m_data.Type == 0;

        gameObject.SetActive(active);
        if (active)
        {
            m_ItemButton.interactable = interactable;
            // Small nodes show one icon per state: Open shows the not-passed icon, Show shows the
            // revealed icon and Finish shows the passed icon. Big nodes show the not-passed icon
            // for every state except Finish.
            m_SmallNotPass.gameObject.SetActive(small && m_data.State == ChapterBattleData.OpenState.Open);
            m_smallShow.gameObject.SetActive(small && m_data.State == ChapterBattleData.OpenState.Show);
            m_SmallPassed.gameObject.SetActive(small & passed);
            m_BigNotPass.gameObject.SetActive(!small && !passed);
            m_BigPassed.gameObject.SetActive(!small && passed);
            if (!small && passed)
            {
                // The boss head is loaded only for a passed big node; otherwise the sprite already
                // in the image is kept.
                m_BigPassedHead.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_data.BossHead);
            }
        }

        // This runs even when the node is hidden. With StarLevel 2 and three star images, indices
        // 0 and 1 stay normal and index 2 turns grey.
        byte starLevel = m_data.StarLevel;
        for (int i = 0; i < m_BigPassedStart.Count; i++)
        {
            m_BigPassedStart[i].SetGray(i >= starLevel, true);
        }
        if (m_data.Chapter == 1 && m_data.Order == 1)
        {
            // The Get check keeps a second Data assignment from attaching another trigger and
            // adding Continue to the button twice.
            GuideTrigger tri = GuideTrigger.Get(gameObject);
            if (tri == null)
            {
                tri = GuideTrigger.Attach(gameObject);
                tri.GuideID = GuideEnum.STEP_ENTER_CHAPTER;
                tri.Priority = GuidePriority.LEVEL_2;
                m_ItemButton.onClick.AddListener(tri.Continue);
            }
        }
    }

    /// <summary> 点击查看当前章节 </summary>
    private void Onclick_Item()
    {
        Debug.LogFormat("Item sid is:{0}", m_data.Sid);
        Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.WarStatueFirstFirst);

        // Only an Open battle with a dialogue plays it first; in every other case the window opens
        // directly with Data as its parameter.
        if (Data.State == ChapterBattleData.OpenState.Open && !string.IsNullOrEmpty(Data.Dialogue))
        {
            DialogueUI.StartDialogue(Data.Dialogue, () => UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterInfoWindow, Data));
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterInfoWindow, Data);
        }
    }

    /// <summary> 创建战斗子项 </summary>
    public static BattleMapItem Create(Transform parentTf, Vector2 vt, ChapterBattleData data)
    {
        // SetParent with false keeps the prefab's local layout, and localPosition is set after
        // parenting, so vt is measured in the parent's space.
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>(@"UPrefabs/Window/ChapterBattle/ChapterRoute/BattleMapItem.prefab");
        BattleMapItem mit = go.GetComponent<BattleMapItem>();
        mit.transform.SetParent(parentTf, false);
        mit.transform.localPosition = vt;
        mit.Data = data;
        return mit;
    }
}
