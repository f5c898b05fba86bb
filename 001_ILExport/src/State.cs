/*
 * Server state stored as integer keys mapped to integer values, where a missing key reads as 0.
 * BytesRead replaces every entry from the stream. Subclasses override the virtual setters and
 * Clear.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 服务器的状态类
/// </summary>
public class State
{
    private Dictionary<int, int> state;

    public State(int defaultLen = 10)
    {
        this.state = new Dictionary<int, int>(defaultLen);
    }

    /// <summary>
    /// 获取状态
    /// </summary>
    public virtual int GetState(int key)
    {
        if (this.state.ContainsKey(key))
        {
            return this.state[key];
        }
        // Callers cannot tell an absent key from a stored 0.
        return 0;
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    public virtual void SetState(int key, int value)
    {
        if (this.state.ContainsKey(key))
        {
            this.state[key] = value;
        }
        else
        {
            this.state.Add(key, value);
        }
    }

    /// <summary>
    /// 清除某个key
    /// </summary>
    public virtual void ClearKey(int key)
    {
        // Removing an absent key is a no-op here.
        if (this.state.ContainsKey(key))
        {
            this.state.Remove(key);
        }
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public virtual void Clear()
    {
        this.state.Clear();
    }

    /// <summary>
    /// 解析状态
    /// </summary>
    public virtual void BytesRead(ByteArray data)
    {
        // Clear is virtual, so a subclass's override also runs before the new values are read.
        this.Clear();
        int num = (int)data.ReadInt16();
        // The loop steps by two per pair, so a count of 6 reads three pairs of a 16-bit key and a
        // 32-bit value. Dictionary.Add throws if a key repeats.
        for (int i = 0; i < num; i += 2)
        {
            this.state.Add((int)data.ReadInt16(), data.ReadInt32());
        }
    }
}
