/*
 * Singleton that sends the player to a map coordinate or back to the main scene, and clamps
 * positions to the 600 by 600 server grid. The EnterMap overloads record a target, a jump flag and
 * an NPC-hint flag, then share one routine. That routine either centers the already open battle
 * map or starts loading it. The recorded target stays readable through IsJunpPosition and Vector
 * until Clear resets the jump flag.
 */
using UnityEngine;

/// <summary>
/// 地图管理器
/// </summary>
public class MapManager
{
    private static MapManager instance;
    public const float panel_width = 60;
    public const float panel_height = 60;
    public const byte panel_x_count = 3;
    public const byte panel_y_count =3;
    public const byte cell_width = 5;
    public const byte cell_height = 5;
    /// <summary>
    /// Matches panel size divided by cell size: 60 / 5 = 12.
    /// </summary>
    public const short cellData_x_count =12;
    public const short cellData_y_count =12;
    /// <summary>
    /// Valid coordinates run from 0 to 599 on each axis.
    /// </summary>
    public const short maxPoint_X = 600;
    public const short maxPoint_Y = 600;

    private bool isHint_Npc = false;
    private bool isJunpPosition = false;
    private Vector2 vector=Vector2.zero;

    public bool IsJunpPosition
    {
        get
        {
            return isJunpPosition;
        }
    }

    public Vector2 Vector
    {
        get
        {
            return vector;
        }
    }

    public static MapManager Instance
    {
        get
        {
            // Created lazily on first access.
            if (instance == null)
            {
                instance = new MapManager();
            }
            return instance;
        }
    }

    public bool IsHint_Npc
    {
        get
        {
            return isHint_Npc;
        }
    }

    public void EnterMap(int x, int y, bool isHint = false)
    {
        // Records the jump before delegating, so the parameterless EnterMap sees it.
        isJunpPosition = true;
        vector.x = x;
        vector.y = y;
        isHint_Npc = isHint;
        EnterMap();
    }

    public void EnterMap(Vector2 v, bool isHint = false)
    {
        isJunpPosition = true;
        isHint_Npc = isHint;
        vector = v;
        EnterMap();
    }

    /// <summary>
    /// 进入地图场景到某一点
    /// </summary>
    public void EnterMap()
    {
        // When the battle map is already open, it recenters at once and optionally dispatches
        // "Hint_Npc" with integer coordinates. Otherwise it only loads the scene and leaves the
        // stored target in place. Calling this without arguments reuses whatever target was stored
        // last.
        if (UIManager.Instance.CurrentSceneName == SCENE_DEF.BattleMapScene)
        {
            if (isJunpPosition)
            {
                MapWorldScene.Instance.SetCenterPoint(vector);
                if(isHint_Npc)
                {
                    Core.CMDCenter.DispatchCmd("Hint_Npc", (int)vector.x, (int)vector.y);
                }
            }
        }
        else
        {
            CloudLoadResourcesManager.Instance.GotoAndLoadScene(SCENE_DEF.BattleMapScene, 1, null);
        }
    }

    /// <summary>
    /// 回到内城
    /// </summary>
    /// <param name="delayTime">延迟时间(毫秒)</param>
    public void GoToMainScene(int delayTime = 0, params System.Object[] args)
    {
        // The mask is shown immediately, even when the scene change is delayed.
        HeroInfoMask.Show();

        if (delayTime > 0)
        {
            // The delay is in milliseconds, and args are passed unchanged to GotoScene.
            Core.TimerManager.AddTimer(delayTime, (delay) =>
            {
                UIManager.Instance.GotoScene(SCENE_DEF.MainScene, args);
            }, true, false);
        }
        else
        {
            UIManager.Instance.GotoScene(SCENE_DEF.MainScene, args);
        }
    }

    public bool IsInRange(int x, int y)
    {
        if (x < 0 || x >= MapManager.maxPoint_X
            || y < 0 || y >= MapManager.maxPoint_Y) { return false; }
        return true;
    }

    /// <summary>
    /// 越出服务端的范围，会越界
    /// </summary>
    public static void CutOutGamePosition(ref Vector2Int gamePositon)
    {
        // Clamps each axis into 0..599. For example, (-5, 700) becomes (0, 599). It is passed by
        // ref because Vector2Int is a struct.
        gamePositon.x = (gamePositon.x < 0) ? 0 : gamePositon.x;
        gamePositon.y = (gamePositon.y < 0) ? 0 : gamePositon.y;
        gamePositon.x = (gamePositon.x > maxPoint_X - 1) ? maxPoint_X - 1 : gamePositon.x;
        gamePositon.y = (gamePositon.y > maxPoint_Y - 1) ? maxPoint_Y - 1 : gamePositon.y;
    }

    /// <summary>
    /// 越出服务端的范围，会越界
    /// </summary>
    public static void CutOutGamePosition(GamePosition gamePositon)
    {
        // Same clamp, written back through the X and Y setters of the passed instance.
        gamePositon.X = (gamePositon.X < 0) ? 0 : gamePositon.X;
        gamePositon.Y = (gamePositon.Y < 0) ? 0 : gamePositon.Y;
        gamePositon.X = (gamePositon.X > maxPoint_X - 1) ? maxPoint_X - 1 : gamePositon.X;
        gamePositon.Y = (gamePositon.Y > maxPoint_Y - 1) ? maxPoint_Y - 1 : gamePositon.Y;
    }

    public void Clear()
    {
        // Only the jump flag is reset. The stored vector and the hint flag keep their last values.
        isJunpPosition = false;
    }
}
