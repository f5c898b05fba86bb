/*
 * Defines the state machine for views that enter and exit, with Entering and Exiting as
 * in-progress states and Entered and Exited as settled ones. Subclasses drive _state through
 * TranTo, JumpTo and Canel and raise the three callbacks, which receive the sender and a state.
 */
using UnityEngine;

public abstract class ViewStateTransition : MonoBehaviour
{
    public enum ViewState
    {
        Unknown,
        Entered,
        Entering,
        Exited,
        Exiting,
    }

    /// <summary>
    /// Unknown until the first TranTo or JumpTo, so any target differs from it.
    /// </summary>
    protected ViewState _state = ViewState.Unknown;
    protected System.Action<ViewStateTransition, ViewState> _onComplete;
    protected System.Action<ViewStateTransition, ViewState> _onCancel;
    protected System.Action<ViewStateTransition, ViewState> _onBreak;


    public ViewState State => _state;


    public event System.Action<ViewStateTransition, ViewState> OnComplete
    {
        add
        {
            _onComplete -= value;
            _onComplete += value;
        }
        remove { _onComplete -= value; }
    }

    public event System.Action<ViewStateTransition, ViewState> OnCanel
    {
        add
        {
            _onCancel -= value;
            _onCancel += value;
        }
        remove { _onCancel -= value; }
    }

    public event System.Action<ViewStateTransition, ViewState> OnBreak
    {
        add
        {
            _onBreak -= value;
            _onBreak += value;
        }
        remove { _onBreak -= value; }
    }


    public abstract bool TranTo(ViewState state);
    public abstract bool JumpTo(ViewState state);
    public abstract bool Canel();
}
