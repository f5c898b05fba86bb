/*
 * Lets the player choose how many coins to deposit into one managed-gold target, then submits the
 * deposit. SetInitParams takes the target from args[0], and assigning it through ManageGold fills
 * the labels and slider range. Start repeats that fill, so the target must be set before Start.
 * The slider holds the chosen amount: plus, minus and typed input all write to it, while
 * SliderOnChange copies it back to the input and the cost and income labels.
 */
using Core;

using UnityEngine;
using UnityEngine.UI;


using UnityEngine.EventSystems;
/// <summary>
/// 托管金币鎏金块活动界面
/// </summary>
public class ManageGoldActivityBuyWindow : UIWindow, IPointerClickHandler
{

#region 属性
	[SerializeField]
	private UIImage           gold_Img;		    //金币图片
	[SerializeField]
	private UIText            initTimeValue_Text;	//托管时长
	[SerializeField]
	private UIText            profitValue_Text;   //预期盈余
	[SerializeField]
	private UIText            investmentValue_Text;//投入金币
	[SerializeField]
	private UIText            incomeValue_Text;	//日盈余金币
	[SerializeField]
	private UIInputField      value_Input;		//数量输入框
	[SerializeField]
	private UIText            maxValue_Text;	    //最大值
	[SerializeField]
	private UISlider	      leve_Slider;		//进度条
	[SerializeField]
	private UIText		      minimum_Text;		//最小值

	private ManageGoldTarget manageGold = null;	//当前选中托管金币活动中的类

	private int value = 0;	//当前选中值
    public ManageGoldTarget ManageGold
    {
        get { return manageGold; }
        set
        {
            manageGold = value;
            if (manageGold != null)
            {
                InitData();
            }
        }
    }


    #endregion
    #region 方法

    /// 按钮监听
    protected override void Awake()
	{
		base.Awake();

		backButton.onClick.AddListener(Close);
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		InitData();
	}

	// Update is called once per frame
	void Update()
	{

	}

	/**
	 * 界面初始化
	 */
	private void InitData()
	{
		minimum_Text.text = Language.Trans("##3137", Number2StringUtils.NumberFormatByChar(this.ManageGold.minSave));		//托管下限
		maxValue_Text.text = Language.Trans("##3136", Number2StringUtils.NumberFormatByChar(this.ManageGold.maxSave));			   //托管上限
		initTimeValue_Text.text = Number2StringUtils.Number2Time_Ex2(this.ManageGold.saveTime); //托管时长
		profitValue_Text.text = this.ManageGold.repayRatio + "%";			   //总收益

		leve_Slider.minValue = this.ManageGold.minSave;                     //设置下限最小值
		leve_Slider.maxValue = this.ManageGold.maxSave;                    //设置下限最大值
		// Starting at the upper limit means a player who confirms straight away deposits maxSave;
		// e.g. minSave 1000 and maxSave 50000 give a default of 50000.
		leve_Slider.value = leve_Slider.maxValue;                        //设置默认值
	}

	/**
	 * 确定点击事件
	 */
	public void SureOnClick()
	{
		// The slider value is a float and the cast truncates it, so this integer is what gets
		// checked and sent.
		int value = (int)leve_Slider.value;

		if (PrompTools.CheckCoin(value) == true)
		{
			// The window closes before the request is sent, and nothing happens when CheckCoin
			// fails.
			Close();
			new RqtManageSaveCoin(manageGold.Sid, value).Exec();
		}
	}

	/**
	 * 减少点击事件
	 */
	public void ReduceOnClick()
	{
		leve_Slider.value -= 1;			   //当前值减少1
		value_Input.text = leve_Slider.value.ToString();	//刷新显示当前值
	}

	/**
	 * 增加点击事件
	 */
	public void AddOnClick()
	{
		leve_Slider.value += 1;			  //当前值增加1
		value_Input.text = leve_Slider.value.ToString();	//刷新显示当前值
	}

	/**
	 * 输入结束事件
	 */
	public void InputEndEdit()
	{
		int inputValue;
		// Text that is not a whole number is ignored, leaving the slider as it was and the typed
		// text on screen.
		if (int.TryParse(value_Input.text, out inputValue))
		{
			leve_Slider.value = inputValue;	//设置当前进度条值
		}
	}

	/**
	 *  slider滚动改变事件
	 */
	public void SliderOnChange()
	{
		value_Input.text = leve_Slider.value.ToString();	//改变输入框当前值

		int value = (int)leve_Slider.value;

		investmentValue_Text.text = Number2StringUtils.NumberFormatByChar(value);
		// Daily income comes from the truncated amount and the target's repayRatio via
		// ManageGoldTarget.RepayRatioCoin.
		incomeValue_Text.text = Number2StringUtils.NumberFormatByChar(ManageGoldTarget.RepayRatioCoin(value, manageGold.repayRatio));                 //刷新显示日盈余
	}

	/// 设置初始化参数
	public override void SetInitParams(params object[] args)
	{
		base.SetInitParams(args);

		this.ManageGold = args[0] as ManageGoldTarget;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// pointerEnter equals this object only when the click lands on the window's own backdrop
		// rather than a child control, so only those clicks close it.
		if (eventData.pointerEnter == gameObject)
		{
			//点击关闭窗口
			Close();
		}
	}
    #endregion
}
