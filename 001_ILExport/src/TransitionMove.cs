/*
 * Slides a RectTransform between an entered and an exited anchored position for the inherited
 * view-state machine. JumpTo snaps to a state, TranTo tweens toward it at a speed set per 100
 * pixels, and Canel turns an unfinished move around; each stops the target's running tweens before
 * it acts. The shared _state passes through Entering or Exiting while a tween runs and reaches
 * Entered or Exited in the tween's completion, which is when _onComplete fires. An infinite
 * coordinate in a stored position leaves that axis where it is.
 */
using DG.Tweening;
using UnityEngine;

public class TransitionMove : ViewStateTransition
{
    [SerializeField]
    protected RectTransform _uiTarget;
    [SerializeField]
    [Header("每100像素移动所需的时间")]
    protected float _animationTimeOf100Pixel = 0.25f;
    [SerializeField]
    protected Vector2 _exitStatePosition;
    [SerializeField]
    protected Vector2 _enterStatePosition;

    public RectTransform UITarget
    {
        get
        {
            return _uiTarget;
        }
    }

    public Vector2 ExitStatePosition
    {
        get
        {
            return _exitStatePosition;
        }
    }

    public Vector2 EnterStatePosition
    {
        get
        {
            return _enterStatePosition;
        }
    }

    public float AnimationTimeOf100Pixel
    {
        get
        {
            return _animationTimeOf100Pixel;
        }
    }

    protected void Awake()
    {
       
        // && binds before ||, so this throws when either position has both axes infinite; a single
        // infinite axis is allowed.
        if (float.IsInfinity(_enterStatePosition.x) && float.IsInfinity(_enterStatePosition.y) ||
            float.IsInfinity(_exitStatePosition.x) && float.IsInfinity(_exitStatePosition.y))
        {
            throw new System.Exception();
        }

        // Falls back to this object's own RectTransform when none is assigned.
        if (_uiTarget == null)
        {
            _uiTarget = GetComponent<RectTransform>();
        }
    }

    /// <summary>
    /// Snaps without animation. A request for Entering or Exiting only sets _state and moves
    /// nothing. Always returns true.
    /// </summary>
    public override bool JumpTo(ViewState state)
    {
        if (state != _state)
        {
            // Kills running tweens without completing them, so a pending move's onComplete never
            // fires and cannot overwrite the state set here.
            _uiTarget.DOKill(false);
            _state = state;
            if (_state == ViewState.Entered)
            {
                if (float.IsInfinity(_enterStatePosition.x))
                {
                    _uiTarget.anchoredPosition = new Vector2(_uiTarget.anchoredPosition.x, _enterStatePosition.y);
                }
                else if (float.IsInfinity(_enterStatePosition.y))
                {
                    _uiTarget.anchoredPosition = new Vector2(_enterStatePosition.x, _uiTarget.anchoredPosition.y);
                }
                else
                {
                    _uiTarget.anchoredPosition = _enterStatePosition;
                }

                // _onComplete reports the transition that finished (Entering), not the resting
                // state.
                _onComplete?.Invoke(this, ViewState.Entering);
            }
            else if (_state == ViewState.Exited)
            {
                if (float.IsInfinity(_exitStatePosition.x))
                {
                    _uiTarget.anchoredPosition = new Vector2(_uiTarget.anchoredPosition.x, _exitStatePosition.y);
                }
                else if (float.IsInfinity(_exitStatePosition.y))
                {
                    _uiTarget.anchoredPosition = new Vector2(_exitStatePosition.x, _uiTarget.anchoredPosition.y);
                }
                else
                {
                    _uiTarget.anchoredPosition = _exitStatePosition;
                }

                _onComplete?.Invoke(this, ViewState.Exiting);
            }
        }
        return true;
    }


    /// <summary>
    /// Handles only Entered and Exited. Asking for a transitional state, or for the move already in
    /// progress, does nothing.
    /// </summary>
    public override bool TranTo(ViewState state)
    {
        if (state != _state)
        {
            if (state == ViewState.Entered && _state != ViewState.Entering)
            {
                // Turning around a move that is under way reports _onBreak with the interrupted
                // state before the new move starts.
                if (_state == ViewState.Exiting)
                {
                    ViewState preState = _state;
                    _state = ViewState.Entering;
                    _onBreak?.Invoke(this, preState);
                }
                else
                {
                    _state = ViewState.Entering;
                }
                _uiTarget.DOKill(false);

                Tween tween = ExecMoveAnimation(_uiTarget, _enterStatePosition, _animationTimeOf100Pixel);
                // The state becomes Entered only when the tween ends; until then it stays
                // Entering.
                tween.onComplete = () =>
                {
                    _state = ViewState.Entered;
                    _onComplete?.Invoke(this, ViewState.Entering);
                };
            }
            else if (state == ViewState.Exited && _state != ViewState.Exiting)
            {
                if (_state == ViewState.Entering)
                {
                    ViewState preState = _state;
                    _state = ViewState.Exiting;
                    _onBreak?.Invoke(this, preState);
                }
                else
                {
                    _state = ViewState.Exiting;
                }

                _uiTarget.DOKill(false);
                Tween tween = ExecMoveAnimation(_uiTarget, _exitStatePosition, _animationTimeOf100Pixel);
                tween.onComplete = () =>
                {
                    _state = ViewState.Exited;
                    _onComplete?.Invoke(this, ViewState.Exiting);
                };
            }
        }
        return true;
    }

    /// <summary>
    /// Reverses a move that is under way and does nothing while resting in Entered or Exited.
    /// _onCancel receives the abandoned transition.
    /// </summary>
    public override bool Canel()
    {
        if (_state == ViewState.Entering)
        {
            _state = ViewState.Exiting;
            _onCancel?.Invoke(this, ViewState.Entering);
            _uiTarget.DOKill(false);
            Tween tween = ExecMoveAnimation(_uiTarget, _exitStatePosition, _animationTimeOf100Pixel);
            tween.onComplete = () =>
            {
                _state = ViewState.Exited;
                _onComplete?.Invoke(this, ViewState.Exiting);
            };
        }
        else if (_state == ViewState.Exiting)
        {
            _state = ViewState.Entering;
            _onCancel?.Invoke(this, ViewState.Exiting);
            _uiTarget.DOKill(false);
            Tween tween = ExecMoveAnimation(_uiTarget, _enterStatePosition, _animationTimeOf100Pixel);
            tween.onComplete = () =>
            {
                _state = ViewState.Entered;
                _onComplete?.Invoke(this, ViewState.Entering);
            };
        }
        return true;
    }

    /// <summary>
    /// Duration scales with distance: 400 px at 0.25 s per 100 px takes 400 × 0.25 / 100 = 1 s. The
    /// snapping flag rounds to whole pixels, and Ease.Linear keeps the speed constant.
    /// </summary>
    protected virtual Tween ExecMoveAnimation(RectTransform uiTarget, Vector2 targetPosition, float timeOf100Pixel)
    {
        if (float.IsInfinity(targetPosition.x))
        {
            // With x infinite, only y is tweened, and the time comes from the y distance alone.
            return UITarget.DOAnchorPosY(targetPosition.y, Mathf.Abs(uiTarget.anchoredPosition.y - targetPosition.y) * timeOf100Pixel / 100, true).SetEase(Ease.Linear);
        }
        else if (float.IsInfinity(targetPosition.y))
        {
            return UITarget.DOAnchorPosX(targetPosition.x, Mathf.Abs(uiTarget.anchoredPosition.x - targetPosition.x) * timeOf100Pixel / 100, true).SetEase(Ease.Linear);
        }
        return uiTarget.DOAnchorPos(targetPosition, (uiTarget.anchoredPosition - targetPosition).magnitude * timeOf100Pixel / 100, true).SetEase(Ease.Linear);
    }
}
