using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// A Slider that calls OnDownCall when pressed and OnDragCall while dragged, after the value
    /// has followed the pointer.
    /// </summary>
    public class UISlider : Slider
    {
        public Action<PointerEventData> OnDragCall;
        public Action<PointerEventData> OnDownCall;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            OnDownCall?.Invoke(eventData);
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            OnDragCall?.Invoke(eventData);
        }
    }
}
