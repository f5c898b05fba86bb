/*
 * A button control that shows a Prop's icon and count. Clicks pass the current Prop to
 * ClickListener, and "Prop_Update" commands carrying a prop with the same Sid refresh the count.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;


/// <summary>
/// 显示道具的按钮控件
/// </summary>
public class PropItem : CmdComponent
{

	[SerializeField]
	protected PropIcon m_icon = null;

	[SerializeField]
	protected Text m_countTxt = null;

	private System.Action<Prop> m_listener;//点击后的回调
	public System.Action<Prop> ClickListener
	{
		get { return m_listener; }
		set
		{
			// Removing before adding keeps one copy of this delegate, while earlier, different
			// listeners stay attached.
			m_listener -= value;
			m_listener += value;
		}
	}

	public PropIcon Icon
	{
		get { return m_icon; }
	}

	private Prop m_propData = null;

    void Start()
    {
		//注册回调
		GetComponent<Button>().onClick.AddListener(ClickHandler);
		this.RegistCmd("Prop_Update", false);
    }


	//更新显示
	private void UpdateDisplay()
	{
		m_icon.Prop = m_propData;
		if (m_propData.Count > 0)
		{
			m_countTxt.text = m_propData.Count.ToString();
		}
		else
		{
			// A count of zero or less leaves the label blank.
			m_countTxt.text = "";
		}
	}

	//点击回调
	private void ClickHandler()
	{
		m_listener?.Invoke(m_propData);
	}

	public Prop Prop
	{
		set
		{
			if (m_propData == value) return;
			m_propData = value;
			// A null Prop is stored but leaves the previous display in place.
			if (m_propData != null)
			{
				UpdateDisplay();
			}

		}

		get { return m_propData; }
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if(cmd == "Prop_Update")
		{
			if (m_propData == null) return;
			if ((args[0] as Prop).Sid == m_propData.Sid)
			{
				m_propData = args[0] as Prop;
				// Only the count label is refreshed here, and it shows the number even when it is
				// 0.
				m_countTxt.text = m_propData.Count.ToString();
			}
		}
	}

	public static PropItem Create(Prop prop)
	{
		GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Prop/PropItem.prefab");
		PropItem ret = obj.GetComponent<PropItem>();
		ret.Prop = prop;
		return ret;
	}
}
