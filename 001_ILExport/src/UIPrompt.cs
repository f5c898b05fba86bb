/*
 * Base class for pop-up prompts that are loaded from a prefab and placed on top of UIManager's
 * CustomRoot. Each instance listens for the native back-key command. On that command it closes
 * itself only if it is still the last child of its parent, so only the topmost prompt responds.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class UIPrompt : NetWorkCmdComponent
{
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Native_KeyDown_Back");
    }

    public virtual void Close()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    protected static UIPrompt Show(string templateURL)
    {
        UIPrompt component = UnityEngine.Object.Instantiate<UIPrompt>(ResourceManager.Instance.LoadSync<GameObject>(templateURL).GetComponent<UIPrompt>(), UIManager.Instance.CustomRoot, false);
        component.transform.SetAsLastSibling();
        return component;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Native_KeyDown_Back")
        {
            Transform parent = this.transform.parent;
            if (this.transform.GetSiblingIndex() == (parent.childCount - 1))
            {
                this.Close();
            }
        }
    }

    /// <summary>
    /// Network replies are ignored here, and subclasses may override this to react to them.
    /// </summary>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
    }
}
