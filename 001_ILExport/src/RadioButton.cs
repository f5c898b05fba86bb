/*
 * Makes a Button act as one option in a radio group. A click marks it selected and reports it
 * through listener. The selected state shows selectImage, stops raycasts on its Graphic, and can
 * swap the label colour. Clearing the other options in the group is left to whatever handles
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RadioButton : MonoBehaviour
{
    [SerializeField]
    protected GameObject selectImage;

    [SerializeField]
    protected int index;

    public virtual int Index
    {
        set
        {
            index = value;
        }
        get
        {
            return index;
        }
    }


    [SerializeField]
    protected Text btnText = null;

    [SerializeField]
    protected bool swapTextColor = false;

    [SerializeField]
    protected Color selectTextColor = Color.white;

    private Color nativeTextColor;

    protected bool isSelect = false;
    /// <summary>
    /// Setting the same value returns early. The saved text colour is therefore only captured on a
    /// real false-to-true change.
    /// </summary>
    public virtual bool SelectStatus
    {
        set
        {
            if (isSelect == value)
            {
                return;
            }

            isSelect = value;
            if (selectImage != null)
            {
                selectImage.SetActive(value);
            }

            Graphic graphic = gameObject.GetComponent<Graphic>();
            if (graphic != null)
            {
                //防止点击按钮不同动画叠加
                gameObject.GetComponent<Graphic>().raycastTarget = !value;
            }

            // 改变按钮文本
            if (swapTextColor && btnText != null)
            {
                if (isSelect) {
                    // Keeps the colour the label had before selection so deselection can restore
                    // it. Because isSelect starts false, a false assignment before any selection
                    // returns early and never applies the unset colour.
                    nativeTextColor = btnText.color;
                    btnText.color = selectTextColor;
                } else {
                    btnText.color = nativeTextColor;
                }
            }
        }
        get
        {
            return isSelect;
        }
    }

    /// <summary>
    /// Not serialized, so it must be assigned at runtime.
    /// </summary>
    [NonSerialized]
    public Action<RadioButton> listener;

    protected virtual void Awake()
    {
        if (selectImage != null)
        {
            selectImage.SetActive(false);
        }

        // Requires a Button on the same GameObject. The click sets the state before calling
        // listener, so the listener sees this button already selected.
        gameObject.GetComponent<Button>().onClick.AddListener(() => {
            SelectStatus = true;

            listener?.Invoke(this);
        });
    }
}
