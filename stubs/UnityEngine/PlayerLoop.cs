// Stand-in of the Unity engine written for this project: the player loop. The host calls
// PlayerLoop.RunFrame once per frame; it runs the MonoBehaviour messages (found by reflection, any
// access level, virtual or not), coroutines, Invoke timers and the end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// The loop keeps its state in static lists. Activate registers a behaviour and sends Awake and
    /// OnEnable, while StartCoroutine, Invoke, AddEngine, Complete and QueueDestroy add work that
    /// RunFrame drains on later frames. Deactivate and the destroy methods send OnDisable and
    /// OnDestroy, end the behaviour's coroutines and drop its timers. Each message is looked up
    /// once per type and name and cached in s_Messages, with a null entry for a type that lacks it.
    /// Unlike Unity, RunFrame has no physics step, so it never sends FixedUpdate or collision
    /// messages.
    /// </summary>
    public static class PlayerLoop
    {
        // Awoken, not destroyed behaviours.
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly ConcurrentQueue<AsyncOperation> s_Completed = new ConcurrentQueue<AsyncOperation>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        // The engine's components set going (an animator, a nav agent given a destination).
        static readonly List<Behaviour> s_Engine = new List<Behaviour>();

        // The thread that runs the frames (until the first frame, any thread counts as it).
        static int s_MainThread;

        internal static bool IsMainThread
        {
            get { return s_MainThread == 0 || s_MainThread == Thread.CurrentThread.ManagedThreadId; }
        }

        class InvokeTimer
        {
            public MonoBehaviour target;
            public string methodName;
            public float time;
        }

        // Runs one frame: Time advances, finished async operations complete, a scene load asked for
        // last frame happens, then Start for new behaviours, Update, coroutines, Invoke timers, the
        // engine's animators and nav agents, LateUpdate and the destroys that are due.
        public static void RunFrame(float deltaTime)
        {
            s_MainThread = Thread.CurrentThread.ManagedThreadId;
            Time.Advance(deltaTime);
            AsyncOperation operation;
            while (s_Completed.TryDequeue(out operation))
            {
                try
                {
                    operation.Finish();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            SceneManagement.SceneManager.LoadPendingScene();

            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    // Start's return value is discarded, so a Start written as an IEnumerator only
                    // builds its iterator and none of its body runs; Unity runs such a Start as a
                    // coroutine.
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Send(b, "Update");
                }
            }

            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && c.IsReady())
                {
                    c.Step();
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);

            foreach (InvokeTimer timer in s_Invokes.ToArray())
            {
                if (timer.time <= Time.time)
                {
                    s_Invokes.Remove(timer);
                    if (!timer.target.m_Destroyed)
                    {
                        CallByName(timer.target, timer.methodName);
                    }
                }
            }

            s_Engine.RemoveAll(b => b.m_Destroyed);
            foreach (Behaviour b in s_Engine.ToArray())
            {
                if (b.isActiveAndEnabled)
                {
                    b.EngineUpdate(deltaTime);
                }
            }

            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
                {
                    Send(b, "LateUpdate");
                }
            }

            foreach (KeyValuePair<Object, float> pair in s_Destroys.ToArray())
            {
                if (pair.Value <= Time.time)
                {
                    s_Destroys.Remove(pair);
                    DestroyNow(pair.Key);
                }
            }
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(b.GetType(), message);
            MethodInfo method;
            if (!s_Messages.TryGetValue(key, out method))
            {
                for (Type type = key.Key; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Messages[key] = method;
            }
            if (method != null)
            {
                Call(b, method, null);
            }
        }

        static void CallByName(MonoBehaviour b, string methodName)
        {
            for (Type type = b.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    Call(b, method, null);
                    return;
                }
            }
            Debug.LogError(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", b.GetType().Name, methodName));
        }

        // A script's exception is logged and the loop goes on, as in Unity.
        internal static void Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // Awake once (when the GameObject is first active), then OnEnable when enabled.
        internal static void Activate(MonoBehaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                s_Behaviours.Add(b);
                Send(b, "Awake");
            }
            if (b.m_Enabled && !b.m_EnableCalled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_EnableCalled = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour b, bool stopCoroutines)
        {
            if (b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                Send(b, "OnDisable");
            }
            if (stopCoroutines)
            {
                foreach (Coroutine c in s_Coroutines)
                {
                    if (c.m_Owner == b)
                    {
                        c.m_Done = true;
                    }
                }
            }
        }

        // The GameObject's activeInHierarchy changed: its behaviours and those of its children that are
        // active themselves follow. Deactivation stops their coroutines, as in Unity.
        internal static void SetTreeActive(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_Destroyed)
                {
                    continue;
                }
                if (active)
                {
                    Activate(b);
                }
                else
                {
                    Deactivate(b, true);
                }
                if (go.activeInHierarchy != active)
                {
                    return;
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf && child.m_Parent == go.transform)
                {
                    SetTreeActive(child.gameObject, active);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void Invoke(MonoBehaviour target, string methodName, float time)
        {
            InvokeTimer timer = new InvokeTimer();
            timer.target = target;
            timer.methodName = methodName;
            timer.time = Time.time + time;
            s_Invokes.Add(timer);
        }

        internal static void AddEngine(Behaviour b)
        {
            s_Engine.Add(b);
        }

        internal static void Complete(AsyncOperation operation)
        {
            s_Completed.Enqueue(operation);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c, true);
                c.gameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            bool was = go.activeInHierarchy;
            go.m_ActiveSelf = false;
            if (was)
            {
                SetTreeActive(go, false);
            }
            List<GameObject> tree = new List<GameObject>();
            CollectTree(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.m_Awoken && !b.m_Destroyed)
                    {
                        Send(b, "OnDestroy");
                    }
                }
            }
            Transform t = go.transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            GameObject.s_Roots.Remove(go);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components)
                {
                    DestroyComponent(c, false);
                }
                g.m_Destroyed = true;
            }
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                CollectTree(child.gameObject, tree);
            }
        }

        // Marks the component destroyed; a behaviour still alive gets OnDisable (and OnDestroy when
        // asked) first.
        static void DestroyComponent(Component c, bool sendOnDestroy)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.m_Destroyed)
            {
                Deactivate(b, true);
                if (sendOnDestroy && b.m_Awoken)
                {
                    Send(b, "OnDestroy");
                }
                s_Behaviours.Remove(b);
                s_Invokes.RemoveAll(timer => timer.target == b);
            }
            c.m_Destroyed = true;
        }
    }
}
