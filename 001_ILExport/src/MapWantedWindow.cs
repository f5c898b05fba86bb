/*
 * Lists every wanted config as an item, two items per row panel, and shows today's summon cost.
 * Start builds the rows and items, then calls UpdateConsume. That reads daily state 9, shows
 * either the remaining free uses or a silver cost, and passes the cost to every item. A shared
 * level-select panel opens below the row of a clicked item and saves the chosen level locally
 * under the item's index. The Map_Wanted_Complete command recomputes the cost.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;

public class MapWantedWindow : UIWindow
{
    [SerializeField]
    protected Text m_freeCountCue;
    [SerializeField]
    protected Text m_count;
    [SerializeField]
    protected Image images;

    private RectTransform content_Bg;
    private List<RectTransform> itemPanel_List;
    private List<MapWantedItem> itemList;
    private MapLevelSelectPanel levelSelect;
    private UIScrollRect scrollRect;

    private const ushort maxConsume = 200;

    private ushort[] consumeArray = new ushort[] { 0, 0, 0, 0, 0, 5, 5, 5, 5, 5, 20, 20, 20, 20, 20, 50, 50, 50, 50, 50 };
    private bool isCompleteGuidance;
    private int wantedlevel = 1;
    private int needConsume;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);

        content_Bg = transform.Find("Content_Bg") as RectTransform;
        scrollRect = content_Bg.Find("BottomScrollView").GetComponent<UIScrollRect>();

        itemPanel_List = new List<RectTransform>();

        this.RegistCmd("Map_Wanted_Complete");
    }

    protected override void Start()
    {
        Dictionary<ushort, MapWantedModel> configs = MapWantedModel.GetConfigs();
        itemList = new List<MapWantedItem>(configs.Count);
        var index = 0;
        foreach (MapWantedModel config in configs.Values)
        {
            // A new row panel starts at each even index, so items 0 and 1 share the first row and
            // items 2 and 3 the second.
            if (index % 2 == 0)
            {
                RectTransform itemPanel = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapWantedItem_Panel.prefab").transform as RectTransform;
                itemPanel.SetParent(scrollRect.content, false);
                itemPanel_List.Add(itemPanel);
            }

            var item = MapWantedItem.Create(config, index, isCompleteGuidance);
            itemList.Add(item);
            item.Index = index;
            item.transform.Find("Magnifier_Btn").GetComponent<UIButton>().onClick.AddListener(()=>
            {
                ItemOnClick(item);
            });
            // Each item goes into the most recently created row.
            item.transform.SetParent(itemPanel_List[itemPanel_List.Count - 1], false);
            ++index;
        }

        UpdateConsume();
    }

    void UpdateConsume()
    {
        int expendCount = 0;
        int index=Player.Instance.DailyState.GetState(9);
        // Counting the zero entries gives the number of free uses, which is 5 for this table.
        for (int i = 0; i < consumeArray.Length; i++)
        {
            if (consumeArray[i] == 0)
            {
                expendCount++;
            }
        }
        
        if (index >= consumeArray.Length)
        {
            needConsume = maxConsume;
        }
        else
        {
            // The pay window indexes the table the same way, so both screens show the same cost.
            index = index < 0 ? 0 : index;
            needConsume = consumeArray[index];

            if (consumeArray[index]== 0)
            {
                m_freeCountCue.text = Language.Trans("##10663");
                // With a count of 2, the text shows 3 free uses left out of 5.
                m_count.text = Language.Trans("##10664",expendCount- index , expendCount);
            }
            else
            {
                m_freeCountCue.text = Language.Trans("##10665");
                m_count.text = needConsume.ToString();
                images.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].UpdateConsume(needConsume);
        }
    }

    void ItemOnClick(MapWantedItem item)
    {
        // The select panel is created once and reused, and its selection callback is wired to
        // ChangeLevel.
        if (levelSelect == null)
        {
            levelSelect = MapLevelSelectPanel.Create();
            levelSelect.transform.SetParent(scrollRect.content, false);
            levelSelect.SelectOverEvent = ChangeLevel;

        }
        levelSelect.SetData(item.Index, item.Data.MaxLevel);
        levelSelect.ProgressPanel.SetLevel(item.Level);
        levelSelect.Reset();
        var itemIndex = item.transform.parent.GetSiblingIndex();
        var index = levelSelect.transform.GetSiblingIndex();
        // Setting the sibling index places the panel right after the item's row. When the panel
        // currently sits before the row, moving it shifts the row down by one, so itemIndex
        // already lands after the row. Otherwise itemIndex + 1 is needed.
        if (index < itemIndex)
        {
            levelSelect.transform.SetSiblingIndex(itemIndex);
        }
        else
        {
            levelSelect.transform.SetSiblingIndex(itemIndex + 1);
        }

        RectTransform rectTransform = item.transform.parent.transform as RectTransform;
        // item.Index / 2 is already an integer row number. Item 5 with rows 200 tall scrolls to y
        // = 400.
        float position = rectTransform.sizeDelta.y * Mathf.FloorToInt(item.Index / 2);
        scrollRect.content.DOAnchorPos(new Vector2(scrollRect.content.anchoredPosition.x, position), 0.3f);
    }

    void ChangeLevel(int index, int level)
    {
        wantedlevel = level;
        itemList[index].Level = level;
        // The level is stored locally under the item index as a string key, such as "3".
        LocalUserData.Instance.SavePlayerData(index.ToString(), itemList[index].Level);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Map_Wanted_Complete")
        {
            UpdateConsume();
        }
    }
}
