/*
 * Base for plain-class singletons: subclasses set sInstance, Instance returns it, the constructor
 * asserts none exists yet, and the finalizer clears it.
 */
using UnityEngine;

namespace Core
{
    public abstract class Singleton<T> where T : class
    {
        public static T Instance
        {
            get
            {
                return sInstance;
            }
        }

        protected static T sInstance;

        protected Singleton()
        {
            Debug.Assert(sInstance == null);
        }

        ~Singleton()
        {
            sInstance = null;
        }
    }
}
