using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes a pointer or drag event up the hierarchy, from the given transform to the root, to the
/// components that implement the "My" handler interfaces. At each level the "My" handlers run
/// first, then the "MyUp" handlers; a handler returning true ends the chain after that level.
/// </summary>
public static class EventChainDispatcher
{
    public static readonly Func<IMyPointerDownHandler, PointerEventData, bool> MyPointerDownHandler = (h, d) => h.OnMyPointerDown(d);
    public static readonly Func<IMyUpPointerDownHandler, PointerEventData, bool> MyUpPointerDownHandler = (h, d) => h.OnMyUpPointerDown(d);
    public static readonly Func<IMyPointerUpHandler, PointerEventData, bool> MyPointerUpHandler = (h, d) => h.OnMyPointerUp(d);
    public static readonly Func<IMyUpPointerUpHandler, PointerEventData, bool> MyUpPointerUpHandler = (h, d) => h.OnMyUpPointerUp(d);
    public static readonly Func<IMyBeginDragHandler, PointerEventData, bool> MyBeginDragHandler = (h, d) => h.OnMyBeginDrag(d);
    public static readonly Func<IMyUpBeginDragHandler, PointerEventData, bool> MyUpBeginDragHandler = (h, d) => h.OnMyUpBeginDrag(d);
    public static readonly Func<IMyEndDragHandler, PointerEventData, bool> MyEndDragHandler = (h, d) => h.OnMyEndDrag(d);
    public static readonly Func<IMyUpEndDragHandler, PointerEventData, bool> MyUpEndDragHandler = (h, d) => h.OnMyUpEndDrag(d);

    public static void Dispatch<TUp, T>(Transform start, PointerEventData eventData, Func<TUp, PointerEventData, bool> upHandler, Func<T, PointerEventData, bool> handler)
    {
        for (Transform t = start; t != null; t = t.parent)
        {
            bool stop = false;
            foreach (T h in t.GetComponents<T>())
            {
                if (IsActive(h) && handler(h, eventData))
                {
                    stop = true;
                }
            }
            foreach (TUp h in t.GetComponents<TUp>())
            {
                if (IsActive(h) && upHandler(h, eventData))
                {
                    stop = true;
                }
            }
            if (stop)
            {
                return;
            }
        }
    }

    // Disabled behaviours get no events, as with the engine's own event handlers.
    private static bool IsActive(object handler)
    {
        Behaviour behaviour = handler as Behaviour;
        return behaviour == null || behaviour.isActiveAndEnabled;
    }
}
