using System;
using System.Collections.Generic;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

/// <summary>
/// Lets a patch type that is a coroutine (IEnumerator&lt;object&gt;) run through the game's
/// StartCoroutine. The patch's objects are already CLR objects in this runtime, so the instance
/// itself stands for the coroutine.
/// </summary>
public class CoroutineAdapter : CrossBindingAdaptor
{
    public override Type BaseCLRType
    {
        get { return typeof(IEnumerator<object>); }
    }

    public override Type AdaptorType
    {
        get { return typeof(IEnumerator<object>); }
    }

    public override object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance)
    {
        return instance;
    }
}
