/*
 * Relays Unity's enable and disable callbacks to subscribers, passing this component itself. Each
 * add first removes the same delegate, so subscribing one handler twice still leaves one
 * registration.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_Availability : MonoBehaviour
    {
        protected Action<MonoBehaviour> _evtEnable;
        protected Action<MonoBehaviour> _evtDisable;

        public event Action<MonoBehaviour> EvtEnable
        {
            add { this._evtEnable -= value; ;this._evtEnable += value; }
            remove { this._evtEnable -= value; }
        }
        /// <summary>
        /// Unity calls this on every enable; with no subscribers the null-conditional skips the
        /// call.
        /// </summary>
        protected void OnEnable()
        {
            _evtEnable?.Invoke(this);
        }

        public event Action<MonoBehaviour> EvtDisable
        {
            add { this._evtDisable -= value; ;this._evtDisable += value; }
            remove { this._evtDisable -= value; }
        }
        protected void OnDisable()
        {
            _evtDisable?.Invoke(this);
        }
    }
}
