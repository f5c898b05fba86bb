using UnityEngine;

namespace Core
{
    public abstract class SingletonBehaviour<T> : MonoBehaviour where T : Component
    {
        public static T Instance
        {
            get
            {
                return sInstance;
            }
        }

        protected static T sInstance;

        protected virtual void Awake()
        {
            // The base only asserts. Subclasses must assign sInstance themselves, normally after
            // calling base.Awake.
            Debug.Assert(sInstance == null);
        }

        protected virtual void OnDestroy()
        {
            // This clears the slot only when the destroyed instance is the one held in
            // sInstance.
            if (ReferenceEquals(sInstance, this))
                sInstance = null;
        }
    }
}
