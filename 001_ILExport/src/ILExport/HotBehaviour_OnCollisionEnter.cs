/*
 * Forwards Unity's 3D OnCollisionEnter message to EvtCollisionEnter subscribers, with this
 * component as the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnCollisionEnter : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collision> EvtCollisionEnter
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtCollisionEnter -= value;
                _evtCollisionEnter += value;
            }

            remove { _evtCollisionEnter -= value; }
        }

        protected Action<MonoBehaviour, Collision> _evtCollisionEnter;

        protected void OnCollisionEnter(Collision collision)
        {
            _evtCollisionEnter?.Invoke(this, collision);
        }
    }
}
