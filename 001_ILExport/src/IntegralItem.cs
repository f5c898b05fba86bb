/*
 * One row of a points table, with a points value, a description and an optional background stripe.
 * One Create overload fills the row from a Describe config entry through the Desc setter. The
 * other writes raw strings directly. Start sets the row height from the description text.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using HotIL;

public class IntegralItem : MonoBehaviour
{
    [SerializeField]
    private UIText integralTxt = null;
    [SerializeField]
    private UIText descTxt = null;
    [SerializeField]
    private GameObject bg = null;
    private Describe _desc;
    /// <summary>
    /// Reads and writes the background object's own active flag, so no separate state is kept.
    /// </summary>
    public bool ShowBg
    {
        get { return bg.activeSelf; }
        set { bg.SetActive(value); }
    }
    public Describe Desc
    {
        get { return _desc; }
        set
        {
            _desc = value;
            UpdateDisplay();
        }
    }

    private void Start()
    {
        RectTransform rect = transform as RectTransform;
        // Height is the description's preferred height plus 18; for example, 42 gives 60. Width is
        // kept.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, descTxt.preferredHeight + 18);
    }
    private void UpdateDisplay()
    {
        // A null Desc leaves both texts unchanged.
        if (Desc != null)
        {
            descTxt.text = Desc.ExLang;
            integralTxt.text = Desc.Value1;
        }
    }

    public static IntegralItem Create(Component parent, Describe describe, bool showBg)
    {
        GameObject obj  =ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Integral/IntegralItem.prefab");
        IntegralItem item =  obj.GetComponent<IntegralItem>();
        // This overload instantiates without a parent and then reparents with false to keep local
        // layout.
        item.transform.SetParent(parent.transform, false);
        item.Desc = describe;
        item.ShowBg = showBg;
        return item;
    }

    public static IntegralItem Create(Transform parent, string desc,string value, bool showBg)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Integral/IntegralItem.prefab",parent,false);
        IntegralItem item = obj.GetComponent<IntegralItem>();
        // Writing the texts directly bypasses Desc, so _desc stays null for rows built this way.
        item.descTxt.text = desc;
        item.integralTxt.text = value;
        item.ShowBg = showBg;
        return item;
    }
}
