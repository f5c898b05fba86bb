/*
 * Counts outstanding AsyncHandle tokens and invokes OnComplete when the last one created finishes.
 */
using UnityEngine;

namespace Core
{
    public class AsyncCombiner
    {
        public event CallBack0 OnComplete;
        byte count = 0;

        /// <summary>
        /// 最大的限制，受计数类型制约
        /// </summary>
        public AsyncHandle CreateAsyncHandle()
        {
            // The byte counter limits live handles to 255; past that, an error is logged and null
            // is returned.
            if (count >= 255)
            {
                Debug.LogError("Out of limit 255");
                return null;
            }

            count++;
            return new AsyncHandle(this);
        }

        internal void Finish()
        {
            count--;

            if (count <= 0)
                OnComplete.Invoke();
        }
    }
}
