/*
 * Forwards Unity's OnCollisionEnter2D message to EvtCollisionEnter2D subscribers, with this
 * component as the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnCollisionEnter2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collision2D> EvtCollisionEnter2D
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtCollisionEnter2D -= value;
                _evtCollisionEnter2D += value;
            }

            remove { _evtCollisionEnter2D -= value; }
        }

        protected Action<MonoBehaviour, Collision2D> _evtCollisionEnter2D;

        protected void OnCollisionEnter2D(Collision2D collision)
        {
            _evtCollisionEnter2D?.Invoke(this, collision);
        }
    }
}
