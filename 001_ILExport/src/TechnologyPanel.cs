/*
 * Builds and drives a scrollable technology tree panel together with a bottom bar for the
 * technology upgrade currently shown. ShowTechnologyTree clears the old tree and instantiates dot
 * nodes, technology items and connector lines from the tree positions, then lights the paths to
 * preconditions the player already meets. HandlerCmd reacts to registered game commands: it
 * refreshes the countdown, relights paths when an upgrade completes, and slides the bottom bar in
 * or out depending on the top window. m_tecInfo holds the upgrade shown in the bottom bar and is
 * null when there is none; UpdateBottomDisplay and the button handlers read it.
 */
using System.Collections.Generic;
using Core;
using System;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class TechnologyPanel : NetWorkCmdComponent
{
    /// <summary>
    /// Technology items keyed by technology sid, dot nodes keyed by tree position Sid, and
    /// connector lines keyed by the string from GetRelationKey; LightLine and ShowLine look paths
    /// up in m_nodes and m_lines.
    /// </summary>
    private System.Collections.Generic.Dictionary<ushort, TechnologyItem> m_tecItems = new System.Collections.Generic.Dictionary<ushort, TechnologyItem>();
    private System.Collections.Generic.Dictionary<ushort, TechnologyLineItem> m_nodes = new System.Collections.Generic.Dictionary<ushort, TechnologyLineItem>();
    private System.Collections.Generic.Dictionary<string, TechnologyLineItem> m_lines = new System.Collections.Generic.Dictionary<string, TechnologyLineItem>();

    /// <summary>
    /// Upgrade shown in the bottom bar; null when nothing is displayed.
    /// </summary>
    private TechnologyUpgradingInfo m_tecInfo;
    private byte m_crrentTree;

    /// <summary>
    /// A negative y means no scroll animation is running; ScrollToTechnology sets y to 0 or more to
    /// start one.
    /// </summary>
    private Vector2 targetPos = new Vector2(0, -1);
    private Vector2 velocity = Vector2.zero;

    [SerializeField]
    protected TechnologyLineItem m_lineH_Mode;
    [SerializeField]
    protected TechnologyLineItem m_lineV_Mode;
    [SerializeField]
    protected TechnologyLineItem m_dot_Mode;
    [SerializeField]
    protected RectTransform m_scrollContent;
    [SerializeField]
    protected RectTransform m_tecContent;
    [SerializeField]
    protected RectTransform m_bottomView;

    [SerializeField]
    protected UIButton m_switchBtn;
    [SerializeField]
    protected UIButton m_cancelBtn;
    [SerializeField]
    protected UIButton m_coinBtn;
    [SerializeField]
    protected UIButton m_normalBtn;
    [SerializeField]
    protected UnityEngine.UI.Text m_tecNameTxt;
    [SerializeField]
    protected ProgressBar m_progress;
    [SerializeField]
    protected UnityEngine.UI.Text m_progressTxt;

    protected override void Awake()
    {
        // Each name registered here is a command string that HandlerCmd compares against.
        base.Awake();

        //regsiter commander
        this.RegistCmd("ServerTime");
        this.RegistCmd("UI_CloseWindow");
        this.RegistCmd("UI_ShowWindow");
        this.RegistCmd("Tecnology_Began");
        this.RegistCmd("Tecnology_Complete");
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Player_SourceChanged");


        m_switchBtn.onClick.AddListener(SwitchBtnClick);
        m_cancelBtn.onClick.AddListener(CancelBtnClick);
        m_coinBtn.onClick.AddListener(CoinBtnClick);
        m_normalBtn.onClick.AddListener(NormalBtnClick);
    }

    private void Start()
    {
        m_tecInfo = null;
        // Shows the first queued upgrade. With an empty queue the bar is left at y=0, the same
        // position ShowOrHideBottomView uses for hidden.
        List<TechnologyUpgradingInfo> tmp = Player.Instance.TecMgr.UpgradingMgr.GetQueue();
        if(tmp.Count > 0)
        {
            m_tecInfo = tmp[0];
            m_bottomView.anchoredPosition = new Vector2(0, 255);

            UpdateBottomDisplay();
        }
        else
        {
            m_bottomView.anchoredPosition = new Vector2(0, 0);
        }
    }

    void Update()
    {
        if(targetPos.y >= 0)
        {
            // Unscaled delta time keeps the scroll moving while the game time scale is zero. Once
            // the content is within 20 units of the target, y is reset to -1 and animation stops;
            // the bar is left at that last step, not snapped.
            Vector2 crrPos = Vector2.SmoothDamp(m_scrollContent.anchoredPosition, targetPos, ref velocity, 0.1f, float.PositiveInfinity, Time.unscaledDeltaTime);

            if(Mathf.Abs(targetPos.y - crrPos.y) <= 20)
            {
                targetPos.y = -1;
            }

            m_scrollContent.anchoredPosition = crrPos;
        }
    }

    public void ScrollToTechnology(ushort sid)
    {
        // Silently ignores sids that have no item in the current tree.
        if (m_tecItems.ContainsKey(sid))
        {

            RectTransform rt = m_tecItems[sid].transform as RectTransform;
            Vector3 point = UIManager.Instance.UICamera.WorldToScreenPoint(m_tecItems[sid].transform.position);

            Vector2 localVec;
            // Converts the item's world position into the scroll content's local space through
            // screen space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_scrollContent, point, UIManager.Instance.UICamera, out localVec);

            // Scrolls so the item sits at the middle of the stage height minus 60. Example:
            // localVec.y=-1500 at height 1280 gives 1500-610=890; negative results clamp to 0.
            targetPos.y = -localVec.y - (UIManager.Instance.CurrentStageResolution.y - 60) * 0.5f;
            targetPos.y = targetPos.y < 0 ? 0 : targetPos.y;

            // Two yoyo loops scale the item up to 1.3 and back again, 0.4 s in all.
            rt.DOScale(1.3f,0.2f).SetLoops(2,LoopType.Yoyo);
        }
    }

    private void InitTechnologyTree()
    {
        // Every Add below throws on a repeated key, so ClearTree must run before this.
        System.Collections.Generic.Dictionary<ushort, TechnologyTreePos> poss = TechnologyTreePos.GetTrees(m_crrentTree);

        TechnologyTreePos pos = null;
        TechnologyTreePos rPos = null;

        int maxY = 0;

        foreach (KeyValuePair<ushort, TechnologyTreePos> data in poss)
        {
            pos = data.Value;
            maxY = (pos.y > maxY ? pos.y : maxY);

            // create node line ...
            GameObject g = UnityEngine.Object.Instantiate(m_dot_Mode.gameObject, m_tecContent, false);
            // Dots are moved to the first sibling so that technology items, set as last sibling,
            // draw on top of them.
            g.SetActive(true);
            g.transform.SetAsFirstSibling();
            g.GetComponent<TechnologyLineItem>().SetNodeData(pos);

            m_nodes.Add(pos.Sid, g.GetComponent<TechnologyLineItem>());

            // Positions with technology 0 are plain path dots with no item.
            if (pos.technology > 0)
            {
                TechnologyItem tecItem = TechnologyItem.Create(Player.Instance.TecMgr.GetTechnology(pos.technology));
                tecItem.TestAnimaEnabled();

                m_tecItems.Add(pos.technology, tecItem);
                tecItem.transform.SetParent(m_tecContent, false);
                tecItem.transform.SetAsLastSibling();
                RelativeCoord.SameRelative(tecItem.transform as RectTransform, g.transform as RectTransform, new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0));
            }

            int[] relation = pos.RelationPos;

            if (relation == null)
                continue;


            GameObject line = null;

            for (int i = 0; i < relation.Length; i++)
            {
                try
                {
                    rPos = poss[(ushort)relation[i]];
                }
                catch (Exception)
                {
                    UnityEngine.Debug.Log(i);
                }

                // A related position in the same column gets a vertical line, otherwise a
                // horizontal one. SetLineData gets the related position as start and the current
                // one as end.
                if (pos.x == rPos.x)
                {
                    line = UnityEngine.Object.Instantiate(m_lineV_Mode.gameObject, m_tecContent, false);
                    line.SetActive(true);
                    line.GetComponent<TechnologyLineItem>().SetLineData(rPos, pos);
                    RelativeCoord.SameRelative(line.transform as RectTransform, g.transform as RectTransform, new Vector3(0.5f, 0.5f, 0), new Vector3(1, 0, 0));
                }
                else
                {
                    line = UnityEngine.Object.Instantiate(m_lineH_Mode.gameObject, m_tecContent, false);
                    line.SetActive(true);
                    line.GetComponent<TechnologyLineItem>().SetLineData(rPos, pos);

                    // The anchor pair for a horizontal line depends on whether the related
                    // position lies to the right (rPos.x > pos.x) or not.
                    if (rPos.x > pos.x)
                    {
                        RelativeCoord.SameRelative(line.transform as RectTransform, g.transform as RectTransform, new Vector3(1f, 0, 0), new Vector3(0.5f, 0.5f, 0));
                    }
                    else
                    {
                        RelativeCoord.SameRelative(line.transform as RectTransform, g.transform as RectTransform, new Vector3(0, 1f, 0), new Vector3(0.5f, 0.5f, 0));
                    }
                }

                // Lines also go to the first sibling, so they draw behind nodes and items.
                line.transform.SetAsFirstSibling();

                m_lines.Add(pos.GetRelationKey(rPos), line.GetComponent<TechnologyLineItem>());
            }
        }

        // Content height is the deepest row's offset plus margins, with a minimum of 1220.
        // Example: maxY=3 gives 630+185+410=1225; maxY=2 gives 1015, raised to 1220.
        maxY = maxY * -TechnologyLineItem.GAP_V - TechnologyLineItem.TOP_GAP + 410;
        maxY = maxY < 1220 ? 1220 : maxY;

        m_scrollContent.sizeDelta = new Vector2(0, maxY);
        // Resets the scroll to the top of the new tree.
        m_scrollContent.anchoredPosition = new Vector2(m_scrollContent.anchoredPosition.x, 0);

        TestAllRelation();
    }

    /// <summary>
    /// For each node that holds a technology, finds the unlock preconditions whose required level
    /// the player already meets. FindPath fills paths with pairs of node Sid and line key, and
    /// those nodes and lines are lit. With isDynamic true it calls ShowLight, otherwise it sets
    /// IsLight.
    /// </summary>
    void TestAllRelation(bool isDynamic = false)
    {
        Technology technlogy = null;
        TechnologyTreePos pos = null;
        TechnologyManager tecMgr = Player.Instance.TecMgr;

        // light the tecnology pos
        foreach (KeyValuePair<ushort, TechnologyLineItem> tNode in m_nodes)
        {
            pos = tNode.Value.Node;

            if (pos.technology > 0)
            {
                //unlock tec's pre-condition
                technlogy = m_tecItems[pos.technology].Technology;

                // A null TecConditions array means the technology has no preconditions to light.
                Pair<ushort, byte>[] precondition = technlogy.GetUnlockCondition().TecConditions;

                if (precondition != null)
                {
                    for (int i = 0; i < precondition.Length; i++)
                    {
                        if (tecMgr.GetTechnology(precondition[i].Key).Level >= precondition[i].Value)
                        {
                            List<Pair<ushort, string>> paths = new List<Pair<ushort, string>>();

                            pos.FindPath(precondition[i].Key, paths);

                            if (isDynamic)
                            {
                                ShowLine(paths);
                            }
                            else
                            {
                                LightLine(paths);
                            }
                        }
                    }
                }
            }

        }
    }

    void LightLine(List<Pair<ushort,string>> paths)
    {
        if (paths.Count < 1)
            return;

        for(int i = 0; i < paths.Count; i++)
        {
            // Every key in the path must exist in m_nodes and m_lines, or the dictionary lookup
            // throws.
            m_lines[paths[i].Value].IsLight = true;
            m_nodes[paths[i].Key].IsLight = true;
        }
    }

    void ShowLine(List<Pair<ushort, string>> paths)
    {
        if (paths.Count < 1)
            return;

        for (int i = 0; i < paths.Count; i++)
        {
            m_lines[paths[i].Value].ShowLight();
            m_nodes[paths[i].Key].ShowLight();
        }
    }

    void UpdateTechnologyItemData()
    {
        TechnologyManager tecMgr = Player.Instance.TecMgr;

        foreach (KeyValuePair<ushort, TechnologyItem> item in m_tecItems)
        {
            // Replaces each item's Technology with a fresh one fetched by the same sid, so levels
            // and costs shown match the manager.
            item.Value.Technology = tecMgr.GetTechnology(item.Value.Technology.Sid);
        }
    }

    void ShowOrHideBottomView(bool isShow)
    {
        if(isShow)
        {
            // Slides to y=250 when shown and y=0 when hidden over 0.2 s; Start places the bar at
            // 255 without a tween.
            m_bottomView.DOAnchorPos(new Vector2(0, 250), 0.2f);
        }
        else
        {
            m_bottomView.DOAnchorPos(new Vector2(0, 0), 0.2f);
        }
    }

    void UpdateBottomDisplay()
    {
        TechnologyManager tecMgr = Player.Instance.TecMgr;

        // The switch button only makes sense when more than one upgrade is queued.
        if (tecMgr.UpgradingMgr.GetCount() > 1)
        {
            m_switchBtn.gameObject.SetActive(true);
        }
        else
        {
            m_switchBtn.gameObject.SetActive(false);
        }

        // Requires m_tecInfo to be non-null; the name text shows the level being upgraded to,
        // Level+1.
        Technology tmpTec = tecMgr.GetTechnology(m_tecInfo.TechnologySid);

        m_tecNameTxt.text = Language.Trans("##1133", tmpTec.Name, tmpTec.Level + 1);

        m_switchBtn.GetComponent<RelativeTrans>().UpdateRelative();
        m_coinBtn.Text = m_tecInfo.GetAccelerateCoin().ToString("N0");
        m_progressTxt.text = Number2StringUtils.Number2Time(m_tecInfo.GetRemainingtime());
        // Example: 300 s remaining of 1200 total gives a progress of 0.75.
        m_progress.Percent = 1 - (float)m_tecInfo.GetRemainingtime() / m_tecInfo.TotalTime;

        //legion and the info has not request to alliance
        if (Player.Instance.LegionMgr.Self != null && !m_tecInfo.IsAlreadyRequestTimeHeop)
        {
            // The same condition as NormalBtnClick, so the label matches what the button will do.
            m_normalBtn.Text = Language.Trans("##1184");
        }
        else
        {
            m_normalBtn.Text = Language.Trans("##1134");
        }
    }

    void SwitchBtnClick()
    {
        List<TechnologyUpgradingInfo> list = Player.Instance.TecMgr.UpgradingMgr.GetQueue();

        for(int i = 0; i < list.Count; i++)
        {
            // Picks the first queued entry that is not the current one. With queue [A,B,C],
            // current A switches to B and current B switches back to A.
            if(list[i].Id != m_tecInfo.Id)
            {
                m_tecInfo = list[i];
                UpdateBottomDisplay();
                break;
            }
        }
    }

    void CancelBtnClick()
    {
        var info = new PromtInfo();
        info.text = Language.Trans("##1246");
        // The closure reads m_tecInfo when the user confirms, not when the prompt opens. Only OK
        // sends the cancel request.
        info.callback = delegate (PromptResult reslut) {
            if (reslut == PromptResult.OK)
            {
                new RqtCancelTechnology(m_tecInfo).Exec();
            }
        };

        PromptPop.Show(info);
    }

    void CoinBtnClick()
    {
        // The request is sent only when CheckCoin returns true for the current acceleration cost.
        if (PrompTools.CheckCoin(m_tecInfo.GetAccelerateCoin()))
        {
            new RqtAccelerateTechnologyByCoin(m_tecInfo).Exec();
        }
    }

    /// <summary>
    /// ask the legion for time help, or show upgrading info if there is no legion or help was already requested
    /// </summary>
    void NormalBtnClick()
    {
        //legion and the info has not request to alliance
        if (Player.Instance.LegionMgr.Self != null && !m_tecInfo.IsAlreadyRequestTimeHeop)
        {
            // HandlerNetWorkCmd refreshes the bottom bar when this request's response arrives, so
            // the button label can change.
            new RqtRequestTimeHelp_Tech(m_tecInfo.Id).Exec();
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, m_tecInfo);
        }
    }

    void ClearTree()
    {
        // Each item is detached before Destroy, because Destroy only takes effect at the end of
        // the frame and a rebuild in the same frame would otherwise share the parent with it.
        foreach (KeyValuePair<ushort, TechnologyItem> data in m_tecItems)
        {
            data.Value.transform.SetParent(null);
            UnityEngine.Object.Destroy(data.Value.gameObject);
        }

        m_tecItems.Clear();

        foreach (KeyValuePair<ushort, TechnologyLineItem> data in m_nodes)
        {
            data.Value.transform.SetParent(null);
            UnityEngine.Object.Destroy(data.Value.gameObject);
        }
        m_nodes.Clear();

        foreach (KeyValuePair<string, TechnologyLineItem> data in m_lines)
        {
            data.Value.transform.SetParent(null);
            UnityEngine.Object.Destroy(data.Value.gameObject);
        }
        m_lines.Clear();
    }

    public void ShowTechnologyTree(byte unit)
    {
        // Clearing first keeps the dictionary Adds in InitTechnologyTree from hitting keys that
        // already exist.
        ClearTree();
        m_crrentTree = unit;
        InitTechnologyTree();
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        // Loads the panel prefab synchronously and puts it first among the parent's children;
        // OnDestroy unloads the same path.
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Arsenal/TechnologyPanel.prefab", null, false);
        go.transform.SetParent(parent, false);
        go.transform.SetAsFirstSibling();
        return go;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "ServerTime")
        {
            if (m_tecInfo != null)
            {
                // Refreshes cost, remaining time and progress from the same upgrade on every
                // server time tick.
                m_coinBtn.Text = m_tecInfo.GetAccelerateCoin().ToString("N0");
                m_progressTxt.text = Number2StringUtils.Number2Time(m_tecInfo.GetRemainingtime());
                m_progress.Percent = 1 - (float)m_tecInfo.GetRemainingtime() / m_tecInfo.TotalTime;
            }
        }
        else if (cmd == "Player_SourceChanged")
        {
            UpdateTechnologyItemData();
        }
        else if (cmd == "Tecnology_Complete")
        {
            // args[0] is the upgrade that finished; paths are relit with ShowLight because new
            // preconditions may now be met.
            TechnologyUpgradingInfo tecInfo = args[0] as TechnologyUpgradingInfo;

            UpdateTechnologyItemData();

            //unlock pre-condition
            TestAllRelation(true);

            // play upgrade tec animation
            if (m_tecItems.ContainsKey(tecInfo.TechnologySid)) 
            {
                m_tecItems[tecInfo.TechnologySid].TestAnimaEnabled();
            }

            if(m_tecInfo != null)
            {
                List<TechnologyUpgradingInfo> list = Player.Instance.TecMgr.UpgradingMgr.GetQueue();

                // If the finished upgrade was on display, the head of the queue replaces it, or
                // the bar hides when the queue is empty. Otherwise the switch button hides once
                // one or no upgrades remain.
                if (m_tecInfo.Id == tecInfo.Id)
                {
                    m_tecInfo = null;
                    
                    //if no queue upgrading,close the bottom view
                    if(list.Count == 0)
                    {
                        ShowOrHideBottomView(false);
                    }
                    else
                    {
                        // upgrading another technology item
                        m_tecInfo = list[0];
                        UpdateBottomDisplay();
                    }
                }
                else
                {
                    if(list.Count <= 1)
                    {
                        m_switchBtn.gameObject.SetActive(false);
                    }
                }
            }
        }
        else if (cmd == "Tecnology_Began")
        {
            // A newly started upgrade becomes the one displayed; the bar slides in only while the
            // arsenal window is on top.
            m_tecInfo = args[0] as TechnologyUpgradingInfo;
            UpdateBottomDisplay();
            if (UIManager.Instance.GetTopWindow().Key.Sid == (ushort)WINDOW_DEF.ArsenalWindow)
            {
                ShowOrHideBottomView(true);
            }
            if (m_tecItems.ContainsKey(m_tecInfo.TechnologySid))
            {
                m_tecItems[m_tecInfo.TechnologySid].TestAnimaEnabled();
            }
            
        }
        else if (cmd == "UI_CloseWindow" || cmd == "UI_ShowWindow")
        {
            if (m_tecInfo != null && UIManager.Instance.GetTopWindow() != null)
            {
                // The bar stays visible only while the arsenal window is the top window, and only
                // when an upgrade is displayed.
                ShowOrHideBottomView(UIManager.Instance.GetTopWindow().Key.Sid == (ushort)WINDOW_DEF.ArsenalWindow);
            }
        }
        else if (cmd == "PlayerLogin")
        {
            // Start re-reads the upgrade queue for the new session, then the tree is rebuilt from
            // the current data.
            Start();

            //update tec tree
            ClearTree();
            InitTechnologyTree();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtRequestTimeHelp_Tech)
        {
            UpdateBottomDisplay();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        ResourceManager.Instance.UnloadFile("UPrefabs/Window/Arsenal/TechnologyPanel.prefab");
    }
}
