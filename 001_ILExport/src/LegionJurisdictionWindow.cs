/*
 * Builds a grid that shows which legion posts hold which jurisdictions. Posts are the columns and
 * jurisdictions are the rows, and a cell is filled where the post's mask contains the
 * jurisdiction's bit. Three scroll views hold the row captions, the column captions and the grid.
 * Their scroll events are linked so that the caption lists follow the grid and the grid follows
 * them. The drag reports from each view's DraggingStateHandler decide which view leads.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class LegionJurisdictionWindow : UIWindow
{

    #region [Inspector Settings]
    [SerializeField]
    protected ScrollRect _uiJurisdictionList;
    [SerializeField]
    protected ScrollRect _uiPostList;
    [SerializeField]
    protected ScrollRect _uiDetailContainer;
    [SerializeField]
    protected LegionJurisdictionCaption jurisdictionCaption_t;
    [SerializeField]
    protected LegionPostCaption postCaption_t;
    [SerializeField]
    protected Image hLine_t;
    [SerializeField]
    protected Image vLine_t;
    [SerializeField]
    protected float _lineWidth = 2;
    [SerializeField]
    protected Vector2 _cellSize;
    [SerializeField]
    protected GameObject cell_t;
    #endregion

    #region [Core Feilds]
    /// <summary>
    /// Scroll changes spread only from this view, which keeps the linked views from feeding each
    /// other in a loop. It is not cleared when a drag ends, so inertia after release still moves
    /// the others.
    /// </summary>
    protected DraggingStateHandler _lastDraggingContainer;
    #endregion
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        _uiJurisdictionList.onValueChanged.AddListener(OnScrollJurisdictionList);
        _uiPostList.onValueChanged.AddListener(OnScrollPostList);
        _uiDetailContainer.onValueChanged.AddListener(OnScrollDetailContainer);

        // Each of the three scroll views must carry a DraggingStateHandler for these subscriptions
        // to succeed.
        _uiJurisdictionList.GetComponent<DraggingStateHandler>().OnDraggingStateChanged += OnScrollRectDraggingStateChanged;
        _uiPostList.GetComponent<DraggingStateHandler>().OnDraggingStateChanged += OnScrollRectDraggingStateChanged;
        _uiDetailContainer.GetComponent<DraggingStateHandler>().OnDraggingStateChanged += OnScrollRectDraggingStateChanged;
        UpdateState();
    }

    #region [UI function]
    protected void UpdateState()
    {
        var allPosts = BaseConfig<LegionPost, LegionPostFactory>.GetConfigs();
        var allJurisdictions = BaseConfig<LegionJurisdiction, LegionJurisdictionFactory>.GetConfigs();
        int xCount = allPosts.Count;
        int yCount = allJurisdictions.Count;
        // The grid content gets one cell per post across and one per jurisdiction down. For
        // example, 5 posts and 8 jurisdictions with a 100 by 60 cell give a 500 by 480 area.
        float contentWidth = xCount * _cellSize.x;
        float contentHeight = yCount * _cellSize.y;

        _uiDetailContainer.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, contentWidth);
        _uiDetailContainer.content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, contentHeight);
        LegionJurisdiction[] rows = new LegionJurisdiction[yCount];
        int i = 0;
        foreach(var jSet in allJurisdictions.Values)
        {
            rows[i++] = jSet;
            var jurisdictionCaption = GameObject.Instantiate(jurisdictionCaption_t, _uiJurisdictionList.content.transform, false);        //生成职权标题
            jurisdictionCaption.Data = jSet;
            var hLine = GameObject.Instantiate(hLine_t, _uiDetailContainer.content.transform, false);                                   //生成水平线
            hLine.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, contentWidth);
            // Here i has already been incremented, so each line sits on the top edge of its row.
            // With a cell height of 60 and a line width of 2, the first line spans 58 to 60 from
            // the bottom.
            hLine.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, i * _cellSize.y - _lineWidth, _lineWidth);
        }

        LegionPost[] cols = new LegionPost[xCount];
        i = 0;
        foreach (var post in allPosts.Values)
        {
            cols[i++] = post;
            var postCaption = GameObject.Instantiate(postCaption_t, _uiPostList.content.transform, false);                              //生成职位标题
            postCaption.Data = post;
            var vLine = GameObject.Instantiate(vLine_t, _uiDetailContainer.content.transform, false);                                   //生成垂直线
            vLine.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, i * _cellSize.x - _lineWidth, _lineWidth);
            vLine.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, contentHeight);
        }

        //生成方格数据
        for(i = 0; i < xCount; i++)
        {
            var curMarsk = cols[i].Jurisdiction;
            for(int j = 0; j < yCount; j++)
            {
                // Jurisdiction is a bit mask and each row's Code is its bit, so a non-zero AND
                // places a cell. For example, mask 6 with codes 1, 2 and 4 fills the second and
                // third rows of the column.
                if((curMarsk & (long)(rows[j].Code)) > 0)
                {
                    // Cell i,j has its lower-left corner at i cell widths and j cell heights from
                    // the content's bottom-left.
                    var newCell = GameObject.Instantiate(cell_t, _uiDetailContainer.content.transform, false);
                    (newCell.transform as RectTransform).SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, i * _cellSize.x, _cellSize.x);
                    (newCell.transform as RectTransform).SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, j * _cellSize.y, _cellSize.y);
                }
            }
        }

    }

    #endregion
    #region [Interactive function]
    protected void OnScrollRectDraggingStateChanged(DraggingStateHandler target, bool isBagen)
    {
        if (isBagen)
        {
            _lastDraggingContainer = target;
            //如果是横纵滚动，则只有自己可以滚动
            if (_lastDraggingContainer.gameObject == _uiJurisdictionList.gameObject || _lastDraggingContainer.gameObject == _uiPostList.gameObject)
            {
                _uiDetailContainer.movementType = ScrollRect.MovementType.Clamped;
            }
            //否则，则二者不可滚动,详细区域内容带动二者滚动
            else
            {
                _uiJurisdictionList.movementType = ScrollRect.MovementType.Clamped;
                _uiPostList.movementType = ScrollRect.MovementType.Clamped;
            }
        }
        else
        {
            // When any drag ends, all three views return to elastic movement.
            _uiDetailContainer.movementType = ScrollRect.MovementType.Elastic;
            _uiJurisdictionList.movementType = ScrollRect.MovementType.Elastic;
            _uiPostList.movementType = ScrollRect.MovementType.Elastic;
        }
    }

    protected void OnScrollJurisdictionList(Vector2 normaledPosition)
    {
        if (_lastDraggingContainer != null && _lastDraggingContainer.gameObject == _uiJurisdictionList.gameObject)
        {
            // Each caption list drives only the grid axis it labels: rows move the grid vertically
            // and posts move it horizontally.
            _uiDetailContainer.verticalNormalizedPosition = normaledPosition.y;
        }
    }

    protected void OnScrollPostList(Vector2 normaledPosition)
    {
        if (_lastDraggingContainer != null && _lastDraggingContainer.gameObject == _uiPostList.gameObject)
        {
            _uiDetailContainer.horizontalNormalizedPosition = normaledPosition.x;
        }
    }

    protected void OnScrollDetailContainer(Vector2 normaledPosition)
    {
        if (_lastDraggingContainer != null && _lastDraggingContainer.gameObject == _uiDetailContainer.gameObject)
        {
            _uiJurisdictionList.verticalNormalizedPosition = normaledPosition.y;
            _uiPostList.horizontalNormalizedPosition = normaledPosition.x;
        }
    }
    #endregion
}
