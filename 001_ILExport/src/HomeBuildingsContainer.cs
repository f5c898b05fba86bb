/*
 * Shows a layer of building labels while the player presses or drags, and hides it after a delay.
 * Every press or begin-drag event calls ShowLabelLayer, which cancels any pending hide, activates
 * the layer and fades it in. Every release or end-drag event calls HideLabelLayer, which starts
 * one 1.5 second timer that fades the layer out. The fade's completion callback deactivates the
 * object. _timerID is shared between these paths: 0 means no hide is pending.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HomeBuildingsContainer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IMyPointerDownHandler, IMyPointerUpHandler, IBeginDragHandler, IEndDragHandler
{
    [SerializeField]
    protected HomeBuildingsLabelLayer _uiLabelsLayer;

    protected int _timerID = 0;

    protected void Start()
    {
        _uiLabelsLayer.gameObject.SetActive(false);
        this.InitLabelLayer();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.ShowLabelLayer();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        this.HideLabelLayer();
    }

    public bool OnMyPointerDown(PointerEventData data)
    {
        this.ShowLabelLayer();
        return false;
    }

    public bool OnMyPointerUp(PointerEventData data)
    {
        this.HideLabelLayer();
        return false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        this.ShowLabelLayer();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this.HideLabelLayer();
    }

    protected void InitLabelLayer()
    {
        // Must run before any fade starts, so that fade-out completion can deactivate the layer.
        _uiLabelsLayer.GetComponent<TransitionFade>().OnComplete += LabelsLayerFadeComplete;
    }

    protected void ShowLabelLayer()
    {
        // A press during the 1.5 second wait keeps the layer visible by dropping the pending hide.
        if (_timerID != 0)
        {
            TimerManager.Remove(_timerID);
            _timerID = 0;
        }
        _uiLabelsLayer.gameObject.SetActive(true);
        _uiLabelsLayer.GetComponent<TransitionFade>().TranTo(ViewStateTransition.ViewState.Entered);
    }

    protected void HideLabelLayer()
    {
        // Skips when the layer is already inactive or a hide is already queued, so repeated
        // releases do not stack timers.
        if (!_uiLabelsLayer.gameObject.activeSelf || _timerID != 0)
            return;
        _timerID = TimerManager.AddTimer(1.5f, d =>
        {
            this._uiLabelsLayer.GetComponent<TransitionFade>().TranTo(ViewStateTransition.ViewState.Exited);
            // Clearing the id lets the next release schedule a new hide.
            this._timerID = 0;
        }, true, false);
    }

    protected void LabelsLayerFadeComplete(ViewStateTransition transition, ViewStateTransition.ViewState state)
    {
        // Only the Exiting state deactivates the layer; other states leave it active.
        if (state == ViewStateTransition.ViewState.Exiting)
        {
            _uiLabelsLayer.gameObject.SetActive(false);
        }
    }

    protected void OnDestroy()
    {
        // Removes a pending hide so its callback cannot touch the layer after destruction.
        if(this._timerID != 0)
        {
            TimerManager.Remove(this._timerID);
            this._timerID = 0;
        }
    }
}
