// Part of the Unity engine stand-in written for this project: UnityEngine.Events
// (UnityAction delegates and UnityEvent with run-time listeners and the persistent listeners that a
// prefab's inspector set: a target object and the name of its method, which takes the event's
// argument or none).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    internal class PersistentCall
    {
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        // Copied with the object that holds the event, its targets pointing into the copy; kept by
        // RemoveAllListeners and run before the run-time listeners, as in the engine.
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal void AddPersistentCall(Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName });
        }

        // A method that takes the event's argument gets it (the engine's dynamic call); one that
        // takes none is called without it.
        internal void InvokePersistentCalls(Type[] types, object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.m_Target)
                {
                    MethodInfo method = call.m_Target.GetType().GetMethod(call.m_MethodName, BindingFlags.Instance | BindingFlags.Public, null, types, null);
                    (method ?? call.m_Target.GetType().GetMethod(call.m_MethodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null)).Invoke(call.m_Target, BindingFlags.DoNotWrapExceptions, null, method != null ? args : null, null);
                }
            }
        }

        internal void AddCall(Delegate call)
        {
            m_Calls.Add(call);
        }

        internal void RemoveCall(Delegate call)
        {
            m_Calls.RemoveAll(c => c.Equals(call));
        }

        // A listener added or removed while the event runs takes effect from the next Invoke.
        internal Delegate[] GetCalls()
        {
            return m_Calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        public void Invoke()
        {
            InvokePersistentCalls(Type.EmptyTypes, null);
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction)call)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveCall(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistentCalls(new[] { typeof(T0) }, new object[] { arg0 });
            foreach (Delegate call in GetCalls())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
