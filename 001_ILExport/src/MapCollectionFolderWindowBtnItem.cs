/*
 * Holds the selected and unselected looks of one tab button in the collection folder window. Its
 * Index is the collection type the tab stands for, with 0 used for the all tab.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using HotIL;
public class MapCollectionFolderWindowBtnItem : MonoBehaviour
{
    [SerializeField]
    protected byte index;

    [SerializeField]
    protected Image img;
    [SerializeField]
    protected UIText txt;

    public UIText Txt
    {
        get
        {
            return txt;
        }
    }

    public byte Index
    {
        get
        {
            return index;
        }
    }

    public Image Img
    {
        get
        {
            return img;
        }
    }

    /// <summary>
    /// Puts the tab in its unselected state: the marker image is hidden, the text turns yellow and
    /// the button image takes raycasts again. The selected state is set by the window.
    /// </summary>
    public void HideImg()
    {
        this.img.gameObject.SetActive(false);
        this.txt.color = ColorCC.BUTTON_YELLOW;
        this.gameObject.GetComponent<UIImage>().raycastTarget = true;
    }
}
