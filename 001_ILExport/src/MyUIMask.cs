/*
 * Shows or hides this object as a mask. Show always activates it; a null or empty text hides the
 * animation object, and any other text shows the animation object and sets the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyUIMask : MonoBehaviour
{
    [SerializeField]
    protected GameObject _uiAnimation;

    [SerializeField]
    protected Text _uiText;

    public void Show(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            _uiAnimation?.SetActive(false);
        }
        else
        {
            _uiAnimation?.SetActive(true);
            if(_uiText!= null)
            {
                _uiText.text = text;
            }
        }

        gameObject.SetActive(true);
    }


    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
