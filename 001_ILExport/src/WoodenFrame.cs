/*
 * Animates one scaffold floor whose direction comes from an animator float parameter: positive
 * plays forward, negative plays backward and zero holds. Inspector flags mark the bottom, top and
 * end-trigger floors for BuildingBuildEffect. When a forward play ends, a smoke effect is created
 * on first use at a random offset, or shown again later. When a backward play starts, the smoke is
 * hidden.
 */
using UnityEngine;
using Core;

public class WoodenFrame : LinkedAnimation
{
    [SerializeField]
    protected bool _isBottomFloor;
    public bool IsBottomFloor
    {
        get { return _isBottomFloor; }
        set
        {
            _isBottomFloor = value;
        }
    }

    [SerializeField]
    protected bool _isTopFloor;

    public bool IsTopFloor {
        get { return _isTopFloor; }
        set {
            _isTopFloor = value;
        }
    }

    [SerializeField]
    protected bool _isEndTrigger;

    public bool IsEndTrigger
    {
        get { return _isEndTrigger; }
        set
        {
            _isEndTrigger = value;
        }
    }

    [SerializeField]
    protected string _smokeTemplateURL = "UPrefabs/MainScene/Animations/BuildingGrade/WoodenFrameSmoke.prefab";

    protected WoodenFrameSmoke _uiSmoke;

    public override float Speed
    {
        get
        {
            return _animator.GetFloat(p_Speed);
        }
    }

    public float CurrentAnimationNormalizedTime
    {
        get
        {
            return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }
    }

    /// <summary>
    /// Hashed once, so the animator parameter is looked up by id rather than by string.
    /// </summary>
    protected int p_Speed = Animator.StringToHash("p_Speed");

    protected override void OnAnimationStart(string animationName)
    {
        // Speed is read before the base handler runs, so the check uses the value in effect before
        // that call.
        float oldSpeed = Speed;
        base.OnAnimationStart(animationName);
        if (oldSpeed < 0)
        {
            _uiSmoke?.gameObject.SetActive(false);
        }
    }

    protected override void OnAnimationEnd(string animationName)
    {
        float oldSpeed = Speed;
        base.OnAnimationEnd(animationName);
        if (oldSpeed > 0)
        {
            if (_uiSmoke == null)
            {
                GameObject temp = ResourceManager.Instance.LoadSync<GameObject>(_smokeTemplateURL);
                _uiSmoke = Object.Instantiate(temp.GetComponent<WoodenFrameSmoke>(), transform, false);
                // The smoke is placed at a random offset of x -20..20 and y 0..40 from the frame.
                _uiSmoke.transform.localPosition = new Vector3(Random.Range(-20f, 20f), Random.Range(0f, 40f));
            }
            else
            {
                _uiSmoke.gameObject.SetActive(true);
            }
        }
    }

    public override void Play(float speed)
    {
        _animator.SetFloat(p_Speed, speed);
        // Restarting the current state at its present normalized time reverses or resumes the
        // animation in place rather than from the start.
        _animator.Play(_animator.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, CurrentAnimationNormalizedTime);
    }

    public void Play(float speed, float normalizedTime)
    {
        _animator.SetFloat(p_Speed, speed);
        _animator.Play(_animator.GetCurrentAnimatorStateInfo(0).shortNameHash, 0, normalizedTime);
    }

    public override void Stop()
    {
        // Zero speed freezes the current pose without changing the animator state.
        _animator.SetFloat(p_Speed, 0f);
    }
}
