/*
 * Drives one cup's Animator through its integer "Status" parameter (0 reset, 1 show, 2 fallen, 3
 * result) and reports finished clips through a single callback. Each completion method passes this
 * cup's serialized index and one of the event-name constants to AnimaHandler. The show and result
 * completions then reset Status to 0.
 */
using UnityEngine;
using Core;
using System;



public class CupAnimaEvent : MonoBehaviour
{

    public const string EVENT_SHOWCOMPLETE = "EVENT_SHOWCOMPLETE";
    public const string EVENT_FALLENCOMPLETE = "EVENT_FALLENCOMPLETE";
    public const string EVENT_SHOWRESULTCOMPLETE = "EVENT_SHOWRESULTCOMPLETE";

    [SerializeField]
    private Animator control = null;
    public Animator Control {
        get { return control; }
    }

    /// <summary>
    /// Cup number set in the inspector. Every completion report carries it, widened to int, so one
    /// listener can serve several cups.
    /// </summary>
    [SerializeField]
    protected byte index;
    private Action<int, string> animaHandler;
    /// <summary>
    /// 动画播放结束
    /// </summary>
    public System.Action<int, string> AnimaHandler
    {
        get { return this.animaHandler; }
        set { this.animaHandler = value; }
    }


    /// <summary>
    /// 恢复初始状态
    /// </summary>
    public void ToStartBack() {
        control.SetInteger("Status", 0);
    }

    /// <summary>
    /// 播放揭晓动画
    /// </summary>
    public void PlayShow() {
        control.SetInteger("Status", 1);
    }

    /// <summary>
    /// 播放掉落动画
    /// </summary>
    public void PlayFallen() {
        control.SetInteger("Status", 2);

    }

    /// <summary>
    /// 播放揭晓结果动画
    /// </summary>
    public void PlayResult() {
        control.SetInteger("Status", 3);
    }

    /// <summary>
    /// 播放揭晓动画完成回调
    /// </summary>
    public void ShowCompleteHandler()
    {
        if(AnimaHandler != null) { AnimaHandler(index, EVENT_SHOWCOMPLETE);
        }
        ToStartBack();
    }

    /// <summary>
    /// 播放结果动画完成回调
    /// </summary>
    public void ShowResultCompleteHandler()
    {
        if (AnimaHandler != null){ AnimaHandler(index, EVENT_SHOWRESULTCOMPLETE);
        }
        ToStartBack();
    }

    /// <summary>
    /// 播放掉落动画完成回调
    /// </summary>
    public void FallenCompleteHandler()
    {
        // Unlike the other two completions, no reset follows, so the cup stays fallen until
        // ToStartBack runs.
        if (AnimaHandler != null){ AnimaHandler(index, EVENT_FALLENCOMPLETE);}
    }

}
