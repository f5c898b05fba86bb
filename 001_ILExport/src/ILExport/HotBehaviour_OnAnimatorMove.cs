/*
 * Forwards Unity's OnAnimatorMove callback to subscribers, passing this component so handlers know
 * which object raised it.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnAnimatorMove : MonoBehaviour
    {
        protected Action<MonoBehaviour> _EvtAnimatorMove;

        public event Action<MonoBehaviour> EvtAnimatorMove
        {
            // Removing before adding means a delegate subscribed twice still fires once per
            // callback.
            add { this._EvtAnimatorMove -= value; ;this._EvtAnimatorMove += value; }
            remove { this._EvtAnimatorMove -= value; }
        }

        protected void OnAnimatorMove()
        {
            _EvtAnimatorMove?.Invoke(this);
        }
    }
}
