/*
 * Forwards Unity's 3D OnTriggerEnter message to EvtTriggerEnter subscribers, with this component
 * as the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnTriggerEnter : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collider> EvtTriggerEnter
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtTriggerEnter -= value;
                _evtTriggerEnter += value;
            }

            remove { _evtTriggerEnter -= value; }
        }

        protected Action<MonoBehaviour, Collider> _evtTriggerEnter;

        protected void OnTriggerEnter(Collider other)
        {
            _evtTriggerEnter?.Invoke(this, other);
        }
    }
}
