/*
 * A red badge that shows a count. Count hides the badge for values below 1 and caps the shown
 * number at maxCount. Positioning works as in RedPoint: Start turns the anchor into a shared
 * anchor and pivot point plus an offset, unless fixedPosition is set. Create instantiates the
 * prefab, stores the placement and sets the count.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class RedPointTip : MonoBehaviour
{
	[SerializeField,Header("数量文本")]
	private UIText m_countTip=null;
	[SerializeField, Header("显示最大值")]
	private int maxCount = 99;
	[SerializeField, Header("红点相对位置")]
	private IconAnchor anchor = IconAnchor.UpperLeft;
	[SerializeField, Header("位置偏移")]
	private Vector2 _offset = Vector2.zero;
	[SerializeField, Header("固定位置：勾选后相对位置和偏移将不进行计算")]
	private bool fixedPosition = false;

	private int count = 0;
	public int Count
	{
		set
		{
			// Zero or negative input, such as -3, stores 0 and hides the badge.
			if (value < 1)
			{
				count = 0;
				gameObject.SetActive(false);
			}
			else
			{
				count = value;
				gameObject.SetActive(true);
				// With maxCount 99, 150 shows "99+" and 99 shows "99". count keeps the real value.
				m_countTip.text = value > maxCount ? maxCount + "+" : value.ToString();
			}
		}
		get { return count; }
	}

	void Start()
	{
		if (!fixedPosition)
			InitPosition();
	}

	private void InitPosition()
	{
		var rectTransform = transform as RectTransform;
		int index = (int)anchor;
		// Same 3x3 mapping as RedPoint: index 7 gives (0.5, 1).
		var position = new Vector2(index % 3 * 0.5f, index / 3 * 0.5f);
		rectTransform.anchorMin = position;
		rectTransform.anchorMax = position;
		rectTransform.pivot = position;
		rectTransform.anchoredPosition = _offset;
	}


	public static RedPointTip Create(Component parent, IconAnchor anchor = IconAnchor.UpperLeft, int count = 0, Vector2 offset = default(Vector2))
	{
		var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/RedPoint/RedPointTip.prefab", parent.transform, false);
		var t = go.GetComponent<RedPointTip>();
		t.anchor = anchor;
		t._offset = offset;
		// Going through the property means the default count of 0 hides the badge straight away.
		t.Count = count;
		return t;
	}
}
