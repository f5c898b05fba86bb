/*
 * Holds the loop list of invitations and attaches a listener to its ScrollRect's value changes
 * when started.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegionInvitationListPanel : MonoBehaviour
{
    [SerializeField]
    protected LoopListController _uiItemContainer;

    protected void Start()
    {
        _uiItemContainer.GetComponent<ScrollRect>().onValueChanged.AddListener(v =>
        {
        });
    }
}
