/*
 * Holds a click callback and fires it through HandleClick. The add accessor removes the handler
 * before adding it, so subscribing the same handler twice still calls it only once.
 */
using UnityEngine;

public class BuildingAppearance : MonoBehaviour
{
    protected System.Action _onClick;

    public event System.Action OnClick
    {
        add
        {
            _onClick -= value;
            _onClick += value;
        }
        remove
        {
            _onClick -= value;
        }
    }

    public virtual void HandleClick()
    {
        _onClick?.Invoke();
    }

    protected DG.Tweening.Sequence s;
}
