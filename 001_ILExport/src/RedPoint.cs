/*
 * A red dot badge for UI elements. Create instantiates the prefab under a parent and stores the
 * anchor and offset. Start then places the dot from those values unless fixedPosition is set. Tip
 * shows or hides it by toggling its GameObject.
 */
using UnityEngine;
using Core;

public class RedPoint : MonoBehaviour
{
	[SerializeField,Header("红点相对位置")]
	private IconAnchor anchor = IconAnchor.UpperLeft;
	[SerializeField, Header("位置偏移")]
	private Vector2 _offset = Vector2.zero;
	[SerializeField,Header("固定位置：勾选后相对位置和偏移将不进行计算")]
	private bool fixedPosition = false;
	public bool Tip
	{
		set { gameObject.SetActive(value); }
		get { return gameObject.activeSelf; }
	}

	void Start()
	{
		if(!fixedPosition)
			InitPosition();
	}

	private void InitPosition()
	{
		var rectTransform = transform as RectTransform;
		int index = (int)anchor;
		// The anchor index is read as a 3x3 grid. index%3 gives x in steps of 0.5, and index/3
		// gives y, so index 5 gives (1, 0.5).
		var position = new Vector2(index % 3 * 0.5f, index / 3 * 0.5f);
		rectTransform.anchorMin = position;
		rectTransform.anchorMax = position;
		rectTransform.pivot = position;
		rectTransform.anchoredPosition = _offset;
	}

	public static RedPoint Create(Component parent, IconAnchor anchor = IconAnchor.UpperRight, Vector2 offset = default(Vector2))
	{
		var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/RedPoint/RedPoint.prefab", parent.transform, false);
		var t = go.GetComponent<RedPoint>();
		// These fields are assigned right after instantiation, ahead of Start, so InitPosition
		// uses them.
		t.anchor = anchor;
		t._offset = offset;
		return t;
	}
}
