/*
 * Shows one buff as a list row with its icon, name, description and remaining time, and passes
 * clicks on the row to a stored callback. CreateBuffShell loads the prefab, parents it, sets IsUp
 * to false and stores the callback. It then assigns BuffShell last, so that setter draws the whole
 * row once everything is in place. Start subscribes to two commands: "ServerTime" makes HandlerCmd
 * redraw only the timer, and "BaseGain_RefreshBuffTime" makes it redraw the whole row.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class BaseGainShellItem : CmdComponent
{
	private Core.CallBack<BaseGainShellItem> _btnDownCall;
	#region 成员属性
	//BuffImage
	[SerializeField]
	private Core.UIImage buffIcon;
	[SerializeField]
	private Core.UIText nameTxt;
	[SerializeField]
	private Core.UIText DesTxt;
	[SerializeField]
	private Core.UIText timeTxt;
	[SerializeField]
	private Core.UIButton itemBtn;
	[SerializeField]
	private Core.UIImage upImg;
	[SerializeField]
	private Core.UIImage downImg;
	[SerializeField]
	private GameObject effecfObj;
	private bool _isUp = false;
	private PropBuffType m_propBuffType;
	public int Id
	{
		get
		{
			return ((Sample)BuffShell).Sid;
		}
	}
	/// <summary>
	/// The setter keeps the two arrow images exclusive: upImg is enabled only when IsUp is true,
	/// and downImg only when it is false.
	/// </summary>
	public bool IsUp
	{
		set
		{
			_isUp = value;
			upImg.enabled = _isUp;
			downImg.enabled = !_isUp;
		}
		get
		{
			return _isUp;
		}
	}
	public PropBuffType BuffShell
	{
		set
		{
			m_propBuffType = value;
			UpdateDisplayBuffShell();
		}
		get
		{
			return m_propBuffType;
		}
	}
	#endregion

	#region 成员方法
	private void Start()
	{
		this.RegistCmd("ServerTime");	//刷新时间
		this.RegistCmd("BaseGain_RefreshBuffTime");	//刷新时间
		itemBtn.onClick.AddListener(Onclick_ItemBtn);
	}

	//更新子弹按钮点击
	private void Onclick_ItemBtn()
	{
		Debug.LogFormat("buff壳子的点击事件");
		// When CheckFanaticalBuff returns true and this buff's Sid is 1, a tip is shown and the
		// callback is not invoked.
		if (Player.Instance.BaseGainMgr.CheckFanaticalBuff() && ((Sample)BuffShell).Sid == 1)
		{
			TipsCoontrol.Show(Language.Trans("##14153"));
		}
		else
			_btnDownCall?.Invoke(this);
	}

	//更新显示子弹参数
	private void UpdateDisplayBuffShell()
	{
		//三个文本框显示
		buffIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(BuffShell.Icon);
		buffIcon.SetNativeSize();
		nameTxt.text = BuffShell.DetailNameDescription();
		DesTxt.text = BuffShell.DetailDescription();
		//激活“查看按钮”
		itemBtn.gameObject.SetActive(true);
		//更新显示时间
		UpdateBuffShellTime();
	}
	//更新子弹时间
	private void UpdateBuffShellTime()
	{
		// Returns without touching the text or effect when no buff has been assigned yet.
		if (BuffShell != null)
		{
			int time = BuffShell.GetRemainingtime();
			// A remaining time of 0 or less hides the timer text and the effect object, and leaves
			// the previous text unchanged but disabled.
			bool isUserTime = (time > 0);	//时间大于零表示子弹正在被使用
			if (isUserTime)
			{
				timeTxt.text = Number2StringUtils.Number2Time_Ex(time);//时间内容
			}
			//激活时间文本框
			timeTxt.enabled = isUserTime;
			//激活特效
			effecfObj.SetActive(isUserTime);
		}
	}

	public static BaseGainShellItem CreateBuffShell(Transform parentTf, Core.CallBack<BaseGainShellItem> callBack, PropBuffType buffShell)
	{
		GameObject gO = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/BaseGain/BaseGainShellItem.prefab");
		BaseGainShellItem bSI = gO.GetComponent<BaseGainShellItem>();
		bSI.transform.SetParent(parentTf, false);
		bSI.IsUp = false;
		bSI._btnDownCall = callBack;
		bSI.BuffShell = buffShell;
		return bSI;
	}

	//子弹刷新部分
	public override void HandlerCmd(string cmd, params object[] args)
	{
		switch (cmd)
		{
			case "BaseGain_RefreshBuffTime":
				UpdateDisplayBuffShell();
				break;
			case "ServerTime":
				UpdateBuffShellTime();
				break;
		}
	}
	#endregion
}
