// Stand-in of the Unity engine written for this project: UnityEngine.GameObject with its components,
// active state (running OnEnable/OnDisable through the player loop), Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Root objects of the loaded scene (and those kept by DontDestroyOnLoad).
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // Set on loaded prefab assets (and copies under construction): outside the scene, never active.
        internal bool m_OutsideScene;
        internal bool m_DontDestroyOnLoad;
        string m_Tag = "Untagged";

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, false, false)
        {
        }

        internal GameObject(string name, bool rectTransform, bool outsideScene)
        {
            this.name = name;
            m_OutsideScene = outsideScene;
            Transform t = rectTransform ? new RectTransform() : new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
            if (!outsideScene)
            {
                s_Roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is kept here; Unity throws when the tag is not one defined in the
            // project's tags.
            set { m_Tag = value; }
        }

        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf)
                {
                    return false;
                }
                Transform parent = transform.m_Parent;
                return parent != null ? parent.gameObject.activeInHierarchy : !m_OutsideScene;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            RefreshActive(was);
        }

        internal void RefreshActive(bool was)
        {
            bool now = activeInHierarchy;
            if (now != was)
            {
                PlayerLoop.SetTreeActive(this, now);
            }
        }

        // Finds an active object of the scene by name, or by path "root/child".
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (slash >= 0)
                {
                    if (root.name == name.Substring(0, slash) && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(name.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                    }
                    continue;
                }
                GameObject found = FindActive(root, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.transform.m_Children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            AddRequiredComponents(componentType);
            return AddComponentAlone(componentType);
        }

        // The components that componentType's RequireComponent attributes name and the object lacks.
        internal void AddRequiredComponents(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!require.m_Type0.IsAbstract && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
        }

        // The component without those it requires, as a scene or prefab file lists it beside them.
        internal Component AddComponentAlone(Type componentType)
        {
            if (componentType == typeof(RectTransform))
            {
                return ToRectTransform();
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            c.OnAdded();
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && activeInHierarchy)
            {
                PlayerLoop.Activate(b);
            }
            return c;
        }

        // A UI object's Transform becomes a RectTransform in the same place of the hierarchy.
        RectTransform ToRectTransform()
        {
            Transform old = transform;
            RectTransform rt = old as RectTransform;
            if (rt != null)
            {
                return rt;
            }
            rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children)
            {
                child.m_Parent = rt;
            }
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.localPosition = old.localPosition;
            m_Components[0] = rt;
            old.m_Destroyed = true;
            return rt;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            result.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.m_Children)
            {
                CollectInChildren(child.gameObject, includeInactive, result);
            }
        }

        // Calls the method of that name on every MonoBehaviour of this object, with the value when the
        // method takes one parameter.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour))
                {
                    continue;
                }
                for (Type type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    MethodInfo method = null;
                    foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length <= 1)
                        {
                            method = m;
                            break;
                        }
                    }
                    if (method != null)
                    {
                        received = true;
                        PlayerLoop.Call(c, method, method.GetParameters().Length == 1 ? new object[] { value } : null);
                        break;
                    }
                }
            }
            if (!received)
            {
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
            }
        }
    }
}
