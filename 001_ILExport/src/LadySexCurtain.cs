using UnityEngine;
using Core;

/// <summary>
/// 约会的帘子：女公爵邸在约会后放出它，帘子合上再拉开，播完派发 Lady_Sex_Complete 后销毁
/// </summary>
public class LadySexCurtain : MonoBehaviour
{
    /// <summary>
    /// 帘子播放完成（动画事件）
    /// </summary>
    public void PlayCompleteHandler()
    {
        CMDCenter.DispatchCmd("Lady_Sex_Complete");
        Destroy(gameObject);
    }
}
