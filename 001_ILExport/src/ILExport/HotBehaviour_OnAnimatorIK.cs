/*
 * Forwards Unity's OnAnimatorIK callback to subscribers as this component, dropping the layer
 * index.
 */
using System;
using UnityEngine;

namespace ILExport
{
    public class HotBehaviour_OnAnimatorIK : MonoBehaviour
    {
        protected Action<MonoBehaviour> _evtAnimatorIK;

        public event Action<MonoBehaviour> EvtAnimatorIK
        {
            // Removing before adding keeps one delegate from being registered twice.
            add { this._evtAnimatorIK -= value; ;this._evtAnimatorIK += value; }
            remove { this._evtAnimatorIK -= value; }
        }

        protected void OnAnimatorIK(int layerIndex)
        {
            _evtAnimatorIK?.Invoke(this);
        }
    }
}
