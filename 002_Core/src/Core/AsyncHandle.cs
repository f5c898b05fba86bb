/*
 * Single-use token from AsyncCombiner: the first Finish reports to it and clears the reference, so
 * later calls do nothing.
 */
using UnityEngine;

namespace Core
{
    public class AsyncHandle
    {
        AsyncCombiner combiner;

        internal AsyncHandle(AsyncCombiner combiner)
        {
            this.combiner = combiner;
        }

        public void Finish()
        {
            if (combiner != null)
            {
                combiner.Finish();
                combiner = null;
            }
        }
    }
}
