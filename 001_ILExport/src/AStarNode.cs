/// <summary>
/// A star节点基础类
/// </summary>
public class AStarNode : IHeapNode
{
    protected int x;
    protected int y;

    protected float g;
    protected bool walkAble;

    //由当前节点计算出来的耗损
    protected float gn;
    /// <summary>
    /// GetValue returns this field, so it is the key a BinaryHeap compares on when the node is
    /// stored there.
    /// </summary>
    protected float fn;
    protected AStarNode from;

    //堆索引
    protected int heapIndex;

    #region 属性
    public int X
    {
        get
        {
            return x;
        }

        set
        {
            x = value;
        }
    }

    public int Y
    {
        get
        {
            return y;
        }

        set
        {
            y = value;
        }
    }

    public virtual float G
    {
        get
        {
            return g;
        }

        set
        {
            g = value;
        }
    }

    public virtual float Gn
    {
        get
        {
            return gn;
        }

        set
        {
            gn = value;
        }
    }

    public virtual float Fn
    {
        get
        {
            return fn;
        }

        set
        {
            fn = value;
        }
    }

    public virtual AStarNode From
    {
        get
        {
            return from;
        }

        set
        {
            from = value;
        }
    }

    public virtual bool WalkAble
    {
        get
        {
            return walkAble;
        }

        set
        {
            walkAble = value;
        }
    }
    #endregion

    /// <summary>
    /// A new node starts walkable. g, gn and fn start at 0 and from starts as null until they are
    /// set.
    /// </summary>
    public AStarNode(int x, int y)
    {
        walkAble = true;
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// The heap index is the node's slot in BinaryHeap's list. The heap rewrites it on every Add,
    /// Pop step and swap, so it is only meaningful while the node is in a heap. A node taken out by
    /// Pop keeps its last index.
    /// </summary>
    public int GetIndex()
    {
        return heapIndex;
    }

    public float GetValue()
    {
        return fn;
    }

    public void SetIndex(int value)
    {
        heapIndex = value;
    }
}
