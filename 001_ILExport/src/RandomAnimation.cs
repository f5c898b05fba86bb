/*
 * Loops clips with random pauses: each clip end stops the animator, and after a random wait in the
 * interval range it resumes at a random speed.
 */
using UnityEngine;

public class RandomAnimation : MyAnimation
{
    [SerializeField]
    protected float _minIntervalSecond = 1;
    [SerializeField]
    protected float _maxIntervalSecond = 4;
    [SerializeField]
    protected float _minPlaySpeed = 0.8f;
    [SerializeField]
    protected float _maxPlaySpeed = 1.2f;

    protected override void OnAnimationEnd(string animationName)
    {
        base.OnAnimationEnd(animationName);
        _animator.speed = 0;
        DelayPlay();
    }

    protected void DelayPlay()
    {
        this.Repeat(Random.Range(_minIntervalSecond, _maxIntervalSecond), 1, (i) =>
        {
            _animator.speed = Random.Range(_minPlaySpeed, _maxPlaySpeed);
        });
    }

    protected void OnEnable()
    {
        // Speed zero means a pause was pending when the object was disabled, so a new wait starts.
        if (Mathf.Abs(_animator.speed) <= 1e-05f)
            DelayPlay();
    }
}
