using System;
using Core;
using UnityEngine;
/// <summary>
/// 确认提示窗
/// </summary>
public class RemindTip : MonoBehaviour
{
	/// <summary>
	/// 弹出状态，确认或取消
	/// </summary>
	public enum State
	{
		Sure,
		Cancel
	}

	[SerializeField]
	private UIText remind_Txt;//提示文本
	private Action<State> stateAction;
	private static RemindTip instance=null;
	void Awake()
	{

	}

	void Start()
	{

	}

	/// <summary>
	/// 设置显示的文本
	/// </summary>
	/// <param name="text"></param>
	private void SetText(string text)
	{
		remind_Txt.text = text;
	}
	/// <summary>
	/// “确定”按钮点击事件
	/// </summary>
	public void SureOnClick()
	{
		// Close runs before the callback, so the callback may call Show again and get a fresh box.
		Close();
		if(stateAction!=null)
			stateAction(State.Sure);
	}
	/// <summary>
	/// 取消按钮点击事件
	/// </summary>
	public void CancelClick()
	{
		Close();
		if(stateAction!=null)
			stateAction(State.Cancel);
	}

	/// <summary>
	/// 显示
	/// </summary>
	/// <param name="text">显示文本</param>
	/// <param name="action">操作事件，操作后关闭</param>
	public static void Show(string text, Action<State> action = null)
	{
		if (instance == null)
		{
			instance = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/RemindTip.prefab").GetComponent<RemindTip>();
			// SetParent with false keeps local layout rather than world position under HintRoot.
			instance.transform.SetParent(UIManager.Instance.HintRoot, false);
		}
		instance.SetText(text);
		instance.stateAction = action;
	}

	/// <summary>
	/// 关闭
	/// </summary>
	private static void Close()
	{
		if (instance != null)
		{
			// Clearing the static reference lets the next Show build a new instance.
			GameObject.Destroy(instance.gameObject);
			instance = null;
		}
	}
}
