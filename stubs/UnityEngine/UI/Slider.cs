// Part of the Unity engine stand-in written for this project: UnityEngine.UI.Slider; value is kept
// within minValue..maxValue and raises onValueChanged when it changes.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : Selectable, IDragHandler
    {
        [System.Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        // Serialized as in Unity: a loaded prefab's slider has its fill.
        [SerializeField]
        private RectTransform m_FillRect;
        private float m_MinValue = 0f;
        private float m_MaxValue = 1f;
        private float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public RectTransform fillRect
        {
            get { return m_FillRect; }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        protected virtual void Set(float input)
        {
            float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            m_OnValueChanged.Invoke(newValue);
        }

        /// <summary>
        /// Empty in this stub, so a drag never changes the value; Unity's Slider moves its value to
        /// the pointer's position on drag.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
        }
    }
}
