/*
 * Forwards Unity's 3D OnCollisionExit message to EvtCollisionExit subscribers, with this component
 * as the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnCollisionExit : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collision> EvtCollisionExit
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtCollisionExit -= value;
                _evtCollisionExit += value;
            }

            remove { _evtCollisionExit -= value; }
        }

        protected Action<MonoBehaviour, Collision> _evtCollisionExit;

        protected void OnCollisionExit(Collision collision)
        {
            _evtCollisionExit?.Invoke(this, collision);
        }
    }
}
