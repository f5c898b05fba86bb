/*
 * Shows a reinforcement detail window. On Start it writes fixed literal names and localized
 * strings, filled with constant numbers, into its labels, then builds three troop rows from a
 * prefab. Awake wires the inherited back button to Close, and the confirm handler closes this
 * window before opening the team collection window.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapReinforcementWindow : UIWindow
{

    [SerializeField]
    private UIImage head_photo = null;
    [SerializeField]
    private UIText playerName_Txt = null;
    [SerializeField]
    private UIText soldierCount_Txt = null;
    [SerializeField]
    private UIText position_Txt = null;
    [SerializeField]
    private RectTransform troop_Content = null;
    [SerializeField]
    private UIImage heroPhoto_Img = null;
    [SerializeField]
    private UIText heroName_Txt = null;
    [SerializeField]
    private UIText heroLevel_Txt = null;
    [SerializeField]
    private StarLevelComponent starLevel = null;
    [SerializeField]
    private UIText speed_Txt = null;
    [SerializeField]
    private UIText weight_Txt = null;

    /// <summary>
    /// Icon names for the troop rows. SetTroopData reads entries 0 to 2 by loop index, so the array
    /// must hold at least three entries.
    /// </summary>
    private string[] headUrls = new string[3] { "pb_icon_qibing", "pb_icon_bubing", "pb_icon_paobing" };
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }
    // Use this for initialization
    void Start()
    {

        playerName_Txt.text ="援助玩家名字";
        soldierCount_Txt.text = Language.Trans("##3060", 1000, 3000);
        position_Txt.text = Language.Trans("##3052", 100, 300);
        heroName_Txt.text = "英雄名字";
        heroLevel_Txt.text = Language.Trans("##3061", 10);
        starLevel.Count = 3;
        speed_Txt.text = Language.Trans("##3057", 10);
        weight_Txt.text = Language.Trans("##3057", 20);
        SetTroopData();
    }
    private void SetTroopData()
    {
        for (int i = 0; i < 3; i++)
        {
            // Each pass instantiates a row and gives it the icon at the same index plus a fixed
            // count text. It then parents the row under troop_Content with worldPositionStays
            // false, so the row takes the layout's local space.
            GameObject _troop = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapNpcArmsItem.prefab");
            IconAndCount _component = _troop.GetComponent<IconAndCount>();
            _component.SetValue(headUrls[i], "9858");
            _troop.transform.SetParent(troop_Content, false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SureOnClick()
    {
        this.Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapTeamCollectionWindow);
    }
}
