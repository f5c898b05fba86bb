/*
 * Renders one Prop as an icon. Its quality picks the frame and value-label backgrounds, and its
 * icon name picks the picture. Assigning Prop redraws everything through UpdateDisplay.
 * TouchHandler shows a name and description tip at the icon's screen position, and Create
 * instantiates the prefab and assigns the data in one step.
 */
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PropIcon : MonoBehaviour
{
	[SerializeField] protected Image m_item     = null;
	[SerializeField] public Image m_propIcon    = null;
	[SerializeField] private Image m_descBg = null;
	[SerializeField] private Text m_desc        = null;
	[SerializeField] private bool textScaleIsAuto = true;
	private bool isAnima = false;
	private GameObject frameAnima = null;

	private Prop m_propData = null;

	public Prop Prop
	{
		set
		{
			// This is a reference check, so reassigning the same Prop does not redraw; changes to
			// a Prop's fields need an explicit UpdateDisplay call.
			if (m_propData == value) return;
			m_propData = value;
			UpdateDisplay();
		}
		get { return m_propData; }
	}


	public bool TouchEnabled
	{
		set
		{
			if (m_item.raycastTarget == value) return;
			m_item.raycastTarget = value;
		}
		get { return m_item.raycastTarget; }
	}

	public void EnableAnimaFrame(bool value)
	{
		isAnima = value;
		if (isAnima)
		{
			// The frame prefab is instantiated only on the first enable and is kept; later calls
			// only toggle it active.
			if (frameAnima == null)
			{
				frameAnima = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Prop/PropIconAnima.prefab");
				frameAnima.transform.SetParent(transform, false);
			}
			else
            {
				frameAnima.SetActive(true);
			}
		}
		else
		{
			if (frameAnima != null)
			{
				frameAnima.SetActive(false);
			}
		}
	}


	//更新显示
	public void UpdateDisplay()
	{
		string desc;
		if (m_propData.TryGetValueDesc(out desc))
		{
			m_descBg.gameObject.SetActive(true);
			// Quality is appended after a literal 0, e.g. quality 3 gives "pb_proptxtbg_03".
			m_descBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Format("pb_proptxtbg_0{0}", m_propData.quality));
		}else
        {
			m_descBg.gameObject.SetActive(false);
        }
		m_desc.text = desc;
		if(m_desc.text!="" && textScaleIsAuto)
        {
			Vector3 scale = this.gameObject.transform.localScale;
			// Cancels this icon's own scale on the text, e.g. an icon scale of 0.5 gives a text
			// scale of 2, so the value text keeps its size.
			m_desc.transform.localScale = new Vector3( 1/scale.x, 1 / scale.y , 1  );
		}
		m_item.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Format("pb_propbg_0{0}", m_propData.quality));
		m_propIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_propData.icon);
	}

	public void TouchHandler()
	{
		if (m_propData == null) 
			return;

		// The integer argument scales with the icon: 60 at scale 1, 48 at scale 0.8.
		TipsDescCoontrol.Show(m_propData.Desc, m_propData.Name, UIManager.Instance.UICamera.WorldToScreenPoint(transform.position), 0, (int)(60 * transform.localScale.x), TextAnchor.UpperCenter);
	}

	/// <summary>
	/// 创建道具
	/// </summary>
	/// <param name="prop"></param>
	/// <returns></returns>
	public static PropIcon Create(Prop prop)
	{
		GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Prop/PropIcon.prefab");
		PropIcon ret = obj.GetComponent<PropIcon>();
		ret.Prop = prop;
		return ret;
	}
}
