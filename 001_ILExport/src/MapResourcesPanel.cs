/*
 * Shows wood, iron and silver amounts; assigning Data writes all three formatted values at once,
 * and nothing refreshes them afterwards.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

class MapResourcesPanel : MonoBehaviour
{
    [SerializeField]
    private UIText wood_Txt = null;
    [SerializeField]
    private UIText iron_Txt = null;
    [SerializeField]
    private UIText silver_Txt = null;

    private ResourcesValue data;

    /// <summary>
    /// The setter is the only place the texts change, so reassign Data to show new amounts.
    /// </summary>
    internal ResourcesValue Data
    {
        get { return data; }
        set
        {
            data = value;
            wood_Txt.text = StringFormat.ResourceFormat(data.Wood);
            iron_Txt.text = StringFormat.ResourceFormat(data.Iron);
            silver_Txt.text = StringFormat.ResourceFormat(data.Silver);
        }
    }

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
