using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of RadioButtons of which at most one is selected. Buttons set on the prefab join the
/// group on Awake, others are added by code. Selecting a button, by a click or by SetSelectBtn,
/// deselects the others and raises listener with it.
/// </summary>
public class Buttongroup : MonoBehaviour
{
    public List<RadioButton> buttons = new List<RadioButton>();

    [NonSerialized]
    public Action<RadioButton> listener;

    private RadioButton selectButton;

    /// <summary>
    /// The selected button, or null when none is.
    /// </summary>
    public RadioButton SelectButton
    {
        get { return selectButton; }
    }

    private void Awake()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].listener += ButtonSelectHandler;
        }
    }

    public void AddButton(RadioButton btn)
    {
        buttons.Add(btn);
        btn.listener += ButtonSelectHandler;
    }

    public void AddButtons(RadioButton[] btns)
    {
        for (int i = 0; i < btns.Length; i++)
        {
            AddButton(btns[i]);
        }
    }

    /// <summary>
    /// Leaves the buttons themselves in place; only the group forgets them.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].listener -= ButtonSelectHandler;
        }
        buttons.Clear();
        selectButton = null;
    }

    /// <summary>
    /// Selects the button whose Index is index, as a click on it would; no such button changes
    /// nothing.
    /// </summary>
    public void SetSelectBtn(int index)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].Index == index)
            {
                buttons[i].SelectStatus = true;
                ButtonSelectHandler(buttons[i]);
                return;
            }
        }
    }

    public void UnSelectBtn()
    {
        if (selectButton != null)
        {
            selectButton.SelectStatus = false;
            selectButton = null;
        }
    }

    private void ButtonSelectHandler(RadioButton btn)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i] != btn)
            {
                buttons[i].SelectStatus = false;
            }
        }
        selectButton = btn;
        listener?.Invoke(btn);
    }
}
