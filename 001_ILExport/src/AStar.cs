/*
 * Finds a path over a grid of AStarNode rows with A*, then offers two passes that thin the path
 * out. SetData stores the grid as datas[y][x] and sizes the heap, and SetHeuristic supplies the
 * remaining-cost estimate. SearchPath expands nodes from the heap, using searchDic for nodes
 * already queued and pathDic for nodes already popped, and returns the route end first.
 * OptimizePath keeps only the turns, and SmoothPath drops nodes that IsBarrier shows can be
 * skipped in a straight line; IsBarrier uses LxLTest for grid-line crossings. SetData must be
 * called before any search or path check.
 */
using System.Collections.Generic;


/// <summary>
/// 寻路AStar算法
/// </summary>
public class AStar
{
    /// <summary>
    /// Estimate of the remaining cost from a node to the goal; SearchPath adds it to Gn to form Fn.
    /// </summary>
    protected HeuristicDelegate heuristic;
    /// <summary>
    /// A node whose G equals this value may be searched and targeted even when WalkAble is false.
    /// It is -1 by default.
    /// </summary>
    protected int specG;
    protected bool is8direct;
    protected List<List<AStarNode>> datas;
    protected int width;
    protected int height;
    protected Dictionary<AStarNode, bool> searchDic;
    protected Dictionary<AStarNode, AStarNode> pathDic;
    protected BinaryHeap heap;

    /// <summary>
    /// 构造函数
    /// </summary>
    public AStar()
    {
        specG = -1;
        is8direct = true;
        datas = new List<List<AStarNode>>();
        searchDic = new Dictionary<AStarNode, bool>();
        pathDic = new Dictionary<AStarNode, AStarNode>();
        Init();
    }
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="d">阵列数据</param>
    /// <param name="func">启发函数</param>
    public AStar(List<List<AStarNode>> d, HeuristicDelegate func)
    {
        specG = -1;
        is8direct = true;
        datas = new List<List<AStarNode>>();
        searchDic = new Dictionary<AStarNode, bool>();
        pathDic = new Dictionary<AStarNode, AStarNode>();
        // Init must run before SetData, because SetData writes heap.Capacity.
        Init();
        SetData(d);
        SetHeuristic(func);
    }
    /// <summary>
    /// 初始化预留节点数
    /// </summary>
    protected virtual void Init()
    {
        // This starting size of 5000 is replaced by the cell count once SetData runs.
        heap = new BinaryHeap(CompareFunc, 5000);
    }

    /// <summary>
    /// 置居特殊的G值
    /// </summary>
    public int SpecG
    {
        set
        {
            specG = value;
        }
        get
        {
            return specG;
        }
    }
    /// <summary>
    /// 默认为8方搜索，否则为4方
    /// </summary>
    public bool Is8direct
    {
        get
        {
            return is8direct;
        }
        set
        {
            is8direct = value;
        }
    }

    /// <summary>
    /// 设置阵列
    /// </summary>
    public virtual void SetData(List<List<AStarNode>> d)
    {
        // Passing a different list empties the previously held list's contents before the new one
        // is stored.
        if (datas != d)
            datas.Clear();
        datas = d;
        // The outer list is indexed by row in GetNeighbors and IsBarrier (datas[y][x]), so height
        // is taken from its Count and width from the inner Count. d must be non-empty.
        height = d.Count;
        width = d[0].Count;
        // One heap slot per cell, so a 20 by 30 grid gives a capacity of 600.
        heap.Capacity = width * height;
    }
    /// <summary>
    /// 设置启发函数
    /// </summary>
    public virtual void SetHeuristic(HeuristicDelegate func)
    {
        heuristic = func;
    }

    /// <summary>
    /// Returns the nodes from endNode back to startNode, or null when the goal is blocked or the
    /// heap empties first. Each visited node's Gn, Fn and From fields are overwritten.
    /// </summary>
    public List<AStarNode> SearchPath(AStarNode startNode, AStarNode endNode)
    {
        //如果不是自由点，直接寻找失败
        if (!endNode.WalkAble && endNode.G != specG)
            return null;
        //清空之前的队列
        searchDic.Clear();
        pathDic.Clear();
        //用一个特殊值来表示自由值
        startNode.Gn = startNode.Fn = 0;
        // From pointing at itself marks the start, and the rebuild loop stops when it reaches
        // startNode.
        startNode.From = startNode;
        heap.Add(startNode);
        AStarNode tempNode = null, te = null;
        List<AStarNode> neighbors = new List<AStarNode>(is8direct ? 8 : 4);
        //外部函数返回的预估值
        float h = 0;
        float g = 0;

        bool isFind = false;
        //主相关
        while (heap.Len > 0)
        {
            // Each popped node is stored in pathDic with the parent it was reached from. This
            // closes the node, so a later cheaper route never rewrites it.
            tempNode = heap.Pop() as AStarNode;
            if (pathDic.ContainsKey(tempNode))
                pathDic[tempNode] = tempNode.From;
            else
                pathDic.Add(tempNode, tempNode.From);
            // The goal is accepted when it is popped, not when it is first queued.
            if (tempNode == endNode)
            {
                isFind = true;
                break;
            }
            GetNeighbors(tempNode, neighbors);
            for (int i = 0; i < neighbors.Count; i++)
            {
                te = neighbors[i];
                // Neighbours follow the same walkability rule as the goal: a blocked node passes
                // only when its G equals specG.
                if (!te.WalkAble && te.G != specG)
                    continue;
                h = heuristic(te, endNode);
                // te.G is the cost of stepping onto te. For example, Gn 4 plus G 1 gives g 5.
                g = tempNode.Gn + te.G;
                if (!searchDic.ContainsKey(te))
                {
                    te.Gn = g;
                    te.Fn = g + h;
                    te.From = tempNode;
                    searchDic.Add(te, true);
                    heap.Add(te);
                }
                else
                {
                    // A cheaper route to a node that is queued but not yet popped rewrites its
                    // costs and parent. The heap is then reordered upward from te.GetIndex(),
                    // since Fn has only fallen.
                    if (g < te.Gn && !pathDic.ContainsKey(te))
                    {
                        te.Gn = g;
                        te.Fn = g + h;
                        te.From = tempNode;
                        heap.ReorderUpwards(te.GetIndex());
                    }
                }
            }
        }
        // Nodes left in the heap are dropped, including after an early break at the goal, so the
        // next search starts empty.
        heap.Clear();

        if (!isFind)
            return null;

        //逆转求结果
        List<AStarNode> result = new List<AStarNode>();
        tempNode = endNode;
        // Follows the parents in pathDic, which gives a result list with the end first and the
        // start last.
        while (tempNode != startNode)
        {
            result.Add(tempNode);
            tempNode = pathDic[tempNode];
        }
        result.Add(startNode);
        return result;
    }

    /// <summary>
    /// 获取这个节点周围的节点
    /// </summary>
    void GetNeighbors(AStarNode node, List<AStarNode> outlist)
    {
        // Scans the 3 by 3 block around node, skipping the node itself, cells outside the grid
        // and, in 4-direction mode, the corners. For example, cell (0,0) in 8-direction mode
        // yields 3 neighbours.
        outlist.Clear();
        for (int y = node.Y - 1; y <= node.Y + 1; y++)
        {
            if (y < 0 || y >= height)
                continue;
            for (int x = node.X - 1; x <= node.X + 1; x++)
            {
                if (y == node.Y && x == node.X)
                    continue;
                if (!is8direct && (x != node.X && y != node.Y)) //不开启8方时只能前后左右
                    continue;
                if (x < 0 || x >= width)
                    continue;
                outlist.Add(datas[y][x]);
            }
        }
    }
    /// <summary>
    /// 比较函数
    /// </summary>
    bool CompareFunc(IHeapNode src, IHeapNode target)
    {
        // True when src's GetValue is the smaller one; BinaryHeap orders its nodes with this.
        return src.GetValue() < target.GetValue();
    }

    /// <summary>
    /// 优化路径，把拐弯少的路径过滤
    /// </summary>
    public List<AStarNode> OptimizePath(List<AStarNode> path)
    {
        // A path of two or fewer nodes has no turns to remove, so it is returned as it is.
        if (path.Count <= 2)
            return path;
        List<AStarNode> ret = new List<AStarNode>(path.Count) { path[0] };
        int tx = path[1].X - path[0].X;
        int ty = path[1].Y - path[0].Y;
        // Keeps path[i] only when the step leaving it differs from the step arriving. For example,
        // (0,0),(1,0),(2,0),(2,1) becomes (0,0),(2,0),(2,1).
        for (int i = 1; i < path.Count - 1; i++)
        {
            int nx = path[i + 1].X - path[i].X;
            int ny = path[i + 1].Y - path[i].Y;
            if (nx != tx || ny != ty)
            {
                tx = nx;
                ty = ny;
                ret.Add(path[i]);
            }
        }
        ret.Add(path[path.Count - 1]);
        return ret;
    }
    /// <summary>
    /// 拉直路径
    /// </summary>
    public void SmoothPath(List<AStarNode> path)
    {
        if (path.Count <= 2)
            return;

        // Works backward from the tail: it finds the earliest node with a clear line to the tail,
        // removes everything between, and makes that node the new tail. If none is found, the tail
        // steps back one. With 5 nodes and a clear line from 0 to 4, indices 1 to 3 are removed
        // and the loop ends.
        int tailIndex = path.Count - 1;
        while (true)
        {
            AStarNode target = path[tailIndex];
            if (tailIndex <= 1)
                return;
            bool removed = false;
            // i stops before tailIndex - 1 because the node just before the tail is already its
            // neighbour in the path.
            for (int i = 0; i < tailIndex - 1; i++)
            {
                if (!IsBarrier(path[i], target))
                {
                    path.RemoveRange(i + 1, tailIndex - i - 1);
                    tailIndex = i;
                    removed = true;
                    break;
                }
            }
            if (!removed)
                tailIndex--;
        }
    }
    /// <summary>
    /// True when the straight move between the two cells crosses an unwalkable cell. An unwalkable
    /// end cell always counts as a barrier, and orthogonal neighbours never do.
    /// </summary>
    public bool IsBarrier(AStarNode an, AStarNode bn)
    {
        if (!an.WalkAble || !bn.WalkAble)
            return true;
        int absx = UnityEngine.Mathf.Abs(an.X - bn.X);
        int absy = UnityEngine.Mathf.Abs(an.Y - bn.Y);
        if (absx + absy == 1)
            return false;

        // An exact diagonal in 8-direction mode only checks the cells lying on that diagonal
        // between the two ends.
        if (is8direct && absx == absy)
        {
            int dx = an.X < bn.X ? 1 : -1;
            int dy = an.Y < bn.Y ? 1 : -1;
            for (int i = 1; i < absy; i++)
            {
                if (!datas[an.Y + i * dy][an.X + i * dx].WalkAble)
                    return true;
            }
            return false;
        }
        else
        {
            int miny = an.Y;
            int maxy = bn.Y;
            if (miny > maxy)
            {
                // Swaps the values without a temporary: 5 and 2 become 7, then maxy becomes 5,
                // then miny becomes 2.
                miny += maxy;
                maxy = miny - maxy;
                miny -= maxy;
            }
            int minx = an.X;
            int maxx = bn.X;
            if (minx > maxx)
            {
                minx += maxx;
                maxx = minx - maxx;
                minx -= maxx;
            }
            // Walks the vertical grid lines crossed between the cell centres and finds the unit
            // edge the segment passes through on each, requiring the cells on both sides to be
            // walkable. From (0,0) to (2,1), line x=1 is hit at y 0.75, so cells [0][0] and [0][1]
            // are checked.
            if (absx > absy)
            {
                for (int x = minx + 1; x <= maxx; x++)
                {
                    for (int y = miny; y <= maxy; y++)
                    {
                        if (LxLTest(an.X + 0.5f, an.Y + 0.5f, bn.X + 0.5f, bn.Y + 0.5f, x, y, x, y + 1))
                        {
                            if (!datas[y][x - 1].WalkAble || !datas[y][x].WalkAble)
                                return true;
                            // Only one edge per grid line is checked; the break moves on to the
                            // next line.
                            break;
                        }
                    }
                }
            }
            else
            {
                // The same sweep runs across horizontal grid lines when the y distance is at least
                // the x distance.
                for (int y = miny + 1; y <= maxy; y++)
                {
                    for (int x = minx; x <= maxx; x++)
                    {
                        if (LxLTest(an.X + 0.5f, an.Y + 0.5f, bn.X + 0.5f, bn.Y + 0.5f, x, y, x + 1, y))
                        {
                            if (!datas[y - 1][x].WalkAble || !datas[y][x].WalkAble)
                                return true;
                            break;
                        }
                    }
                }
            }
            return false;
        }
    }
   /// <summary>
   /// Tests whether segments AB and CD cross. Each product of cross products checks that the ends
   /// of one segment lie on opposite sides of the other segment's line. A product of zero, where an
   /// end lies on the line, counts as a crossing.
   /// </summary>
   public static bool LxLTest(float ax, float ay, float bx, float by, float cx, float cy, float dx, float dy)
    {
        float delta = ax - bx;
        float delta2 = ay - by;
        if ((delta * (cy - ay) - delta2 * (cx - ax)) * (delta * (dy - ay) - delta2 * (dx - ax)) > 0)
            return false;
        delta = cx - dx;
        delta2 = cy - dy;
        if ((delta * (ay - cy) - delta2 * (ax - cx)) * (delta * (by - cy) - delta2 * (bx - cx)) > 0)
            return false;
        return true;
    }
    /// <summary>
    /// 启发函数
    /// </summary>
    public delegate float HeuristicDelegate(AStarNode a, AStarNode b);
}
