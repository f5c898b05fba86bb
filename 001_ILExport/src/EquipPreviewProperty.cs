/*
 * Shows one stat row from a prefab. The private Create instantiates it and toggles its background,
 * and the public overloads fill either the name and value texts or a status tip. Each fill ends in
 * SetSize, which stores the row's height in Height so that EquipPreviewGroup can sum its rows.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
	/// <summary>
	/// 属性预览
	/// </summary>
	public class EquipPreviewProperty : MonoBehaviour
	{
		[SerializeField, Header("背景")]
		private GameObject bg = null;
		[SerializeField, Header("属性名字")]
		private UIText m_title = null;
		[SerializeField, Header("属性值")]
		private UIText m_value = null;
		[SerializeField, Header("状态提示")]
		private GameObject m_tip = null;

		/// <summary>
		/// Set only by SetSize, so it stays zero until one of the SetPrpperty overloads runs.
		/// </summary>
		public float Height { get; private set; }

		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="description"></param>
		public void SetPrpperty(Pair<string, string> description)
		{
			m_title.text = description.Key;
			m_value.text = description.Value;
			m_tip.SetActive(false);
			SetSize();
		}

		/// <summary>
		/// 设置状态
		/// </summary>
		/// <param name="type"></param>
		/// <param name="has"></param>
		public void SetPrpperty(byte type,bool has)
		{
			// Hides the value text and lets has decide whether the tip shows. The title text keeps
			// whatever the prefab holds.
			m_value.gameObject.SetActive(false);
			m_tip.SetActive(has);
			SetSize();
		}

		private void SetSize()
		{
			// The height follows the title's preferred height plus 10, so a preferred height of 30
			// gives a 40-tall row and the row grows with its title text.
			Height = m_title.preferredHeight + 10;
			(transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Height);
		}

		private static EquipPreviewProperty Create(Transform parent,bool showBg)
		{
			GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/EquipPreview/EquipPreviewProperty.prefab", parent, false);
			EquipPreviewProperty view = obj.GetComponent<EquipPreviewProperty>();
			view.bg.SetActive(showBg);
			return view;
		}
	
		public static EquipPreviewProperty Create(Transform parent, Pair<string,string> description, bool showBg)
		{
			EquipPreviewProperty view = Create(parent,showBg);
			view.SetPrpperty(description);
			return view;
		}
		public static EquipPreviewProperty Create(Transform parent, byte type,bool has, bool showBg)
		{
			EquipPreviewProperty view = Create(parent,showBg);
			view.SetPrpperty(type,has);
			return view;
		}
	}
