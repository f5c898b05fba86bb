/*
 * Holds the animator at speed zero for a serialized delay after Start, then restores speed 1
 * through a callback given to Repeat.
 */
using UnityEngine;

public class DelayAnimation : MyAnimation
{
    [SerializeField]
    protected float _delaySecondOfStart = 0;

    protected void Start()
    {
        if (Mathf.Abs(_delaySecondOfStart) > 1e-05f)
        {
            _animator.speed = 0;
            this.Repeat(_delaySecondOfStart, 1, (i) =>
            {
                _animator.speed = 1;
            });
        }
    }

    protected void OnEnable()
    {
        // Re-enabling while still paused resumes at once.
        if (Mathf.Abs(_animator.speed) <= 1e-05f)
        {
            _animator.speed = 1;
        }
    }
}
