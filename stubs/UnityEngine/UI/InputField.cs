// Part of the Unity engine stand-in written for this project: UnityEngine.UI.InputField; text set in
// code passes onValidateInput character by character and raises onValueChanged; nothing leaves the
// field, so onEndEdit is not raised.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [System.Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [System.Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected Text m_TextComponent;
        protected string m_Text = string.Empty;

        private SubmitEvent m_OnEndEdit = new SubmitEvent();
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private OnValidateInput m_OnValidateInput;
        private bool m_AllowInput;

        public Text textComponent
        {
            get { return m_TextComponent; }
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value); }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
        }

        public OnValidateInput onValidateInput
        {
            get { return m_OnValidateInput; }
            set { m_OnValidateInput = value; }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            // Focus is granted at once here, with no check for a text component or font. Unity
            // makes those checks and only schedules activation, so its isFocused stays false until
            // the next update.
            m_AllowInput = true;
        }

        private void SetText(string value)
        {
            if (m_Text == value)
            {
                return;
            }
            if (value == null)
            {
                value = "";
            }
            if (m_OnValidateInput != null)
            {
                // A character the validator turns into '\0' is dropped.
                m_Text = "";
                foreach (char c in value)
                {
                    char validated = m_OnValidateInput(m_Text, m_Text.Length, c);
                    if (validated != 0)
                    {
                        m_Text += validated;
                    }
                }
            }
            else
            {
                m_Text = value;
            }
            m_OnValueChanged.Invoke(m_Text);
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
        }
    }
}
