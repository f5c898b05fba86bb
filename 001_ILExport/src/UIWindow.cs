/*
 * Base behavior for windows opened through UIManager: it wires a title, back button and
 * background, and runs the enter animation hooks on Start. Close asks UIManager to close the
 * window by Key.Sid. RealyClose announces the start of closing and plays the exit animation; its
 * completion destroys the object and announces the Key. Subclasses override the empty animation
 * and parameter hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public abstract class UIWindow : NetWorkCmdComponent
{
	private WindowDefine key;
	public WindowDefine Key
	{
		set
		{
			key = value;
		}
		get
		{
			return key;
		}
	}

    [Header("窗口标题")]
    [SerializeField]
	protected Text titleText;

    [Header("返回按钮")]
    [SerializeField]
    protected Button backButton;

    [SerializeField]
    protected Image background;


    protected override void Awake()
    {
        base.Awake();

        background = background ?? GetComponent<Image>();
        this.RegistCmd("Native_KeyDown_Back", false);
    }
	
	protected virtual void Start()
	{
		// 设置动画
		InitAnimationState();
		
		// 开启入场动画
		PlayEnterAnimation();
	}

	public override void HandlerCmd (string cmd, params object[] args)
	{
		base.HandlerCmd (cmd, args);

        // Closes only when no prompt is open and this is the topmost window, so one back press
        // closes at most one window.
        if (cmd == "Native_KeyDown_Back" && UIManager.Instance.PromptRoot.childCount == 0 && UIManager.Instance.GetTopWindow() == this)
        {
            this.Close();
        }
	}
	
	public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
	}
	
	public virtual void SetInitParams(params object[] args)
	{

	}
	
	public virtual void ReShow(params object[] args)
	{
		
	}
	
	public virtual void RealyClose()
	{
		CMDCenter.DispatchCmd("UI_CloseWindow_Start", this);

		PlayExitAnimation();
	}

	public virtual void Close()
	{
        UIManager.Instance.CloseWindow(Key.Sid);
	}

	private bool isVisible = true;
	public virtual void SetVisible(bool b)
	{
		if (isVisible != b)
		{
			this.gameObject.SetActive(b);
			isVisible = b;
		}
	}
	
    public static void ShowWindow(params object[] args)
    {
        Debug.LogWarningFormat("必须覆盖重新实现该静态方法");
    }

    #region UI动画
    protected bool _allowPlayEnterAnimation = false;
    protected bool _allowPlayExitAnimation = false;

    public virtual void InitAnimationState() 
    {
    }

    public virtual void PlayEnterAnimation()
    { 
    }

    /// <summary>
    /// The default has no animation and completes at once; an override must call OnExitCompleted
    /// itself, or the window is never destroyed.
    /// </summary>
    public virtual void PlayExitAnimation()
    {
        OnExitCompleted();
    }

    protected virtual void OnEnterCompleted()
    {
        CMDCenter.DispatchCmd("UI_ShowWindow_Complete", this);
    }

    protected virtual void OnExitCompleted()
    {
        Destroy(this.gameObject);
        CMDCenter.DispatchCmd("UI_CloseWindow_Complete", Key);
    }

    #endregion

    protected override void OnDestroy()
	{
        base.OnDestroy();

        CMDCenter.DispatchCmd("UI_CloseWindow", this);
	}
}
