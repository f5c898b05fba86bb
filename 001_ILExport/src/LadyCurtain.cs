/*
 * Drives the curtain's Animator from commands. The lock command sets Lock from its bool argument,
 * and the exchange command sets Exchange. The animation events then dispatch the exchange commands
 * that other components answer.
 */
using UnityEngine;
using Core;

/// <summary>
/// 女公爵的帘子：锁住的女公爵被它挡住（Lady_Enable_LockCurtain）；换装时合上，合上后派发
/// Lady_On_Exchange 换上新衣服，再拉开，拉开后派发 Lady_Complete_Exchange
/// </summary>
public class LadyCurtain : CmdComponent
{
    [SerializeField]
    private Animator anima = null;

    private void Start()
    {
        this.RegistCmd("Lady_Enable_LockCurtain");
        this.RegistCmd("Lady_Begain_Exchange");
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Lady_Enable_LockCurtain")
        {
            // args[0] must be a boxed bool; any other value makes the cast throw.
            anima.SetBool("Lock", (bool)args[0]);
        }
        else if (cmd == "Lady_Begain_Exchange")
        {
            anima.SetBool("Exchange", true);
        }
    }

    /// <summary>
    /// 帘子合上（动画事件）
    /// </summary>
    public void CloseCompleteHandler()
    {
        CMDCenter.DispatchCmd("Lady_On_Exchange");
    }

    /// <summary>
    /// 帘子重新拉开（动画事件）
    /// </summary>
    public void OpenCompleteHandler()
    {
        // Exchange is reset before the completion is announced, so a handler that begins another
        // exchange leaves the flag set.
        anima.SetBool("Exchange", false);
        CMDCenter.DispatchCmd("Lady_Complete_Exchange");
    }
}
