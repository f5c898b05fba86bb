/*
 * Builds a paged chapter selector from every ChapterMap config, with one radio-button page per
 * chapter in Sid order, and grays chapters past the chapter of the player's current mission.
 * Paging calls PageEventHandler, which toggles the arrow buttons and shows a title panel for
 * earlier chapters; pressing the current chapter's button loads the chapter scene.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChapterWindow : UIWindow
{
    [SerializeField]
    protected PageController m_pageView;
    [SerializeField]
    protected Buttongroup m_buttongroup;
    [SerializeField]
    protected UIButton m_pageLeftButton;
    [SerializeField]
    protected UIButton m_pageRightButton;
    [SerializeField]
    protected GameObject m_descLayout;
    [SerializeField]
    protected UIText m_descTitleTxt;
    [SerializeField]
    protected UIText m_descTxt;
    [SerializeField]
    protected UIButton m_enterButtonMode;

    protected override void Start()
    {
        m_pageView.Listener = PageEventHandler;
        m_buttongroup.listener += EnterButtonClick;
        m_pageLeftButton.onClick.AddListener(m_pageView.PageForward);
        m_pageRightButton.onClick.AddListener(m_pageView.PageNext);

        Player.Instance.ChapterMission.GetCurrentMap();

        List<ChapterMap> listmap = new List<ChapterMap>(BaseConfig<ChapterMap, ChapterMapFactory>.GetConfigs().Values);

        // Pages are added in ascending Sid order, so a page index is a sort position, not a Sid.
        listmap.Sort((ChapterMap a, ChapterMap b) => { return a.Sid - b.Sid; });
        ushort curPageIndex = Player.Instance.ChapterMission.CurrentMission.chapter/*玩家已经完成的章节(开启的章节)*/, unlockChapter = 0;
        for (int i = 0; i < listmap.Count; i++)
        {
            GameObject g = GameObject.Instantiate(m_enterButtonMode.gameObject);
            RadioButton btn = g.GetComponent<RadioButton>();
            btn.Index = listmap[i].Sid;
            m_buttongroup.AddButton(btn);
            var uibtn = btn.GetComponent<UIButton>();
            uibtn.Text = listmap[i].Name;
            m_pageView.AddPage(btn.transform as RectTransform);
            // unlockChapter holds the page index of the current chapter: Sids 1, 2, 3 with current
            // chapter 2 give index 1, and Sid 3 is grayed.
            if (listmap[i].Sid == curPageIndex)
            {
                unlockChapter = (ushort)i;
            }
            else if (listmap[i].Sid > curPageIndex)
            {
                uibtn.SetGray(true);
            }
        }
        // Index 0, from the first chapter or from no Sid matching, refreshes the arrows and the
        // panel directly instead of paging.
        if (unlockChapter == 0)
        {
            PageEventHandler(PageEvent.PageEnded, 0);
        }
        else
        {
            m_pageView.SetPage(unlockChapter);
        }
    }

    void PageEventHandler(PageEvent e, int index)
    {
        if (e == PageEvent.PageEnded)
        {
            m_pageLeftButton.gameObject.SetActive(!m_pageView.IsFirstPage);
            m_pageRightButton.gameObject.SetActive(!m_pageView.IsEndPage);
            // Each page is the button itself, so its RadioButton Index is the chapter Sid.
            ushort chapter = (ushort)m_pageView.GetPage(index).GetComponent<RadioButton>().Index;
            // Only chapters below the current one get the description panel, showing the chapter
            // name with empty body text.
            if (chapter < Player.Instance.ChapterMission.CurrentMission.chapter)
            {
                m_descLayout.SetActive(true);
                m_descTitleTxt.text = BaseConfig<ChapterMap, ChapterMapFactory>.GetConfig(chapter).Name;
                m_descTxt.text = "";
            }
            else
            {
                m_descLayout.SetActive(false);
            }
        }
    }

    void EnterButtonClick(RadioButton btn)
    {
        if (btn == null)
        {
            return;
        }
        int index = btn.Index;

        // The selection is cleared on every press, and any chapter other than the current one does
        // nothing more.
        m_buttongroup.UnSelectBtn();
        if (index == Player.Instance.ChapterMission.CurrentMission.chapter)
        {
            //进入下一章节场景
            CloudLoadResourcesManager.Instance.GotoAndLoadScene(SCENE_DEF.ChapterScene);
            return;
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unloads the file at Key.path when the window is destroyed.
        ResourceManager.Instance.UnloadFile(Key.path);
    }

    public override void RealyClose()
    {
        base.RealyClose();
        // Dispatches the main scene's back command, with this window as argument, once closing has
        // finished.
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }
}
