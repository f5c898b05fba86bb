/*
 * Shows a modal prompt popup with optional confirm and cancel buttons and reports the user's
 * choice through a callback. Show instantiates the prefab under the prompt root, hands it a
 * PromtInfo and records it in a shared static list. Start then calls UpdateDisplay, which reads
 * that info to fill the text or custom content, grow the background and hide or centre buttons.
 * Any close path (button, outside tap or CloseAll) removes the popup from the list, invokes the
 * callback and destroys it, while ClearAll destroys popups without calling back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Core;

public class LaunchPromptPop : MonoBehaviour
{
	#region Unity Inspector赋值组件
	[SerializeField]
	Image panel = null;
	[SerializeField]
	Image background = null;
	[SerializeField]
	Button cancelBtn = null;
	[SerializeField]
	Button confirmBtn = null;
	[SerializeField]
	Text infoTxt = null;
	#endregion
	//默认空白高度
	private const float DefaultFreeHeight = 100;
	//一排按钮的空间占用
	private const float DefaultFreeComponent = 180;

	public enum Result
	{
		OK,//确认按钮
		CANCEL,//取消按钮
	}

	//全局实例
	static List<GameObject> Instanlist = new List<GameObject>();
	//提示弹框参数
	public class PromtInfo
	{
		public string text = "";//弹框文本
		public Color color = Color.white;
		public TextAnchor alignment = TextAnchor.MiddleCenter;
		public int buttonStatus = 3;//1:确认 2:取消 3:同时
		public string confirmBtnName = "";
		public string cancelBtnName = "";
		public bool touchClose = true;//是否允许点击外部关闭
		/// <summary>
		/// When true, Show destroys all popups already open, without firing their callbacks, before
		/// creating this one.
		/// </summary>
		public bool monopoly = false;//是否独占之后的弹窗不显示
		public GameObject customInfo = null;
		public Action<Result> callback = null;

	}
	/// <summary>
	/// Set by Show through SetInfo before Start runs, so UpdateDisplay never sees it unset.
	/// </summary>
	public PromtInfo Info
	{
		private set;
		get;
	}

	#region Unity中常用方法
	void Awake()
	{
		cancelBtn.onClick.AddListener(CancelCallback);
		confirmBtn.onClick.AddListener(ConfirmCallback);
	}

	void Start()
	{
		UpdateDisplay();
	}
	#endregion

	#region 普通方法

	#region 事件
	//右上角取消
	void CancelCallback()
	{
		LaunchPromptPop.Instanlist.Remove(this.gameObject);
		Info.callback?.Invoke(Result.CANCEL);
		Destroy(this.gameObject);
	}
	//确认弹框
	void ConfirmCallback()
	{
		LaunchPromptPop.Instanlist.Remove(this.gameObject);
		Info.callback?.Invoke(Result.OK);
		Destroy(this.gameObject);
	}
	#endregion

	/// <summary>
	/// Custom content takes priority over text; if both are empty the prefab's default body is
	/// kept.
	/// </summary>
	protected void UpdateDisplay()
	{
		if (Info.touchClose)
		{
			panel.gameObject.GetComponent<Clickable>().OnClick.AddListener(CancelCallback);
		}

		if (Info.customInfo != null)
		{
			infoTxt.gameObject.SetActive(false);
			RectTransform rectTran = Info.customInfo.transform as RectTransform;
			// Moved into the background, with the local layout kept, at sibling index 1 so it sits
			// just above the background's first child.
			rectTran.SetParent(background.transform, false);
			rectTran.SetSiblingIndex(1);
			//是否需要修改背景
			float height = rectTran.rect.height;
			// Example with buttons: content 160 high exceeds 100 by 60, so the background grows by
			// 60 and the content is bottom-anchored at y 170.
			if (Info.buttonStatus == 0)//无按钮
			{
				if (height >= DefaultFreeComponent)
				{
					background.rectTransform.sizeDelta = new Vector2(background.rectTransform.sizeDelta.x, background.rectTransform.sizeDelta.y + height - DefaultFreeComponent);
					rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0);  //中间底部对齐
					rectTran.anchoredPosition = new Vector2(0, 92);
				}
				else
				{
					rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0.5f);  //中间位置
					rectTran.anchoredPosition = new Vector2(0, 16);
				}
			}
			else //有按钮
			{
				if (height >= DefaultFreeHeight)
				{
					background.rectTransform.sizeDelta = new Vector2(background.rectTransform.sizeDelta.x, background.rectTransform.sizeDelta.y + height - DefaultFreeHeight);
					rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0);  //中间底部对齐
					rectTran.anchoredPosition = new Vector2(0, 170);
				}
				else
				{
					rectTran.anchorMax = rectTran.anchorMin = rectTran.pivot = new Vector2(0.5f, 0.5f);  //中间位置
					rectTran.anchoredPosition = new Vector2(0, 54);
				}
			}
		}
		else if (Info.text != "")
		{
			infoTxt.text = Info.text;
			infoTxt.color = Info.color;
			infoTxt.alignment = Info.alignment;
			//判断是否需要修改背景
			float height = infoTxt.preferredHeight;//文本需要的高度
			// Strictly greater here, unlike the >= used for custom content. Example:
			// preferredHeight 130 grows the background by 30 and the text box to 130.
			if (height > DefaultFreeHeight)
			{
				background.rectTransform.sizeDelta = new Vector2(background.rectTransform.sizeDelta.x, background.rectTransform.sizeDelta.y + height - DefaultFreeHeight);
				infoTxt.rectTransform.sizeDelta = new Vector2(infoTxt.rectTransform.sizeDelta.x, height);
			}
		}

		// Bit 1 keeps confirm and bit 2 keeps cancel; a missing button is hidden and the other is
		// centred at x 0. A value of 0 hides both. An empty name keeps the prefab's label.
		if ((Info.buttonStatus & 1) != 0)
		{
			if (Info.confirmBtnName != "")
			{
				confirmBtn.transform.Find("Text").GetComponent<Text>().text = Info.confirmBtnName;
			}
		}
		else
		{
			confirmBtn.gameObject.SetActive(false);
			RectTransform rectTran = cancelBtn.transform as RectTransform;
			rectTran.anchoredPosition = new Vector2(0, rectTran.anchoredPosition.y);
		}


		if ((Info.buttonStatus & 2) != 0)
		{
			if (Info.cancelBtnName != "")
			{
				cancelBtn.transform.Find("Text").GetComponent<Text>().text = Info.cancelBtnName;
			}
		}
		else
		{
			cancelBtn.gameObject.SetActive(false);
			RectTransform rectTran = confirmBtn.transform as RectTransform;
			rectTran.anchoredPosition = new Vector2(0, rectTran.anchoredPosition.y);
		}
	}
	#endregion


	#region 静态方法
	protected void SetInfo(PromtInfo info)
	{
		Info = info;
	}

	//关闭所有弹窗
	public static void CloseAll()
	{
		// Iterates a copy because each CancelCallback removes its entry from Instanlist during the
		// loop. Every popup gets a CANCEL callback.
		List<GameObject> list = new List<GameObject>(LaunchPromptPop.Instanlist);
		for (int i = 0; i < list.Count; i++)
		{
			list[i].GetComponent<LaunchPromptPop>().CancelCallback();
		}
		LaunchPromptPop.Instanlist.Clear();
	}

	//清除所有弹窗
	public static void ClearAll()
	{
		// Unlike CloseAll, no callbacks fire. Unity destroys the objects at the end of the frame.
		for (int i = 0; i < LaunchPromptPop.Instanlist.Count; i++)
		{
			GameObject.Destroy(LaunchPromptPop.Instanlist[i]);
		}
		LaunchPromptPop.Instanlist.Clear();
	}

	//全局调用弹框
	public static void Show(PromtInfo info)
	{
		if (info.monopoly)
		{
			ClearAll();
		}
		// Loaded synchronously and added as the last sibling so the newest popup draws above older
		// ones.
		GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("Launcher/UI/LaunchPromptPop.prefab", null, false);
		go.transform.SetParent(UIManager.Instance.PromptRoot, false);
		go.transform.SetAsLastSibling();
		LaunchPromptPop panel = go.GetComponent<LaunchPromptPop>();
		panel.SetInfo(info);
		Instanlist.Add(go);
	}
	#endregion
	
}
