/*
 * Forwards Unity's OnCollisionExit2D message to EvtCollisionExit2D subscribers, with this
 * component as the sender. With no subscribers, the call does nothing.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnCollisionExit2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collision2D> EvtCollisionExit2D
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtCollisionExit2D -= value;
                _evtCollisionExit2D += value;
            }

            remove { _evtCollisionExit2D -= value; }
        }

        protected Action<MonoBehaviour, Collision2D> _evtCollisionExit2D;

        protected void OnCollisionExit2D(Collision2D collision)
        {
            _evtCollisionExit2D?.Invoke(this, collision);
        }
    }
}
