/*
 * Small label component whose write-only Text property sets the displayed text of its serialized
 * UIText.
 */
using UnityEngine;
using Core;

public class MapSmallMapRegionItem : MonoBehaviour
{
    [SerializeField]
    private UIText text = null;
    public string Text { set { text.text = value; } }
}
