// Stand-in of the Unity engine written for this project: UnityEngine.Component, Behaviour and
// MonoBehaviour (coroutines and Invoke run by the PlayerLoop).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        /// <summary>
        /// Read-only in this stub; Unity's Component.tag can also be set, changing the tag of its
        /// GameObject.
        /// </summary>
        public string tag
        {
            get { return m_GameObject.tag; }
        }

        internal override string GetName()
        {
            return m_GameObject.name;
        }

        internal override void SetName(string value)
        {
            m_GameObject.name = value;
        }

        // Called once the component is on its GameObject (before Awake).
        internal virtual void OnAdded()
        {
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                if (value == m_Enabled)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.m_Awoken && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        PlayerLoop.Activate(b);
                    }
                    else
                    {
                        PlayerLoop.Deactivate(b, false);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        bool m_Going;

        // An engine component set going (an animator, a nav agent) acts each frame from then on,
        // while active and enabled.
        internal void Go()
        {
            if (!m_Going)
            {
                m_Going = true;
                PlayerLoop.AddEngine(this);
            }
        }

        internal virtual void EngineUpdate(float deltaTime)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_EnableCalled;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", name));
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_Done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
