/*
 * Forwards Unity's OnTriggerEnter2D message to EvtTriggerEnter2D subscribers, with this component
 * as the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTriggerEnter2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider2D> EvtTriggerEnter2D
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtTriggerEnter2D -= value;
                _evtTriggerEnter2D += value;
            }

            remove { _evtTriggerEnter2D -= value; }
        }

        protected Action<MonoBehaviour, Collider2D> _evtTriggerEnter2D;

        protected void OnTriggerEnter2D(Collider2D collision)
        {
            _evtTriggerEnter2D?.Invoke(this, collision);
        }
    }
}
