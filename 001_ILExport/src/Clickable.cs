/*
 * Gives any UI element a click event: a pointer click on it invokes OnClick, which is set up in
 * the inspector or from code.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 可点击区域：点击时触发 OnClick（用于非按钮的图片、文本行、镂空区域等）
/// </summary>
public class Clickable : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent OnClick = new UnityEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick.Invoke();
    }
}
