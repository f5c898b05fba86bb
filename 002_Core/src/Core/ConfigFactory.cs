/*
 * Lazily creates one T per closed type on first Instance access and returns that same object on
 * every later access.
 */
using UnityEngine;

namespace Core
{
    public abstract class ConfigFactory<T> : SampleLoader where T : SampleLoader, new()
    {
        protected static T mInstace;
        public static T Instance
        {
            get
            {
                if (mInstace == null)
                {
                    mInstace = new T();
                }

                return mInstace;
            }
        }
    }
}
