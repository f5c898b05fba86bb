/*
 * Forwards Unity's 3D OnCollisionStay message to EvtCollisionStay subscribers, with this component
 * as the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnCollisionStay : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collision> EvtCollisionStay
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtCollisionStay -= value;
                _evtCollisionStay += value;
            }

            remove { _evtCollisionStay -= value; }
        }

        protected Action<MonoBehaviour, Collision> _evtCollisionStay;

        protected void OnCollisionStay(Collision collision)
        {
            _evtCollisionStay?.Invoke(this, collision);
        }
    }
}
