/*
 * Closes when a click lands directly on the window's own root object.
 */
using Core;
using UnityEngine;
using UnityEngine.EventSystems;

public class MonthCardInfoWindow : UIWindow, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.pointerEnter == this.gameObject) Close();
	}
}
