using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// groupbox 自适应大小
/// </summary>
public class BaseInfoListContainer : MonoBehaviour
{
	/// <summary>
	/// groupbox 自适应大小
	/// </summary>
	public void OnChildrenDimensionsChange()
	{
		// Marks this rect for a layout rebuild so the group resizes after a child changes height.
		LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
	}
}
