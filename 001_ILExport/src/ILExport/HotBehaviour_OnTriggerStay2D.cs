/*
 * Forwards Unity's OnTriggerStay2D message to EvtTriggerStay2D subscribers, with this component as
 * the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTriggerStay2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider2D> EvtTriggerStay2D
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtTriggerStay2D -= value;
                _evtTriggerStay2D += value;
            }

            remove { _evtTriggerStay2D -= value; }
        }

        protected Action<MonoBehaviour, Collider2D> _evtTriggerStay2D;

        protected void OnTriggerStay2D(Collider2D collision)
        {
            _evtTriggerStay2D?.Invoke(this, collision);
        }
    }
}
