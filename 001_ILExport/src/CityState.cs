/*
 * Keeps integer state values keyed by integer id, with 0 standing in for any key not present.
 * SetState adds or overwrites a value, and BytesRead replaces the whole table from a binary
 * payload. A "MainStateUpdate" command is dispatched only when SetState adds a new key.
 */
using System.Collections.Generic;
using Core;

/// <summary>
/// 主城状态
/// </summary>
public class CityState
{
    /// <summary>
    /// 主城状态字典
    /// </summary>
    private Dictionary<int, int> cityState;

    /// <summary>
    /// 构造方法
    /// </summary>
    public CityState()
    {
        cityState = new Dictionary<int, int>();
    }
    /// <summary>
    /// 获取状态值
    /// </summary>
    /// <param name="key"></param>
    public int GetState(int key)
    {
        // A missing key yields 0, so callers can't tell an absent key from one stored as 0.
        if (cityState.ContainsKey(key))
        {
            return cityState[key];
        }
        else
            return 0;
    }

    /// <summary>
    /// 设置主城状态
    /// </summary>
    public void SetState(int key, int value)
    {
        if (cityState.ContainsKey(key))
        {
            cityState[key] = value;
        }
        else
        {
            cityState.Add(key, value);
            // Only a newly added key triggers the dispatch. Overwriting an existing key, ClearKey
            // and BytesRead all change state without notifying anyone.
            CMDCenter.DispatchCmd("MainStateUpdate", key);
        }
    }

    /// <summary>
    /// 根据类型清理状态
    /// </summary>
    public void ClearKey(int key)
    {
        if (cityState.ContainsKey(key))
        {
            cityState.Remove(key);
        }
    }

    public void BytesRead(ByteArray data)
    {
        cityState.Clear();
        // The count is an Int16, and each entry is an Int16 key followed by an Int32 value.
        // Because the loop steps by two, a length of 6 reads three pairs. A key repeated in the
        // payload makes Dictionary.Add throw.
        int length = data.ReadInt16();
        for (int i = 0; i < length; i += 2)
            cityState.Add(data.ReadInt16(), data.ReadInt32());
    }
}
