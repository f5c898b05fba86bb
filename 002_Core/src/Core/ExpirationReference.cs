/*
 * Base for reference-counted objects that expire: IsExpired holds once RefCount is zero or less
 * and ExpirationTime seconds have passed since RefCount was last set; a negative ExpirationTime
 * never expires.
 */
using UnityEngine;

namespace Core
{
    public abstract class ExpirationReference
    {
        private int activeTime;
        private int refCount;

        /// <summary>
        /// 过期时间
        /// </summary>
        public int ExpirationTime { get; set; }

        /// <summary>
        /// 引用计数
        /// </summary>
        public int RefCount
        {
            get
            {
                return refCount;
            }
            set
            {
                refCount = value;
                // Truncated to whole seconds: a set at 12.9 stores 12, so with ExpirationTime 5
                // expiry starts at 17.0.
                activeTime = (int)Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// 资源是否已经过期
        /// </summary>
        /// <returns></returns>
        public bool IsExpired()
        {
            return RefCount <= 0 && (ExpirationTime >= 0 &&
                activeTime + ExpirationTime <= Time.realtimeSinceStartup);
        }
    }
}
