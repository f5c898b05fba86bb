/*
 * Fades a CanvasGroup's alpha between an exit value and an enter value to carry out view
 * transitions. TranTo animates with DOTween, JumpTo sets alpha at once, and Canel reverses a
 * running fade. Each kills the running tween first, so only the newest fade can finish. Completion
 * reports the in-progress state that finished, Entering or Exiting, rather than the settled one.
 */
using UnityEngine;
using DG.Tweening;

public class TransitionFade : ViewStateTransition
{
    [SerializeField]
    protected CanvasGroup _uiTarget;
    [SerializeField]
    protected float _exitStateAlpha;
    [SerializeField]
    protected float _enterStateAlpha;
    /// <summary>
    /// Seconds per 0.01 of alpha change, so a full 0 to 1 fade takes this times 100, which is 10
    /// seconds at 0.1.
    /// </summary>
    [SerializeField]
    protected float _animationTimeOf100Time = 0.1f;


    public CanvasGroup UITarget => _uiTarget;
    public float ExitStateAlpha => _exitStateAlpha;
    public float EnterStateAlpha => _enterStateAlpha;
    public float AnimationTimeOf100Time => _animationTimeOf100Time;


    protected void Awake()
    {
        // Falls back to a CanvasGroup on the same object when none is assigned.
        if (_uiTarget == null)
        {
            _uiTarget = GetComponent<CanvasGroup>();
        }
    }


    public override bool JumpTo(ViewState state)
    {
        // Targets other than Entered or Exited only set _state, with no alpha change or callback.
        if (state != _state)
        {
            _uiTarget.DOKill();
            _state = state;
            if (_state == ViewState.Entered)
            {
                _uiTarget.alpha = _enterStateAlpha;
                _onComplete?.Invoke(this, ViewState.Entering);
            }
            else if (_state == ViewState.Exited)
            {
                _uiTarget.alpha = _exitStateAlpha;
                _onComplete?.Invoke(this, ViewState.Exiting);
            }
        }

        return true;
    }

    public override bool TranTo(ViewState state)
    {
        if (state != _state)
        {
            // A request for Entered while already Entering leaves the running fade alone.
            if (state == ViewState.Entered && _state != ViewState.Entering)
            {
                // Reversing a fade in progress raises _onBreak with the abandoned state.
                if (_state == ViewState.Exiting)
                {
                    ViewState origin = _state;
                    _state = ViewState.Entering;
                    _onBreak?.Invoke(this, origin);
                }
                else
                {
                    _state = ViewState.Entering;
                }

                // Killing without completing keeps the old tween's onComplete from setting the
                // opposite state.
                _uiTarget.DOKill();
                ExecFadeAnimation(_uiTarget, _enterStateAlpha, _animationTimeOf100Time).onComplete = () =>
                {
                    _state = ViewState.Entered;
                    _onComplete?.Invoke(this, ViewState.Entering);
                };
            }
            else if (state == ViewState.Exited && _state != ViewState.Exiting)
            {
                if (_state == ViewState.Entering)
                {
                    ViewState origin = _state;
                    _state = ViewState.Exiting;
                    _onBreak?.Invoke(this, origin);
                }
                else
                {
                    _state = ViewState.Exiting;
                }

                _uiTarget.DOKill();
                ExecFadeAnimation(_uiTarget, _exitStateAlpha, _animationTimeOf100Time).onComplete = () =>
                {
                    _state = ViewState.Exited;
                    _onComplete?.Invoke(this, ViewState.Exiting);
                };
            }
        }

        return true;
    }

    public override bool Canel()
    {
        // Only a fade in progress can be cancelled; settled states return true with no effect.
        if (_state == ViewState.Entering)
        {
            _state = ViewState.Exiting;
            _onCancel?.Invoke(this, ViewState.Entering);
            _uiTarget.DOKill();
            ExecFadeAnimation(_uiTarget, _exitStateAlpha, _animationTimeOf100Time).onComplete = () =>
            {
                _state = ViewState.Exited;
                _onComplete?.Invoke(this, ViewState.Exiting);
            };
        }
        else if (_state == ViewState.Exiting)
        {
            _state = ViewState.Entering;
            _onCancel?.Invoke(this, ViewState.Exiting);
            _uiTarget.DOKill();
            ExecFadeAnimation(_uiTarget, _enterStateAlpha, _animationTimeOf100Time).onComplete = () =>
            {
                _state = ViewState.Entered;
                _onComplete?.Invoke(this, ViewState.Entering);
            };
        }

        return true;
    }


    protected virtual Tween ExecFadeAnimation(CanvasGroup uiTarget, float targetAlpha, float timeOf100Time)
    {
        // Duration scales with the remaining distance: from alpha 0.3 to 1 with 0.1 gives 0.7 ×
        // 0.1 × 100 = 7 seconds.
        return uiTarget.DOFade(targetAlpha, Mathf.Abs(uiTarget.alpha - targetAlpha) * timeOf100Time * 100).SetEase(Ease.Linear);
    }
}
