/*
 * Forwards Unity's OnTriggerExit2D message to EvtTriggerExit2D subscribers, with this component as
 * the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTriggerExit2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider2D> EvtTriggerExit2D
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtTriggerExit2D -= value;
                _evtTriggerExit2D += value;
            }

            remove { _evtTriggerExit2D -= value; }
        }

        protected Action<MonoBehaviour, Collider2D> _evtTriggerExit2D;

        protected void OnTriggerExit2D(Collider2D collision)
        {
            _evtTriggerExit2D?.Invoke(this, collision);
        }
    }
}
