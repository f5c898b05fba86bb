/*
 * Builds the legion tech tree from position configs when the window opens, then fills every tech
 * node with the player's current tech data. Start loads the position factory and walks the tree
 * from the configured root sid. It creates a node for each position and a line for each
 * parent-child link, and keeps the root so UpdateState can walk the same tree again whenever a
 * tech level change is reported.
 */
using UnityEngine;
using Core;

public class LegionTechTreeWindow : UIWindow
{
    [SerializeField]
    protected LegionTechNodeEmpty nodeEmpty_t;
    [SerializeField]
    protected LegionTechNode node_t;
    [SerializeField]
    protected LegionTechNodeLinkElement nodeLinkLineH_t;
    [SerializeField]
    protected LegionTechNodeLinkElement nodeLinkLineV_t;
    [SerializeField]
    protected RectTransform _uiNodesContainer;

    [SerializeField]
    protected float _paddingTop = 185;
    [SerializeField]
    protected float _gapH = 118;
    [SerializeField]
    protected float _gapV = 210;
    [SerializeField]
    protected float _lineGap = 20;

    /// <summary>
    /// Root of the node tree built by CreateNodes; UpdateState needs it, so CreateNodes must run
    /// first.
    /// </summary>
    protected AbstractLegionTechNode _uiRoot;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        this.RegistCmd("LegionTech_TechLevel_Changed");
        // Position configs must be loaded before CreateNodes reads them by sid.
        ConfigFactory<LegionTechPositionFactory>.Instance.Init();

        CreateNodes();
        UpdateState();
    }

    protected void UpdateState()
    {
        UpdateNodeState(_uiRoot, Player.Instance.LegionMgr.Self.TechMgr);
    }

    /// <summary>
    /// 递归更新每个节点的状态
    /// </summary>
    protected void UpdateNodeState(AbstractLegionTechNode node, LegionTechManager techMgr)
    {
        // Blank nodes carry no tech, so only real tech nodes get their Tech refreshed. Children
        // are still visited for every node, so techs below a blank node are reached too.
        if (node is LegionTechNode)
        {
            var techNode = node as LegionTechNode;
            techNode.Tech = techMgr.GetTech(techNode.Position.TechSid);
        }
        foreach (var child in node.Children)
        {
            UpdateNodeState(child, techMgr);
        }
    }

    /// <summary>
    /// 创建所有节点和链接
    /// </summary>
    protected void CreateNodes()
    {
        _uiRoot = DrawNode(BaseConfig<LegionTechPosition, LegionTechPositionFactory>.GetConfig(LegionCfg.LegionTechTreePositionRootSid));
    }

    protected AbstractLegionTechNode DrawNode(LegionTechPosition nodePosition)
    {
        //生成技能节点或者空白节点
        AbstractLegionTechNode node = null;
        // A TechSid of zero marks a blank junction point instead of a tech.
        if (nodePosition.TechSid != 0)
        {
            node = GameObject.Instantiate<LegionTechNode>(node_t, _uiNodesContainer, false);
        }
        else
        {
            node = GameObject.Instantiate<LegionTechNodeEmpty>(nodeEmpty_t, _uiNodesContainer, false);
        }
        node.Position = nodePosition;
        // Grid X is shifted by two columns, so column 2 sits at the container's horizontal anchor,
        // and Y grows downward below the top padding. For example, X 3 and Y 1 with the defaults
        // give (118, -395).
        node.GetComponent<RectTransform>().anchoredPosition = new Vector2((nodePosition.X - 2) * _gapH, -_paddingTop - nodePosition.Y * _gapV);

        if (nodePosition.Children != null)
        {
            foreach (var childSid in nodePosition.Children)
            {
                LegionTechPosition childPosition = BaseConfig<LegionTechPosition, LegionTechPositionFactory>.GetConfig(childSid);
                // Children are built depth first, each whole subtree before its link line, and
                // added to Children so UpdateNodeState can walk them later.
                node.Children.Add(DrawNode(childPosition));
                DrawLine(nodePosition, childPosition); //从父亲节点连线到孩子节点
            }
        }

        return node;
    }

    /// <summary>
    /// 根据两个节点的坐标，绘制连接线（横着的线和竖着的线）
    /// </summary>
    protected void DrawLine(LegionTechPosition srcNodePosition, LegionTechPosition desNodePosition)
    {
        int left = srcNodePosition.X;
        int top = srcNodePosition.Y;
        int right = desNodePosition.X;
        int bottom = desNodePosition.Y;
        // The endpoints are sorted so that left is at most right and top is at most bottom, which
        // makes the line the same whichever node is the parent.
        if (left > right)
        {
            left = right;
            right = srcNodePosition.X;
        }
        if (top > bottom)
        {
            top = bottom;
            bottom = srcNodePosition.Y;
        }

        LegionTechNodeLinkElement linkElement = null;
        // If both nodes share a column, a vertical line is centred between the two rows and
        // shortened by _lineGap. Otherwise a horizontal line is drawn on the upper row only. For
        // example, rows 1 and 3 give a centre y of -605 and a length of 400.
        if (left == right)//竖着的线
        {
            linkElement = GameObject.Instantiate<LegionTechNodeLinkElement>(nodeLinkLineV_t, _uiNodesContainer, false);
            var rect = linkElement.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2((left - 2) * _gapH, -_paddingTop - (top + bottom) * 0.5f* _gapV);
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, (bottom - top) * _gapV - _lineGap);
        }
        else//横着的线
        {
            linkElement = GameObject.Instantiate<LegionTechNodeLinkElement>(nodeLinkLineH_t, _uiNodesContainer, false);
            var rect = linkElement.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(((right + left) * 0.5f - 2)* _gapH, -_paddingTop - top * _gapV);
            rect.sizeDelta = new Vector2((right - left)* _gapH - _lineGap, rect.sizeDelta.y);
        }
        // Moving the line to the first sibling draws it behind the nodes already in the container.
        linkElement.transform.SetAsFirstSibling();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd == "LegionTech_TechLevel_Changed")
        {
            UpdateState();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        
    }
}
