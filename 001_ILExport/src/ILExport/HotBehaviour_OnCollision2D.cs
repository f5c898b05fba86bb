/*
 * Relays Unity's 2D collision enter, stay and exit messages to C# subscribers, passing this
 * component as the sender along with the Collision2D. Callers subscribe through the three events.
 * When Unity calls the matching protected method, that method calls the stored delegate, and does
 * nothing if no one has subscribed.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnCollision2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collision2D> EvtCollisionEnter2D
        {
            add
            {
                // Removing before adding makes a repeat subscribe a no-op: a handler added twice
                // still runs once per collision.
                _evtCollisionEnter2D -= value;
                _evtCollisionEnter2D += value;
            }

            remove { _evtCollisionEnter2D -= value; }
        }

        public event Action<MonoBehaviour, Collision2D> EvtCollisionStay2D
        {
            add
            {
                _evtCollisionStay2D -= value;
                _evtCollisionStay2D += value;
            }

            remove { _evtCollisionStay2D -= value; }
        }

        public event Action<MonoBehaviour, Collision2D> EvtCollisionExit2D
        {
            add
            {
                _evtCollisionExit2D -= value;
                _evtCollisionExit2D += value;
            }

            remove { _evtCollisionExit2D -= value; }
        }

        /// <summary>
        /// These backing delegates are protected, so subclasses can invoke or overwrite them
        /// directly and bypass the duplicate guard in the add accessors.
        /// </summary>
        protected Action<MonoBehaviour, Collision2D> _evtCollisionEnter2D;
        protected Action<MonoBehaviour, Collision2D> _evtCollisionStay2D;
        protected Action<MonoBehaviour, Collision2D> _evtCollisionExit2D;

        protected void OnCollisionEnter2D(Collision2D collision)
        {
            _evtCollisionEnter2D?.Invoke(this, collision);
        }

        protected void OnCollisionStay2D(Collision2D collision)
        {
            _evtCollisionStay2D?.Invoke(this, collision);
        }

        protected void OnCollisionExit2D(Collision2D collision)
        {
            _evtCollisionExit2D?.Invoke(this, collision);
        }
    }
}
