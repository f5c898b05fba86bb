/*
 * Moves a single pointer hand to whatever UI transform a "Hint_Show" command names, and hides it
 * on "Hint_Hide". Hint stores the target, offset and size, shows the hand, and starts one pending
 * hide. Update then places and rotates the hand every frame while it is visible. The hand points
 * at the target from whichever side keeps it on screen, and its position is clamped to the screen
 * bounds. The pending hide is held in _coroutine, so a new hint cancels the old timer rather than
 * being hidden early by it.
 */
using UnityEngine;

using Core;

/// <summary>
/// 引导层
/// </summary>
public class HintsLayer : CmdComponent
{
    #region Field

    [SerializeField]
    protected RectTransform _uiHand;

    /// <summary>
    /// The four paddings are compared with world-space distances from the UI camera's screen
    /// corners, not with pixels.
    /// </summary>
    [SerializeField]
    protected float _paddingLeft = 60;
    [SerializeField]
    protected float _paddingRight = 60;
    [SerializeField]
    protected float _paddingTop = 60;
    [SerializeField]
    protected float _paddingBottom = 60;


    protected Transform _uiCurrentTransform;
    protected Vector2 _offset;
    protected Vector2 _size;

    protected Coroutine _coroutine;

    #endregion Field

    #region MonoBehaviour

    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("Hint_Show");
        this.RegistCmd("Hint_Hide");
    }

    #endregion MonoBehaviour

    #region Method
    /// <summary>
    /// 点击效果
    /// </summary>
    /// <param name="uiTarget"></param>
    public void Hint(Transform uiTarget, Vector2 offset, Vector2 size)
    {
        _uiCurrentTransform = uiTarget;
        _offset = offset;
        _size = size;
        if (_uiCurrentTransform != null)
        {
            StartHint();
        }
        else
        {
            // With no target, the hand is hidden, and Update also stops moving it because
            // _uiCurrentTransform is null.
            Debug.LogWarningFormat("hint target not exist!");
            EndHint();
        }
    }

    /// <summary>
    /// 开始引导效果
    /// </summary>
    protected void StartHint()
    {
        // Cancelling the earlier hide keeps its timer from hiding this new hint early.
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
            _coroutine = null;
        }
        _uiHand.gameObject.SetActive(true);
        DelayHide();
    }

    /// <summary>
    /// 结束引导效果
    /// </summary>
    protected void EndHint()
    {
        _uiHand.gameObject.SetActive(false);
    }

    protected void DelayHide()
    {
        // Only one hide is pending at a time. It calls this.Repeat with 1.5 and 1, whose step
        // callback hides the hand and whose final callback clears _coroutine so a later hint can
        // schedule again.
        if (_coroutine == null && _uiHand.gameObject.activeSelf)
            _coroutine = this.Repeat(1.5f, 1, i => EndHint(), () =>
            {
                _coroutine = null;
            });
    }
    #endregion

    #region MonoBehaviour

    protected void Update()
    {
        if (_uiCurrentTransform != null && _uiHand.gameObject.activeSelf)
        {
            var camera = UIManager.Instance.UICamera;
            var leftbottom = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
            var topright = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
            // Half the target size is the offset from its centre. HintEmlent sends a zero size, so
            // the hand sits right on the target.
            var size = _size * 0.5f;

            var targetPos = _uiCurrentTransform.position + new Vector3(_offset.x, _offset.y, 0);

            Vector3 pos = Vector3.zero;

            // The left edge is checked before the right, so on a screen too narrow for both
            // paddings the left-edge placement wins. Near the left edge and vertically centred,
            // the hand goes half a width to the right and is rotated 90 degrees.
            if (targetPos.x - leftbottom.x < _paddingLeft)
            {
                if (targetPos.y - leftbottom.y < _paddingBottom)
                {
                    pos = targetPos + new Vector3(size.x, size.y, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, 135);
                }
                else if (topright.y - targetPos.y < _paddingTop)
                {
                    pos = targetPos + new Vector3(size.x, -size.y, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, 45);
                }
                else
                {
                    pos = targetPos + new Vector3(size.x, 0, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, 90);
                }
            }
            else if (topright.x - targetPos.x < _paddingRight)
            {
                if (targetPos.y - leftbottom.y < _paddingBottom)
                {
                    pos = targetPos + new Vector3(-size.x, size.y, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, -135);
                }
                else if (topright.y - targetPos.y < _paddingTop)
                {
                    pos = targetPos + new Vector3(-size.x, -size.y, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, -45);
                }
                else
                {
                    pos = targetPos + new Vector3(-size.x, 0, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, -90);
                }
            }
            else
            {
                // In the middle column only the bottom edge is tested. Any other case puts the
                // hand below the target at rotation 0.
                if (targetPos.y - leftbottom.y < _paddingBottom)
                {
                    pos = targetPos + new Vector3(0, size.y, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, 180);
                }
                else
                {
                    pos = targetPos + new Vector3(0, -size.y, 0);
                    _uiHand.eulerAngles = new Vector3(0, 0, 0);
                }
            }

            pos.x = Mathf.Clamp(pos.x, leftbottom.x, topright.x);
            pos.y = Mathf.Clamp(pos.y, leftbottom.y, topright.y);
            // The hand keeps its own depth, and only x and y follow the target.
            pos.z = _uiHand.position.z;

            _uiHand.position = pos;

        }
    }

    #endregion MonoBehaviour

    #region ICmdHandler
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Hint_Show")
        {
            Debug.Log("显示引导");
            var target = args[0] as Transform;
            // args[1] and args[2] must be boxed Vector2 values, or the unboxing cast throws.
            var offset = (Vector2)args[1];
            var size = (Vector2)args[2];
            Hint(target, offset, size);
        }
        else if (cmd == "Hint_Hide")
        {
            Debug.Log("隐藏引导");
            EndHint();
        }
    }
    #endregion ICmdHandler

    #region IDisponsable

    #endregion IDisponsable

    public enum MoveMethod : byte
    {
        Fly = 0,

        Jump = 1,

        Flash = 2
    }
}
