/*
 * A slider row with an icon. Value and MaxValue pass straight through to the UISlider. SetIcon
 * loads a sprite by path through ResourceManager, and ValueOnChange forwards a new value to
 * ValueChangeEvent.
 */
using UnityEngine;
using Core;
using System;

public class ResourseSliderItem : MonoBehaviour {

    [SerializeField]
    private UIImage icon_Img = null;
    [SerializeField]
    private UIText value_Txt = null;
    [SerializeField]
    private UISlider value_slider = null;
    
    private Action<float> ValueChangeEvent = null;

    // Use this for initialization
    void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
    
    public void ValueOnChange(float value)
    {
        // The null check makes ValueOnChange do nothing when no listener is set.
        if (ValueChangeEvent != null)
            ValueChangeEvent(value);
    }

    public void SetIcon(string url)
    {
        // The path is handed to ResourceManager.GetAsset unchanged, and the icon shows whatever
        // sprite that call returns.
        icon_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(url);
    }

    public float Value
    {
        get
        {
            return value_slider.value;
        }
        set
        {
            value_slider.value = value;
        }
    }

    public float MaxValue
    {
        get
        {
            return value_slider.maxValue;
        }
        set
        {
            value_slider.maxValue = value;
        }
    }
}
