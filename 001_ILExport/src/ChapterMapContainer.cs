/*
 * Shows a chapter map as tiles under one content rect that is panned by dragging and by moving the
 * hero, and zoomed through scaleListener by wheel or pinch. In game mode a click asks the map for
 * a path on a grid four times finer than the tiles, and the hero walks it. The walk callback keeps
 * the view on the hero, and on arrival it saves the position and may open the mission dialog. The
 * editor mode shares the same tile dictionary but turns clicks into terrain edits, so editorMap
 * being non-null switches off the mission guide and the pathfinding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 帷幄地图容器：摆放地形砖、英雄和任务指引，拖动浏览、缩放；点击地图让英雄寻路过去，
/// 走到当前任务的 NPC 旁打开任务对话。编辑器模式下点击改地形
/// </summary>
public class ChapterMapContainer : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler
{
    /// <summary>
    /// 无效位置
    /// </summary>
    public static readonly Vector2Int Nul = new Vector2Int(-1, -1);

    /// <summary>
    /// 缩放事件，参数大于 0 为放大
    /// </summary>
    public System.Action<float> scaleListener;

    [SerializeField]
    protected RectTransform m_content;   // 地形砖父节点（左下为原点）
    [SerializeField]
    protected ChapterHeroItem m_hero;    // 英雄
    [SerializeField]
    protected RectTransform m_guideItem; // 当前任务指引

    private ChapterMap map;
    private ChapterMapEditor editorMap;
    /// <summary>
    /// Tiles shown in the scene, keyed by tile index. SetItem reuses an entry and ShowMap clears
    /// them all.
    /// </summary>
    private Dictionary<Vector2Int, ChapterItem> items = new Dictionary<Vector2Int, ChapterItem>();
    /// <summary>
    /// Cleared on pointer down and set when a drag begins, so releasing after a drag is not taken
    /// as a click.
    /// </summary>
    private bool dragged = false;
    private float lastTouchDistance = 0;

    private void Awake()
    {
        // 内容以容器中心为锚点，anchoredPosition = -p 即把内容上的 p 点放到容器中心
        m_content.anchorMin = m_content.anchorMax = new Vector2(0.5f, 0.5f);
        m_content.pivot = Vector2.zero;
        m_hero.ActiveListener = HeroActiveHandler;
    }

    private void Update()
    {
        if (scaleListener == null)
        {
            return;
        }

        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel != 0)
        {
            // The wheel axis is a small fraction, so it is scaled up to be in the range of pinch
            // deltas in pixels.
            scaleListener(wheel * 1000);
        }

        if (Input.touchCount == 2)
        {
            float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            if (lastTouchDistance > 0)
            {
                // When the fingers spread from 200 to 230 apart, the listener gets +30, which is a
                // zoom in.
                scaleListener(distance - lastTouchDistance);
            }
            lastTouchDistance = distance;
        }
        else
        {
            // Clearing the distance makes the first frame of a new pinch only record a spacing,
            // instead of jumping by the gap since the last pinch.
            lastTouchDistance = 0;
        }
    }

    /// <summary>
    /// 显示地图（游戏模式）
    /// </summary>
    public void SetMap(ChapterMap map)
    {
        // This is cleared first, because GetMissionNpcIndex treats any editor map as having no
        // mission.
        editorMap = null;
        map.InitAstar();
        ShowMap(map);
        m_hero.gameObject.SetActive(true);
        (m_hero.transform as RectTransform).anchoredPosition = ChapterAStarNode.GetPostion(ChapterMapManager.Instance.GetHeroLocation(map));
        UpdateGuideItem();
        ScrollToCurrentMissionPoint();
    }

    /// <summary>
    /// 当前任务在本地图上的 NPC 位置处显示指引，没有则隐藏
    /// </summary>
    public void UpdateGuideItem()
    {
        Vector2Int index = GetMissionNpcIndex();
        m_guideItem.gameObject.SetActive(index != Nul);
        if (index != Nul)
        {
            m_guideItem.SetParent(m_content, false);
            m_guideItem.SetAsLastSibling();
            m_guideItem.anchoredPosition = GetTileCenter(index);
        }
    }

    /// <summary>
    /// 把当前任务的 NPC 移到视野中心，没有则移到英雄处
    /// </summary>
    public void ScrollToCurrentMissionPoint()
    {
        if (map == null)
        {
            return;
        }
        Vector2Int index = GetMissionNpcIndex();
        if (index != Nul)
        {
            // Because the pivot is at the content's corner and its anchor is at the container's
            // centre, this puts the NPC tile in the centre of the view.
            m_content.anchoredPosition = -GetTileCenter(index);
        }
        else
        {
            m_content.anchoredPosition = -(m_hero.transform as RectTransform).anchoredPosition;
        }
    }

    #region 编辑器

    public void EditorSetMap(ChapterMapEditor map)
    {
        editorMap = map;
        ShowMap(map);
        m_hero.gameObject.SetActive(false);
        m_guideItem.gameObject.SetActive(false);
        // The editor opens centred on the map's entry tile. The hero and guide are hidden because
        // they only belong to game mode.
        m_content.anchoredPosition = -GetTileCenter(new Vector2Int(map.EnterX, map.EnterY));
    }

    public void EditorSetSize(int width, int height)
    {
        editorMap.Width = width;
        editorMap.Height = height;
        ShowMap(editorMap);
    }

    public void EditorSetEnterPoint(int x, int y)
    {
        editorMap.EnterX = x;
        editorMap.EnterY = y;
        m_content.anchoredPosition = -GetTileCenter(new Vector2Int(x, y));
    }

    public void EditorRandomTree(int percent)
    {
        editorMap.RandomTree(percent);
        ShowMap(editorMap);
    }

    /// <summary>
    /// 只移除场景里该位置的地形砖，不改数据
    /// </summary>
    public void EditorRemoveTerrain(Vector2Int index)
    {
        ChapterItem item;
        if (items.TryGetValue(index, out item))
        {
            items.Remove(index);
            item.transform.SetParent(null);
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// 选中了地形单元则放置；否则点 NPC 砖编辑其 ID，点其他砖移除
    /// </summary>
    private void EditorClick(Vector2Int index, Vector2 screenPos)
    {
        // Clicks outside the map, including the -1 indexes that FloorToInt gives for points left
        // of or below the content, are ignored.
        if (index.x < 0 || index.x >= editorMap.Width || index.y < 0 || index.y >= editorMap.Height)
        {
            return;
        }

        ChapterEditorButton select = ChapterEditorTool.Instance.Select;
        if (select != null && select.Data != null)
        {
            // Placing a unit can change several tiles, so each changed data entry is shown or
            // replaced.
            List<ChapterItemData> terrains = editorMap.AddTerrainUnit(index, select.Data);
            if (terrains != null)
            {
                for (int i = 0; i < terrains.Count; i++)
                {
                    SetItem(terrains[i]);
                }
            }
            return;
        }

        ChapterItemData data = editorMap.Datas[index.y][index.x];
        if (data != null && data.type == ChapterItemData.TYPE_NPC)
        {
            ChapterEditorTool.Instance.ShowIDPanel(data, screenPos);
            return;
        }

        // In each record entry, a null value means the tile was only removed, and a non-null value
        // is a tile to show in its place.
        Dictionary<Vector2Int, ChapterItemData> record = editorMap.RemoveTerrain(index);
        if (record != null)
        {
            foreach (var kvp in record)
            {
                EditorRemoveTerrain(kvp.Key);
                if (kvp.Value != null)
                {
                    SetItem(kvp.Value);
                }
            }
        }
    }

    #endregion

    public void OnPointerDown(PointerEventData eventData)
    {
        dragged = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragged = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Dragging is ignored during a multi-touch gesture, so a pinch zooms without also panning.
        if (Input.touchCount > 1)
        {
            return;
        }
        // The content moves by the pointer delta, so the map follows the finger.
        m_content.anchoredPosition += eventData.delta;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (dragged || map == null)
        {
            return;
        }

        Vector2 local;
        // The point is local to the content, and because its pivot is zero, (0,0) is the map's
        // bottom-left corner.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_content, eventData.position, eventData.pressEventCamera, out local);
        if (editorMap != null)
        {
            EditorClick(new Vector2Int(Mathf.FloorToInt(local.x / ChapterItem.Width), Mathf.FloorToInt(local.y / ChapterItem.Height)), eventData.position);
            return;
        }

        // 寻路按 A* 格（每块地形砖 4x4 格）
        Vector2Int end = ChapterAStarNode.CalculatIndex(local);
        // The negative checks are needed because CalculatIndex truncates toward zero, so a point
        // just left of or below the map would otherwise map to cell 0.
        if (local.x < 0 || local.y < 0 || end.x >= map.Width * 4 || end.y >= map.Height * 4)
        {
            return;
        }
        Vector2Int start = ChapterAStarNode.CalculatIndex((m_hero.transform as RectTransform).anchoredPosition);
        // A null path leaves the hero on its current walk. A found path stops that walk and starts
        // the new one.
        List<AStarNode> path = map.GetPath(start, end);
        if (path != null)
        {
            m_hero.StopWalk();
            m_hero.SetRoadPath(path);
        }
    }

    /// <summary>
    /// 行走时视野跟随英雄；到达后记下位置，停在当前任务的 NPC 旁则打开任务对话
    /// </summary>
    private void HeroActiveHandler(byte type, Vector2 step)
    {
        if (type == ChapterHeroItem.TYPE_WALK || type == ChapterHeroItem.TYPE_WALK_TURN)
        {
            // The content moves opposite to the hero's step, so the hero stays at the same place
            // on screen while it walks.
            m_content.anchoredPosition -= step;
        }
        else if (type == ChapterHeroItem.TYPE_ARRIVE)
        {
            Vector2Int index = ChapterAStarNode.CalculatIndex((m_hero.transform as RectTransform).anchoredPosition);
            // The saved cell is what SetMap uses to place the hero the next time the map opens.
            ChapterMapManager.Instance.SaveHeroLocation(map.Sid, index);

            ChapterMission mission = Player.Instance.ChapterMission.CurrentMission;
            int npc = map.GetHeroAroundNPC(index);
            // The dialog opens only when there is a current mission, an NPC next to the hero (a
            // non-zero id), and that NPC belongs to the mission.
            if (mission != null && npc != 0 && mission.IsRelationNPC(npc))
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterSessionWindow, mission);
            }
        }
    }

    private void ShowMap(ChapterMap map)
    {
        this.map = map;
        foreach (var item in items.Values)
        {
            // Destroy takes effect later in the frame, so the tile is detached first to drop it
            // from the content at once.
            item.transform.SetParent(null);
            Destroy(item.gameObject);
        }
        items.Clear();

        m_content.sizeDelta = new Vector2(map.Width * ChapterItem.Width, map.Height * ChapterItem.Height);
        var datas = map.Datas;
        // Rows are indexed by y and columns by x, and null entries are empty cells that get no
        // tile.
        for (int i = 0; i < datas.Count; i++)
        {
            for (int j = 0; j < datas[i].Count; j++)
            {
                if (datas[i][j] != null)
                {
                    SetItem(datas[i][j]);
                }
            }
        }
        // The hero goes back under the content as the last child, so it is drawn above the new
        // tiles.
        m_hero.transform.SetParent(m_content, false);
        m_hero.transform.SetAsLastSibling();
    }

    /// <summary>
    /// 在 data.Index 处显示（或替换）地形砖
    /// </summary>
    private void SetItem(ChapterItemData data)
    {
        ChapterItem item;
        if (!items.TryGetValue(data.Index, out item))
        {
            item = ChapterItem.Create(m_content);
            items.Add(data.Index, item);
        }
        item.Data = data;
    }

    private Vector2Int GetMissionNpcIndex()
    {
        ChapterMission mission = Player.Instance.ChapterMission.CurrentMission;
        if (map == null || editorMap != null || mission == null || mission.chapter != map.Sid)
        {
            return Nul;
        }
        return map.GetNpcIndex(mission.GetNPCID());
    }

    private static Vector2 GetTileCenter(Vector2Int index)
    {
        // Returns the tile's centre in content space, so index (2,1) is at two and a half tile
        // widths across and one and a half tile heights up.
        return new Vector2(index.x * ChapterItem.Width + ChapterItem.Width / 2, index.y * ChapterItem.Height + ChapterItem.Height / 2);
    }
}
