/*
 * Forwards Unity's OnDisable callback to subscribers; each add removes the same delegate first, so
 * duplicates collapse into one registration.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnDisable : MonoBehaviour
    {
        protected Action<MonoBehaviour> _evtDisable;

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
