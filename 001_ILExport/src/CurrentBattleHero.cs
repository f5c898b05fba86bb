/*
 * A marker for the current battle on the chapter map: it is placed on a battle point, or moved
 * from one point to the next with a tween that sends a command when it arrives.
 */
using Core;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 章节地图上当前战役的英雄标记：停在战斗点上，或从一场战斗走到下一场
/// </summary>
public class CurrentBattleHero : MonoBehaviour
{
    public bool Show
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// 停在战斗点上（按世界坐标，标记与战斗点不在同一父节点下）
    /// </summary>
    public void SetPosition(BattleMapItem item)
    {
        // Stops any running move tween first, so the marker is not pulled away from the point it
        // was just set on.
        transform.DOKill();
        transform.position = item.transform.position;
    }

    /// <summary>
    /// 从 from 移动到 to，用时 time 秒，到达后发出 ChapterMoveOver
    /// </summary>
    public void Move(BattleMapItem from, BattleMapItem to, float time)
    {
        Show = true;
        SetPosition(from);
        // The command is sent only when the tween completes. If SetPosition kills the tween first,
        // its complete callback does not run and no command is sent.
        transform.DOMove(to.transform.position, time).OnComplete(() =>
        {
            CMDCenter.DispatchCmd(CMDDef.ChapterMoveOver);
        });
    }
}
