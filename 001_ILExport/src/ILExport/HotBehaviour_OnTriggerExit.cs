/*
 * Forwards Unity's 3D OnTriggerExit message to EvtTriggerExit subscribers, with this component as
 * the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTriggerExit : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider> EvtTriggerExit
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtTriggerExit -= value;
                _evtTriggerExit += value;
            }

            remove { _evtTriggerExit -= value; }
        }

        protected Action<MonoBehaviour, Collider> _evtTriggerExit;

        protected void OnTriggerExit(Collider other)
        {
            _evtTriggerExit?.Invoke(this, other);
        }
    }
}
