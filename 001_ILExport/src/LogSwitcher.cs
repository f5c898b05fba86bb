/*
 * Wires two corner buttons, top-left and top-right, to LogButton.Open. Each click appends that
 * corner's key to one shared list kept for the object's life, so every call passes the whole
 * sequence of clicks so far by reference.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using System;
using Random = UnityEngine.Random;
public class LogSwitcher : MonoBehaviour
{
    [Header("LogButton打开按钮-左上")]
    [SerializeField]
    protected Clickable _uiLogButtonLT=null;
    [Header("LogButton打开按钮-右上")]
    [SerializeField]
    protected Clickable _uiLogButtonRT = null;
    protected List<LogButton.OpenKey> _logButtonOpenKeys = new List<LogButton.OpenKey>();


    private void Start()
    {
        _uiLogButtonLT.OnClick.AddListener(OnClickLogButtonLT);
        _uiLogButtonRT.OnClick.AddListener(OnClickLogButtonRT);
    }

    //打开
    protected void OnClickLogButtonLT()
    {
        _logButtonOpenKeys.Add(LogButton.OpenKey.Left);
        LogButton.Open(ref _logButtonOpenKeys);
    }
    protected void OnClickLogButtonRT()
    {
        _logButtonOpenKeys.Add(LogButton.OpenKey.Right);
        LogButton.Open(ref _logButtonOpenKeys);
    }

   
   
}
