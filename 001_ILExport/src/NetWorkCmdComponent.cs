/*
 * Command receiver that listens for "cmd_network" and routes it to HandlerNetWorkCmd as a
 * requester and response pair.
 */
using UnityEngine;
using Core;

public abstract class NetWorkCmdComponent : CmdComponent
{
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "cmd_network")
        {
            // The 'as' casts give null for arguments of other types instead of throwing.
            this.HandlerNetWorkCmd(args[0] as MyNetRequester, args[1] as Core.INetResponse);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("cmd_network");
    }

    public abstract void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response);
}
