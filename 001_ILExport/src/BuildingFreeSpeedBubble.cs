/*
 * A free-acceleration bubble that holds a build queue entry. A click sends
 * RqtAccelerateBuildByCoin only while a BuildInfo is set and its remaining time is no more than
 * the player's free build time; for example, 200 against 300 sends the request.
 */
using UnityEngine;

public class BuildingFreeSpeedBubble : MonoBehaviour
{

    private BuildingBuildInfo m_buildInfo;
    public BuildingBuildInfo BuildInfo
    {
        get { return m_buildInfo; }
        set { m_buildInfo = value; }
    }

    /// <summary>
    /// 在游戏场景中，点击 免费加速气泡 调用该方;
    /// </summary>
    public void OnClick()
    {
        if (BuildInfo != null && BuildInfo.GetRemainingtime() <= Player.Instance.GetFreeBuildTime())
        {
            new RqtAccelerateBuildByCoin(BuildInfo).Exec();
        }
    }
}
