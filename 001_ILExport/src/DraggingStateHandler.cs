/*
 * Tracks whether this object is being dragged and reports each drag start and end to subscribers
 * through one event, which passes this handler and the new state.
 */
using UnityEngine;

public class DraggingStateHandler : MonoBehaviour, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IEndDragHandler
{
    protected System.Action<DraggingStateHandler, bool> _draggingStateChanged;
    protected bool _isDragging = false;        //是否是拖拽状态
    public bool IsDragging
    {
        get { return _isDragging; }
    }
    public event System.Action<DraggingStateHandler, bool> OnDraggingStateChanged
    {
        // Removing before adding keeps a handler registered at most once, so subscribing it twice
        // still gives one call per change.
        add { _draggingStateChanged -= value; _draggingStateChanged += value; }
        remove { _draggingStateChanged -= value; }
    }
    #region [EventSystem function]
    public virtual void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        _isDragging = true;
        if (_draggingStateChanged != null)
            _draggingStateChanged(this, true);
    }

    public virtual void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        _isDragging = false;
        if (_draggingStateChanged != null)
            _draggingStateChanged(this, false);
    }
    #endregion
}
