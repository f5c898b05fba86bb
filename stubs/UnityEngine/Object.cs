// Stand-in of the Unity engine written for this project: UnityEngine.Object, the base of every engine
// object, with Unity's null rule for destroyed objects, Instantiate (deep copy of a GameObject
// hierarchy, references into it remapped), Destroy (at the end of the frame) and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// HideFlags has no members here, unlike Unity's flags enum. CopyTree builds a map from every
    /// original GameObject, Transform and component to its copy, and CopyFields and CopyValue use
    /// that map to point references at the copies.
    /// </summary>
    public enum HideFlags
    {
    }

    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (ReferenceEquals(o, null) && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, GetType().FullName);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.QueueDestroy(obj, t);
            }
        }

        /// <summary>
        /// Unity warns and keeps nothing when the target is neither a root nor on a root; here the
        /// root of its hierarchy is marked instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
            }
        }

        // Instantiate: copies the whole GameObject hierarchy of the original (or only a plain copy for
        // assets such as materials), then copies the components' fields with references into the
        // copied hierarchy pointing at the copies. Awake and OnEnable run once the copy is in place.
        static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                // An original that is not a GameObject or a component, such as a ScriptableObject
                // or a material, gets a shallow member copy here, so its lists, arrays and object
                // fields are shared with the original; Unity gives the copy its own serialized
                // data.
                Object plain = (Object)original.MemberwiseClone();
                plain.name = original.name + "(Clone)";
                return plain;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";

            Transform t = copy.transform;
            if (parent == null || worldPositionStays)
            {
                Transform s = source.transform;
                t.localRotation = s.rotation;
                t.localScale = s.lossyScale;
                t.localPosition = s.position;
            }
            t.Attach(parent, worldPositionStays);
            copy.m_OutsideScene = false;
            if (parent == null)
            {
                GameObject.s_Roots.Add(copy);
            }
            if (copy.activeInHierarchy)
            {
                PlayerLoop.SetTreeActive(copy, true);
            }
            Object result;
            map.TryGetValue(original, out result);
            return result;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Transform st = source.transform;
            GameObject copy = new GameObject(source.name, st is RectTransform, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            Transform ct = copy.transform;
            ct.CopyLocal(st);
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                if (c is Behaviour)
                {
                    ((Behaviour)cc).m_Enabled = ((Behaviour)c).m_Enabled;
                }
                copy.m_Components.Add(cc);
                map[c] = cc;
            }
            if (parent != null)
            {
                ct.Attach(parent, false);
            }
            foreach (Transform child in st.m_Children)
            {
                CopyTree(child.gameObject, ct, map);
            }
            return copy;
        }

        // Serialized fields as Unity copies them: public or [SerializeField] fields of the project's
        // components; every field of the engine's own components (their state).
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        continue;
                    }
                    object value;
                    if (CopyValue(f.GetValue(from), map, 0, out value))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        // False when Unity would not serialize the value (the copy keeps its own default).
        static bool CopyValue(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            // A struct is kept as one boxed copy, so lists inside it stay shared and its
            // references into the hierarchy are not remapped, and null stays null. Unity
            // serializes a struct field by field, skips a non-serializable struct, and gives a
            // null list, array or serializable class field an empty instance in the copy.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            if (depth > 7)
            {
                return false;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    if (CopyValue(source.GetValue(i), map, depth + 1, out item))
                    {
                        array.SetValue(item, i);
                    }
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item;
                    list.Add(CopyValue(element, map, depth + 1, out item) ? item : null);
                }
                copy = list;
                return true;
            }
            if ((type.Attributes & TypeAttributes.Serializable) == 0 || type.Assembly == typeof(object).Assembly || value is Delegate)
            {
                return false;
            }
            object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object item;
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && CopyValue(f.GetValue(value), map, depth + 1, out item))
                    {
                        f.SetValue(instance, item);
                    }
                }
            }
            copy = instance;
            return true;
        }
    }
}
