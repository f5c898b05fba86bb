/*
 * Fills a reinforcement window with fixed troop totals and time on Start, then instantiates three
 * troop items under troop_Content, each given the matching icon name from headUrls and the text
 * 0/1500. Awake wires the back button to Close.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
public class MapReinforcementNextWindow : UIWindow
{
    [SerializeField]
    private UIText troopCount_Txt = null;
    [SerializeField]
    private UIText time_Txt = null;
    [SerializeField]
    private RectTransform troop_Content = null;
    [SerializeField]
    private UIButton sure_Btn = null;
    /// <summary>
    /// Icon names read by index 0 to 2 in SetTroopData, so all three entries are needed.
    /// </summary>
    private string[] headUrls = { "pb_icon_qibing", "pb_icon_bubing", "pb_icon_paobing" };
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }
    private void Start()
    {
        troopCount_Txt.text = Language.Trans("##3063", 0, 1500);
        time_Txt.text = "22:10:30";
        SetTroopData();
    }
    private void SetTroopData()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject gameObject = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapNpcArmsItem.prefab", null, false);
            IconAndCount item = gameObject.GetComponent<IconAndCount>();
            item.SetValue(headUrls[i], "0/1500");
            gameObject.transform.SetParent(troop_Content, false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void SureOnClick()
    {

    }
    public void AutoOnClick()
    {

    }
}
