/*
 * Relays Unity's pointer-down event on this object to EventChainDispatcher, passing its transform,
 * the event data and both pointer-down handler delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventChainPointerDownListener : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        EventChainDispatcher.Dispatch<IMyUpPointerDownHandler, IMyPointerDownHandler>(transform, eventData, EventChainDispatcher.MyUpPointerDownHandler, EventChainDispatcher.MyPointerDownHandler);
    }
}
