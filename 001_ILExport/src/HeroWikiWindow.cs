/*
 * Paged window that lists heroes in a scroll view. Page 0 is filled from the full hero list and
 * page 1 from the unlock list, with one OfficerItem per hero; clicking an item opens the hero
 * preview window. Start registers for property, resource, equipment, hero-info and login commands,
 * labels both tab buttons, and adds red dots for whether any hero can rise or be unlocked. A
 * successful unlock reply is routed as "PlayerLogin", which refreshes both dots and rebuilds the
 * current page.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 精灵图鉴
/// </summary>
public class HeroWikiWindow : BasePageWindow
{

    protected ScrollRect scrollView = null;

    private List<OfficerItem> m_items;

    protected override void Start()
    {
        titleText.text = Language.Trans("##1116");

        this.RegistCmd("Prop_UpdateBatch");
        this.RegistCmd("Prop_Update");
        this.RegistCmd("Prop_Remove");

        this.RegistCmd("Player_SourceChanged");
        this.RegistCmd("Equip_Update");
        this.RegistCmd("EquipMgr_Remove");
        this.RegistCmd("Hero_InfoUpdate");
        this.RegistCmd("PlayerLogin");

        btngroup.buttons[0].GetComponent<UIButton>().Text = Language.Trans("##1690");
        btngroup.buttons[1].GetComponent<UIButton>().Text = Language.Trans("##1691");

        // Offsets are passed only on these first Get calls; later refreshes call Get with the
        // button alone.
        RedPointEx.Get(btngroup.buttons[0].gameObject, new Vector3(1, 1, -10), new Vector3(1, 1, -10)).EnablePoint = Player.Instance.HeroMgr.HadRiseHero();           //升星
        RedPointEx.Get(btngroup.buttons[1].gameObject, new Vector3(1, 1, -10), new Vector3(1, 1, -10)).EnablePoint = Player.Instance.HeroMgr.EnableUnlockHero();      //新解锁

        // Loaded as a child of this window and moved to the first sibling, so UGUI draws it before
        // the other children.
        scrollView = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroScroll.prefab", transform).GetComponent<ScrollRect>();
        this.scrollView.transform.SetAsFirstSibling();
        m_items = new List<OfficerItem>();
        // m_items must exist before any InitCreatePage call, because that method clears and
        // refills it.
        base.Start();
    }

    /// <summary>
    /// 更新显示 
    /// </summary>
    /// <param name="both"></param>
    protected void UpdateDisplay(bool both = true)
    {
        //升星
        RedPointEx.Get(btngroup.buttons[0].gameObject).EnablePoint = Player.Instance.HeroMgr.HadRiseHero();

        // With both false, only the rise dot and the items are refreshed; the resource and
        // equipment commands use this.
        if (both){ RedPointEx.Get(btngroup.buttons[1].gameObject).EnablePoint = Player.Instance.HeroMgr.EnableUnlockHero();}

        for (byte i = 0; i < m_items.Count; i++)
        {
            m_items[i].UpdateInfo();
        }
    }

    protected override GameObject InitCreatePage(int index)
    {
        // Clears the content's children and empties m_items, so a rebuild never shows the previous
        // page's entries.
        UIUtils.ClearAll(this.scrollView.content);
        m_items.Clear();

        List<Hero> list = null;

        switch (index)
        {
            case 0: list = Player.Instance.HeroMgr.GetHeroList(); break;
            case 1: list = Player.Instance.HeroMgr.GetUnlockHeros(); break;
        }
        for (byte i = 0; i < list.Count; i++)
        {
            m_items.Add(OfficerItem.Create(list[i], this.scrollView.content));
            OfficerItem item = m_items[i];
            item.Listener += OfficerItemHandler;
        }
        // Recomputes the content height for the new items immediately.
        this.scrollView.content.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();

        return null;
    }

    /// <summary>
    /// 精灵监听
    /// </summary>
    /// <param name="item"></param>
    private void OfficerItemHandler(OfficerItem item)
    {
        Hero hero = item.Hero;
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroPreviewWindow, hero);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
    }

    /// <summary>
    /// 处理请求
    /// </summary>
    /// <param name="requester"></param>
    /// <param name="response"></param>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        RqtHeroUnlock req;
        // Only a successful unlock (Code 0) triggers a refresh, which reuses the PlayerLogin
        // branch.
        if ((req = requester as RqtHeroUnlock) != null)
        {
            if(req.Code == 0){
                HandlerCmd("PlayerLogin");
            }
        }
    }

    /// <summary>
    /// 处理命令
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        //账号数据变化
        if (cmd == "Prop_UpdateBatch" || cmd == "Prop_Update" || cmd == "Prop_Remove") {
            UpdateDisplay();
        }
        //配置
        else if (cmd == "Player_SourceChanged" || cmd == "Equip_Update" || cmd == "EquipMgr_Remove") {
            UpdateDisplay(false);
        }
        //精灵数据变化
        else if (cmd == "Hero_InfoUpdate") {
            // args[0] must be a boxed ushort, or the unboxing cast throws. Only the first item
            // with that sid is refreshed.
            ushort sid = (ushort)args[0];
            for (byte i = 0; i < m_items.Count; i++) {
                if (m_items[i].Hero.Sid == sid) {
                    m_items[i].UpdateInfo();
                    break;
                }
            }
        }
        //主数据
        else if (cmd == "PlayerLogin") {
            //防止显示与后台数据偏差
            RedPointEx.Get(btngroup.buttons[0].gameObject).EnablePoint = Player.Instance.HeroMgr.HadRiseHero();           //升星
            RedPointEx.Get(btngroup.buttons[1].gameObject).EnablePoint = Player.Instance.HeroMgr.EnableUnlockHero();      //新解锁
            //列表
            InitCreatePage(currentIndex);
        }
    }
}
