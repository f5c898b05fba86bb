/*
 * Uses the same deduplicating click event as BuildingAppearance. It also forwards raw pointer down
 * and up events from Unity's event system into EventChainDispatcher, starting at this transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BuildingAppearanceState : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    protected System.Action _onClick;

    public event System.Action OnClick
    {
        add
        {
            _onClick -= value;
            _onClick += value;
        }
        remove
        {
            _onClick -= value;
        }
    }

    public void OnClickHandler()
    {
        _onClick?.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Each Dispatch call pairs an up-handler interface with a plain handler interface and
        // passes the matching dispatcher delegates. Down and up events use separate pairs.
        EventChainDispatcher.Dispatch<IMyUpPointerDownHandler, IMyPointerDownHandler>
                (transform,
                eventData,
                EventChainDispatcher.MyUpPointerDownHandler,
                EventChainDispatcher.MyPointerDownHandler);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        EventChainDispatcher.Dispatch<IMyUpPointerUpHandler, IMyPointerUpHandler>
                (transform,
                eventData, 
                EventChainDispatcher.MyUpPointerUpHandler, 
                EventChainDispatcher.MyPointerUpHandler);
    }
}
