/*
 * A link segment of the tech tree whose IsLight reads and sets whether its light image object is
 * active.
 */
using UnityEngine;
using Core;

public class LegionTechNodeLinkElement : MonoBehaviour
{
    [SerializeField]
    protected UIImage _uiLight;

    public bool IsLight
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
