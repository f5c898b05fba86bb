/*
 * A hint target that registers for "UIHint_Start" and, when asked to hint, broadcasts "Hint_Show"
 * with its transform and the serialized offset and size of the guide area.
 */
using UnityEngine;
using Core;

public class UILocationHint : HintEmlent
{

    [Header("引导区域偏移")]
    [SerializeField]
    protected Vector2 _offset;

    [Header("引导区域大小")]
    [SerializeField]
    protected Vector2 _size;


    #region HintEmlent 接口
    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("UIHint_Start");
    }

    /// <summary>
    /// Marks the hint active before the broadcast; the config and args are not used.
    /// </summary>
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        _isHinting = true;

        // 通知系统
        CMDCenter.DispatchCmd("Hint_Show", transform, _offset, _size);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
    }
    #endregion
}
