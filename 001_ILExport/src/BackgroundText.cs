/*
 * Exposes the text of the serialized UIText as a string property that other scripts can read and
 * replace.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

#pragma warning disable 0649

public class BackgroundText : MonoBehaviour {
    [SerializeField]
    private UIText text = null;
    public string Text
    {
        get
        {
            return text.text;
        }
        set
        {
            text.text = value;
        }
    }
}
