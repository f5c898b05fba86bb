/*
 * A binary heap that keeps nodes in a preallocated list. The parent of slot i is (i - 1) >> 1, and
 * its children are 2i + 1 and 2i + 2. Each node stores its own slot through SetIndex, and swaps
 * keep these indices in step with the list. Add appends at slot len and sifts up. Pop moves the
 * last node to the root and sifts down. The supplied compare decides which node sits higher.
 */
using System.Collections.Generic;

/// <summary>
/// 对数堆,有序二叉树，越小越靠近上面
///     0
///  1      2
/// 3 4   5  6
/// </summary>
public sealed class BinaryHeap
{
    /// <summary>
    /// compare(src, target) returns true when src should sit above target. ReorderUpwards swaps a
    /// node with its parent when compare(node, parent) is true.
    /// </summary>
    public delegate bool HeapCompareDelegate(IHeapNode src, IHeapNode target);

    public const int DefaultCapacity = 5000;
    List<IHeapNode> tree;

    int len;
    int capacity;

    HeapCompareDelegate compare;

    public BinaryHeap(HeapCompareDelegate compare, int capacity = DefaultCapacity)
    {
        this.compare = compare;
        this.capacity = capacity;
        // The list is filled with capacity null slots, so tree[len] can be assigned directly. A
        // null slot also marks where the heap ends.
        tree = new List<IHeapNode>(new IHeapNode[capacity]);
    }

    public BinaryHeap(List<IHeapNode> datas, HeapCompareDelegate compare, int capacity = DefaultCapacity) : this(compare, capacity)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            Add(datas[i]);
        }
    }

    public int Len
    {
        get { return len; }
    }

    public int Capacity
    {
        get
        {
            return capacity;
        }

        set
        {
            //只允许动态扩大，不允许动态缩小
            if (value > capacity)
            {
                // Growth appends null slots at the end, so existing nodes keep their positions and
                // indices.
                tree.AddRange(new IHeapNode[value - capacity]);
                capacity = value;
            }
            else
            {
                UnityEngine.Debug.Log("堆容量只能动态扩大，不能动态缩小");
            }
        }
    }

    public HeapCompareDelegate Compare
    {
        get
        {
            return compare;
        }

        set
        {
            compare = value;
        }
    }

    public IHeapNode GetIndex(int index)
    {
        return tree[index];
    }

    public void Add(IHeapNode data)
    {
        tree[len] = data;
        data.SetIndex(len);
        len++;

        // Growth is checked after len is incremented. With capacity 5000, reaching len 5000 sets
        // capacity to 5000 + 1666 = 6666, so the next Add's tree[len] stays in range.
        if (len >= capacity)
        {
            Capacity = capacity + (int)(capacity / 3);
        }


        if (len <= 1) return;

        //向上调整
        ReorderUpwards(len - 1);
    }

    public IHeapNode Pop()
    {
        if (len == 0)
        {
            return null;
        }
        IHeapNode head = tree[0];
        tree[0] = null;
        len--;
        if (len == 0)
        {
            return head;
        }

        // The last node moves to the root, and its old slot is nulled so the sift-down sees it as
        // empty. With [a, b, c], Pop returns a, leaves [c, b, null] and then reorders from slot 0.
        tree[0] = tree[len];
        tree[0].SetIndex(0);
        tree[len] = null;
        ReorderDownwards(0);
        return head;
    }

    //调整所在的数列使之符合最小堆性质
    public void ReorderUpwards(int index)
    {
        IHeapNode node = tree[index];
        // Add only calls this with an index of at least 1, so the first parent lookup stays in
        // range.
        IHeapNode parent = tree[(index - 1) >> 1];
        while (parent != null)
        {
            if (compare(node, parent))
            {
                //node值与parent形成逆序,交互
                SwapIndex(node, parent);
            }
            else
            {
                break;
            }
            // After a swap the node holds its parent's old slot, and the next parent is computed
            // from there. From slot 4 the node rises to 1, then to 0. Then (0 - 1) >> 1 gives -1
            // and the loop ends.
            index = (node.GetIndex() - 1) >> 1;

            if (index < 0)
            {
                break;
            }
            else
            {
                parent = tree[index];
            }
        }
    }

    public void ReorderDownwards(int index)
    {
        IHeapNode node = tree[index];
        IHeapNode left = null;
        IHeapNode right = null;
        while (true)
        {
            // The index is re-read each pass because SwapIndex has moved the node.
            index = node.GetIndex();
            int leftIndex = (index << 1) + 1;
            int rightIndex = (index << 1) + 2;
            left = leftIndex < tree.Count ? tree[leftIndex] : null;          //左子树
            right = rightIndex < tree.Count ? tree[rightIndex] : null;       //右子树


            // The right child is chosen only when it exists and compare prefers it over the left.
            // The node stops once it beats the chosen child.
            if (right != null && compare(right, left))
            {
                if (compare(node, right))
                {
                    break;
                }
                else
                {
                    SwapIndex(node, right);
                }
            }
            else if (left != null && compare(left, node))
            {
                SwapIndex(node, left);
            }
            else
            {
                break;
            }
        }
    }

    //清楚堆中所有信息
    public void Clear()
    {
        // Only slots below len are nulled. Capacity and the list size stay the same.
        for (int i = 0; i < len; i++)
        {
            tree[i] = null;
        }
        len = 0;
    }


    /// <summary>
    /// Tracing a at slot 4 and b at slot 1: temp is 4, a gets index 1 and b gets index 4. Then
    /// tree[4] is set to b and tree[1] to a.
    /// </summary>
    void SwapIndex(IHeapNode a, IHeapNode b)
    {
        int temp = a.GetIndex();
        a.SetIndex(b.GetIndex());
        b.SetIndex(temp);

        tree[temp] = b;
        tree[a.GetIndex()] = a;
    }
}
