// Part of the Unity engine stand-in written for this project: UnityEngine.UI.ScrollRect; the
// normalized positions are plain values that raise onValueChanged when they change. Nothing scrolls.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        public enum MovementType
        {
            Elastic = 1,
            Clamped = 2
        }

        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        // Serialized as in Unity: a loaded prefab's scroll view has its content and viewport.
        [SerializeField]
        private RectTransform m_Content;
        [SerializeField]
        private RectTransform m_Viewport;
        private bool m_Horizontal = true;
        private bool m_Vertical = true;
        private MovementType m_MovementType = MovementType.Elastic;
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        // Content at its top-left.
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public RectTransform content
        {
            get { return m_Content; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public MovementType movementType
        {
            get { return m_MovementType; }
            set { m_MovementType = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set
            {
                // The event fires at once inside the setter, with the value as given. Unity
                // instead moves the content and raises onValueChanged later, from its late update,
                // with the position read back from the content.
                if (m_NormalizedPosition != value)
                {
                    m_NormalizedPosition = value;
                    m_OnValueChanged.Invoke(value);
                }
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
