/*
 * Forwards Unity's 3D OnTriggerStay message to EvtTriggerStay subscribers, with this component as
 * the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTriggerStay : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider> EvtTriggerStay
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtTriggerStay -= value;
                _evtTriggerStay += value;
            }

            remove { _evtTriggerStay -= value; }
        }

        protected Action<MonoBehaviour, Collider> _evtTriggerStay;

        protected void OnTriggerStay(Collider other)
        {
            _evtTriggerStay?.Invoke(this, other);
        }
    }
}
