/*
 * Caches a unit's Animator and SplineMove, and feeds the spline speed into the animator's speed
 * parameter while a path tween exists.
 */
using UnityEngine;

public class SoldierAnimation : MonoBehaviour
{
    public Animator Animator { get { return _animator; } }
    public SWS.SplineMove SplineMove { get { return _splineMove; } }

    protected Animator _animator;
    protected SWS.SplineMove _splineMove;

    protected void Awake()
    {
        _animator = GetComponentInChildren<Animator>();
        _splineMove = GetComponent<SWS.SplineMove>();
    }

    protected void OnAnimatorMove()
    {
        // With no tween the unit is not following a path, so the parameter keeps its last value.
        if(SplineMove.tween != null)
        {
            _animator.SetFloat("speed", SplineMove.speed);
        }
    }
}
