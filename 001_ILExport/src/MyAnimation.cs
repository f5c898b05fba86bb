/*
 * Gives each clip of the object's Animator start and end animation events that call back into this
 * component, and passes them on to subscribers with the clip name. Awake has to run before the
 * clips play. Subclasses override the two handlers to react to clip boundaries.
 */
using UnityEngine;

public class MyAnimation : MonoBehaviour
{
    protected Animator _animator;
    protected System.Action<MyAnimation, string> _onAnimationStart;
    protected System.Action<MyAnimation, string> _onAnimationEnd;
    public event System.Action<MyAnimation, string> OnAnimationStartEvent
    {
        // Removing before adding keeps one delegate from being subscribed twice.
        add
        {
            _onAnimationStart -= value;
            _onAnimationStart += value;
        }
        remove { _onAnimationStart -= value; }
    }

    public event System.Action<MyAnimation, string> OnAnimationEndEvent
    {
        add
        {
            _onAnimationEnd -= value;
            _onAnimationEnd += value;
        }
        remove { _onAnimationEnd -= value; }
    }


    protected virtual void Awake()
    {
        _animator = GetComponent<Animator>();

        AnimationClip[] clips = _animator.runtimeAnimatorController.animationClips;
        for (int i = 0, e = clips.Length; i < e; i++)
        {
            AnimationClip clip = clips[i];
            // Clips that already carry events, including ones added here before, are skipped so
            // they are not doubled, and such clips get no start or end events.
            if (clip.events.Length == 0)
            {
                clip.AddEvent(new AnimationEvent() { stringParameter = clip.name, functionName = "OnAnimationStart", time = 0 });
                clip.AddEvent(new AnimationEvent() { stringParameter = clip.name, functionName = "OnAnimationEnd", time = clip.length });
            }
        }
    }

    protected virtual void OnAnimationStart(string animationName)
    {
        _onAnimationStart?.Invoke(this, animationName);
    }

    protected virtual void OnAnimationEnd(string animationName)
    {
        _onAnimationEnd?.Invoke(this, animationName);
    }
}
