/*
 * Builds an equipment stat panel from a prefab. CreateLevelGroup titles it with a localized string
 * that carries the equipment's max level. It then adds one EquipPreviewProperty row per stat
 * description under the layout container and sizes itself to the title height plus the rows'
 * heights. CreateWear yields a group collapsed to zero height.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;
	/// <summary>
	/// 装备属性组
	/// </summary>
	public class EquipPreviewGroup : MonoBehaviour
	{

		[SerializeField, Header("属性名字")] private UIText m_name = null;
		[SerializeField,Header("顶部")]
		private RectTransform m_top = null;
		[SerializeField,Header("容器")]
		private VerticalLayoutGroup m_content = null;
		[SerializeField,Header("容器Transform")]
		private RectTransform m_rect = null;
		/// <summary>
		/// Fixed space kept for the title area and added before any row height is counted.
		/// </summary>
		private const float titleHeight = 90f;

		/// <summary>
		/// 设置满级属性
		/// </summary>
		/// <param name="equip"></param>
		public void SetLevelPropertys(HeroEquip equip)
		{
			m_name.text = Language.Trans("##8675",equip.t_maxLevel);
			SetPropertys(equip.GetMaxEquipProperty());
		}

		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="propertyCollect"></param>
		private void SetPropertys(StatusPropertyCollect propertyCollect)
		{
			// Each description pair becomes one row, with the key shown as the stat name and the
			// value as its text.
			List<Pair<string, string>> ss = propertyCollect.GetAllDescriptions(true);
			bool showBg = true;
			float height = titleHeight;
			// Row backgrounds alternate on, off, on and so on. With two rows of height 40 and 50
			// the group becomes 90 + 40 + 50 = 180 tall, and with no descriptions it stays at 90.
			foreach(Pair<string,string> s in ss)
			{
				height += EquipPreviewProperty.Create(m_content.transform, s, showBg).Height;
				showBg = !showBg;
			}
			SetSize(height);
		}
		/// <summary>
		/// 设置穿戴属性
		/// </summary>
		/// <param name="hero"></param>
		/// <param name="equip"></param>
		public void SetWear(Hero hero, HeroEquip equip)
		{
			SetSize(0);
		}

		private void SetSize(float height)
		{
			(transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		}
		/// <summary>
		/// Instantiates the group prefab synchronously under parent without keeping world position.
		/// The public factory methods fill it right after.
		/// </summary>
		private static EquipPreviewGroup Create(Transform parent)
		{
			GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/EquipPreview/EquipPreviewGroup.prefab", parent, false);
			return obj.GetComponent<EquipPreviewGroup>();
		}
		/// <summary>
		/// 满级属性
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="equip"></param>
		/// <returns></returns>
		public static EquipPreviewGroup CreateLevelGroup(Transform parent, HeroEquip equip)
		{
			EquipPreviewGroup view = Create(parent);
			view.SetLevelPropertys(equip);
			return view;
		}
		/// <summary>
		/// 穿戴属性
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="hero"></param>
		/// <param name="equip"></param>
		/// <returns></returns>
		public static EquipPreviewGroup CreateWear(Transform parent, Hero hero, HeroEquip equip)
		{
			EquipPreviewGroup view = Create(parent);
			view.SetWear(hero, equip);
			return view;
		}
	}
