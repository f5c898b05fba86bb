/*
 * Abstract base for timer-owning components that receive named commands and unregister every
 * command on destroy.
 */
using UnityEngine;
using Core;

public abstract class CmdComponent : TimerComponent, Core.ICmdReceiver
{
    protected virtual void Awake()
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        this.UnRegistAllCmd();
    }

    public abstract void HandlerCmd(string cmd, params object[] args);
}
