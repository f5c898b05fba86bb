/*
 * A map cell menu button that shows an icon sprite loaded from a resource path and a label on the
 * UIButton of the same object. The icon is set to its sprite's native size on Start or when
 * SetSizeIcon is called.
 */
using Core;
using UnityEngine;


public class MapCellMenuBtn:MapCellMenuFunction
{
    [SerializeField]
    private UIImage icon = null;
    UIButton text = null;
    void Awake()
    {
        text = GetComponent<UIButton>();
    }



    void Start()
    {
        icon.GetComponent<UIImage>().SetNativeSize();
    }

    public void SetSizeIcon()
    {
        icon.GetComponent<UIImage>().SetNativeSize();
    }

    void Update()
    {

    }


    /// <summary>
    /// Only swaps the sprite; the icon keeps its old size until SetSizeIcon runs.
    /// </summary>
    public void SetImage(string url)
    {
        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(url);
    }

    public void SetText(string text)
    {
        this.text.Text = text;
    }
}
