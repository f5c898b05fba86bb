/*
 * Relays Unity's pointer-up event on this object to EventChainDispatcher, passing its transform,
 * the event data and both pointer-up handler delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventChainPointerUpListener : MonoBehaviour, IPointerUpHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        EventChainDispatcher.Dispatch<IMyUpPointerUpHandler, IMyPointerUpHandler>(transform, eventData, EventChainDispatcher.MyUpPointerUpHandler, EventChainDispatcher.MyPointerUpHandler);
    }
}
