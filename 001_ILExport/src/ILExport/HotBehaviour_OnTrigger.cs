/*
 * Relays Unity's 3D trigger enter, exit and stay messages to C# subscribers, passing this
 * component as the sender along with the other Collider. Each event has its own backing delegate.
 * When Unity calls the matching protected method, that method invokes the delegate, and does
 * nothing when it is empty.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTrigger : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider> EvtTriggerEnter
        {
            add
            {
                // Removing before adding makes a repeat subscribe a no-op: a handler added twice
                // still runs once per trigger message.
                _evtTriggerEnter -= value;
                _evtTriggerEnter += value;
            }

            remove { _evtTriggerEnter -= value; }
        }

        public event Action<MonoBehaviour, Collider> EvtTriggerExit
        {
            add
            {
                _evtTriggerExit -= value;
                _evtTriggerExit += value;
            }

            remove { _evtTriggerExit -= value; }
        }

        public event Action<MonoBehaviour, Collider> EvtTriggerStay
        {
            add
            {
                _evtTriggerStay -= value;
                _evtTriggerStay += value;
            }

            remove { _evtTriggerStay -= value; }
        }

        /// <summary>
        /// These backing delegates are protected, so subclasses can invoke or overwrite them
        /// directly without going through the add accessors' duplicate guard.
        /// </summary>
        protected Action<MonoBehaviour, Collider> _evtTriggerEnter;
        protected Action<MonoBehaviour, Collider> _evtTriggerExit;
        protected Action<MonoBehaviour, Collider> _evtTriggerStay;

        protected void OnTriggerEnter(Collider other)
        {
            _evtTriggerEnter?.Invoke(this, other);
        }

        protected void OnTriggerExit(Collider other)
        {
            _evtTriggerExit?.Invoke(this, other);
        }

        protected void OnTriggerStay(Collider other)
        {
            _evtTriggerStay?.Invoke(this, other);
        }
    }
}
