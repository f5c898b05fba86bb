/*
 * Chains animations into a sequence that can run in both directions. When one ends while playing
 * forward, it stops itself and starts each of its next animations at speed 1. When one starts
 * while playing backward, it stops itself and starts each of its previous animations at speed -1,
 * so a reversed chain unwinds toward its beginning.
 */
using UnityEngine;

public abstract class LinkedAnimation : MyAnimation
{
    [SerializeField]
    protected LinkedAnimation[] _prevAnimations;
    [SerializeField]
    protected LinkedAnimation[] _nextAnimations;

    public abstract void Play(float speed);
    public abstract void Stop();

    #region 属性
    public LinkedAnimation[] PrevAnimations
    {
        get
        {
            return _prevAnimations;
        }
    }
    public LinkedAnimation[] NextAnimations
    {
        get
        {
            return _nextAnimations;
        }
    }
    public virtual float Speed
    {
        get
        {
            // The sign of the animator speed decides direction: positive is forward and negative
            // is reverse.
            return _animator.speed;
        }
    }


    #endregion

    protected override void OnAnimationStart(string animationName)
    {
        base.OnAnimationStart(animationName);

        // 反向动画
        if (Speed < 0)
        {
            Stop();

            // 播放上一动画
            if (_prevAnimations != null)
            {
                foreach (LinkedAnimation i in _prevAnimations)
                {
                    // 速度设置为-1：上一动画反向播放开始
                    i.Play(-1);
                }
            }
        }
    }

    protected override void OnAnimationEnd(string animationName)
    {
        base.OnAnimationEnd(animationName);

        // 正向动画
        if (Speed > 0)
        {
            Stop();

            // 播放下一动画
            if (_nextAnimations != null)
            {
                foreach (LinkedAnimation i in _nextAnimations)
                {
                    // 速度设置为1：下一动画播放开始
                    i.Play(1);
                }
            }
        }
    }
}
