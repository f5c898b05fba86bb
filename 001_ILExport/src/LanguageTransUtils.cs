using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a language key ("##id") for the Text on the same object and shows it translated; menus
/// call UpdateTxt to translate it again after the language changes.
/// </summary>
public class LanguageTransUtils : MonoBehaviour
{
    [SerializeField]
    private string m_key = "";

    public string Text
    {
        get { return m_key; }
        set
        {
            m_key = value;
            UpdateTxt();
        }
    }

    private void Awake()
    {
        UpdateTxt();
    }

    public void UpdateTxt()
    {
        Text text = GetComponent<Text>();
        if (text != null)
        {
            text.text = Language.Trans(m_key);
        }
    }
}
