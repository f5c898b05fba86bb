/*
 * A star item keeps a shown flag and calls the overridable StateChange hook only when SetState
 * actually flips that flag.
 */
using System;
using UnityEngine;

public class StarLevelItem : MonoBehaviour
{
    protected bool isShow;
    private byte index;

    public void SetState(bool value)
    {
        if (value == isShow) return;
        isShow = value;
        StateChange();
    }

    protected virtual void StateChange()
    {
    }

    public byte Index
    {
        get { return index; }
        set { index = value; }
    } 
}
