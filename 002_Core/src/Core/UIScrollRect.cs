using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Core
{
    /// <summary>
    /// A ScrollRect that tells listeners when a drag begins and ends.
    /// </summary>
    public class UIScrollRect : ScrollRect
    {
        public event Action<PointerEventData> BeginDrag;
        public event Action<PointerEventData> EndDrag;

        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            BeginDrag?.Invoke(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            EndDrag?.Invoke(eventData);
        }
    }
}
