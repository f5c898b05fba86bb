/*
 * Relays Unity's begin-drag event on this object to EventChainDispatcher, passing its transform,
 * the event data and both begin-drag handler delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventChainBeginDragListener : MonoBehaviour, IBeginDragHandler
{
    public void OnBeginDrag(PointerEventData eventData)
    {
        EventChainDispatcher.Dispatch<IMyUpBeginDragHandler, IMyBeginDragHandler>(transform, eventData, EventChainDispatcher.MyUpBeginDragHandler, EventChainDispatcher.MyBeginDragHandler);
    }
}
