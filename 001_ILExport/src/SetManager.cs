/*
 * Sound settings kept as bits of player state 110: bit 1 is background music and bit 2 is skill
 * sound effects.
 */
using UnityEngine;

public class SetManager
{
    private int setData;
    private bool isChange;

    /// <summary>
    /// 获取设置数据 1主背景乐 2技能音效
    /// </summary>
    public int GetSetData()
    {
        // Once ChangeSetData has run, the stored value is returned from then on in place of the
        // player state.
        if (isChange)
        {
            return setData;
        }
        {
            setData = Player.Instance.MainState.GetState(110);
            return setData;
        }
    }

    /// <summary>
    /// 改变设置数据
    /// </summary>
    public void ChangeSetData(int data)
    {
        setData = data;
        isChange = true;
    }

    /// <summary>
    /// 获取主背景音是否开启
    /// </summary>
    public bool IsOpenMainMusic()
    {
        // Reads player state directly, so a value set only through ChangeSetData does not change
        // this result.
        return (Player.Instance.MainState.GetState(110) & 1) == 1;
    }

    /// <summary>
    /// 是否开启音效
    /// </summary>
    public bool IsOpenMusicEff()
    {
        return (Player.Instance.MainState.GetState(110) & 2) == 2;
    }
}
