/*
 * Relays Unity's 2D trigger enter, exit and stay messages to C# subscribers, passing this
 * component as the sender along with the other Collider2D. Each event has its own backing
 * delegate. When Unity calls the matching protected method, that method invokes the delegate, and
 * does nothing when it is empty.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTrigger2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider2D> EvtTriggerEnter2D
        {
            add
            {
                // Removing before adding makes a repeat subscribe a no-op: a handler added twice
                // still runs once per trigger message.
                _evtTriggerEnter2D -= value;
                _evtTriggerEnter2D += value;
            }

            remove { _evtTriggerEnter2D -= value; }
        }

        public event Action<MonoBehaviour, Collider2D> EvtTriggerExit2D
        {
            add
            {
                _evtTriggerExit2D -= value;
                _evtTriggerExit2D += value;
            }

            remove { _evtTriggerExit2D -= value; }
        }

        public event Action<MonoBehaviour, Collider2D> EvtTriggerStay2D
        {
            add
            {
                _evtTriggerStay2D -= value;
                _evtTriggerStay2D += value;
            }

            remove { _evtTriggerStay2D -= value; }
        }

        /// <summary>
        /// These backing delegates are protected, so subclasses can invoke or overwrite them
        /// directly without the add accessors' duplicate guard.
        /// </summary>
        protected Action<MonoBehaviour, Collider2D> _evtTriggerEnter2D;
        protected Action<MonoBehaviour, Collider2D> _evtTriggerExit2D;
        protected Action<MonoBehaviour, Collider2D> _evtTriggerStay2D;

        protected void OnTriggerEnter2D(Collider2D collision)
        {
            _evtTriggerEnter2D?.Invoke(this, collision);
        }

        protected void OnTriggerExit2D(Collider2D collision)
        {
            _evtTriggerExit2D?.Invoke(this, collision);
        }

        protected void OnTriggerStay2D(Collider2D collision)
        {
            _evtTriggerStay2D?.Invoke(this, collision);
        }
    }
}
