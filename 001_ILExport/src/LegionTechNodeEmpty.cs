/*
 * A blank tech tree node whose IsLight reads and sets whether its light image object is active.
 */
using UnityEngine;
using Core;

public class LegionTechNodeEmpty : AbstractLegionTechNode
{
    [SerializeField]
    protected UIImage _uiLight;

    public override bool IsLight
    {
        get
        {
            return _uiLight.gameObject.activeSelf;
        }
        set
        {
            _uiLight.gameObject.SetActive(value);
        }
    }
}
