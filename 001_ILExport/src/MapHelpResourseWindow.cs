/*
 * Builds a resource help window: on Start it fills the header and time texts with fixed values,
 * then instantiates three icon-and-count items and three resource slider items, each using the
 * matching icon name from headUrls. Awake wires the back button to Close.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
public class MapHelpResourseWindow : UIWindow
{
    [SerializeField]
    private RectTransform upper_content_Panel = null;
    [SerializeField]
    private RectTransform help_content_Panel = null;
    [SerializeField]
    private UIText upper_Txt = null;
    [SerializeField]
    private UIText time_Txt = null;

    /// <summary>
    /// Icon names read by index 0 to 2 in both fill loops; each loop runs exactly three times, so
    /// this array must keep at least three entries.
    /// </summary>
    private string[] headUrls = { "RestIconWood", "RestIconIron", "RestIconSliver" };
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }
    private void Start()
    {
        time_Txt.text = "21:10:10";
        upper_Txt.text = Language.Trans("##3066", 1000, 3000);
        SetUpperData();
        SetSliderData();
    }
    private void SetUpperData()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject gameObject = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapNpcPropItem.prefab", null, false);
            IconAndCount item = gameObject.GetComponent<IconAndCount>();
            item.SetValue(headUrls[i], "6.1K" );
            gameObject.transform.SetParent(upper_content_Panel, false);
        }
    }
    private void SetSliderData()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject gameObject = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Common/ResourseSliderItem.prefab", null, false);
            ResourseSliderItem item = gameObject.GetComponent<ResourseSliderItem>();
            // Each slider gets max 10000 and value 6000, so it shows 60 percent filled.
            item.MaxValue = 10000;
            item.Value = 6000;
            item.SetIcon(headUrls[i]);
            gameObject.transform.SetParent(upper_content_Panel, false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void SureOnClick()
    {

    }
}
