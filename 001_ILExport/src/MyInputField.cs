/*
 * Switches an InputField's display by platform. On the Windows editor and Windows player, the
 * field's own text component stays visible. On other platforms, that component is hidden and a
 * RichText copy of the typed text is shown instead, refreshed on every value change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入框
/// </summary>
[RequireComponent(typeof(InputField))]
public class MyInputField : MonoBehaviour
{
    #region Field
    [SerializeField]
    protected RichText _uiRichText;
    protected InputField _uiInput;
    #endregion

    #region MonoBehaviour
    protected void Awake()
    {
        _uiInput = GetComponent<InputField>();

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            _uiRichText.gameObject.SetActive(false);
            _uiInput.textComponent.gameObject.SetActive(true);
            // Removing the listener makes sure Windows builds never copy text into the hidden
            // RichText.
            _uiInput.onValueChanged.RemoveListener(OnTextChanged);
        }
        else
        {
            _uiRichText.gameObject.SetActive(true);
            _uiInput.textComponent.gameObject.SetActive(false);
            _uiInput.onValueChanged.AddListener(OnTextChanged);
        }
    }
    #endregion

    #region Method
    protected void OnTextChanged(string text)
    {
        _uiRichText.text = _uiInput.text;
    }
    #endregion
}
