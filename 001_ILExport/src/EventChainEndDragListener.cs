/*
 * Relays Unity's end-drag event on this object to EventChainDispatcher, passing its transform, the
 * event data and both end-drag handler delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventChainEndDragListener : MonoBehaviour, IEndDragHandler
{
    public void OnEndDrag(PointerEventData eventData)
    {
        EventChainDispatcher.Dispatch<IMyUpEndDragHandler, IMyEndDragHandler>(transform, eventData, EventChainDispatcher.MyUpEndDragHandler, EventChainDispatcher.MyEndDragHandler);
    }
}
