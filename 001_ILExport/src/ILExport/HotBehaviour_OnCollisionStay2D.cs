/*
 * Forwards Unity's OnCollisionStay2D message to EvtCollisionStay2D subscribers, with this
 * component as the sender. With no subscribers, the call does nothing.
 */
using System; 
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnCollisionStay2D : MonoBehaviour
    {
        public event Action<MonoBehaviour, Collision2D> EvtCollisionStay2D
        {
            add
            {
                // Removing before adding keeps at most one subscription per handler, however often
                // it is added.
                _evtCollisionStay2D -= value;
                _evtCollisionStay2D += value;
            }

            remove { _evtCollisionStay2D -= value; }
        }

        protected Action<MonoBehaviour, Collision2D> _evtCollisionStay2D;

        protected void OnCollisionStay2D(Collision2D collision)
        {
            _evtCollisionStay2D?.Invoke(this, collision);
        }
    }
}
