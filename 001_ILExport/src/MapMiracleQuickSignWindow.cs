/*
 * Opens the quick sign-up window, which lists one MapMiracleQuickSignItem per miracle from
 * MapMiracleManager. Start first builds the items and then sets the title. The title comes only
 * from the first miracle entry, because both branches break. Clicking an item's position closes
 * the windows and moves the map to that tile.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
using ILRuntime.Other;

public class MapMiracleQuickSignWindow :UIWindow//快速报名界面
{
    List<MapMiracleQuickSignItem> list = new List<MapMiracleQuickSignItem>();
    [SerializeField]
    protected GameObject itemGroup = null;
    [SerializeField]
    protected Text cue = null;
    [SerializeField]
    protected Text legionGold = null;
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }
    protected override void Start()
    {
        base.Start();
        InitInfos();
        // With no entries the title is left unchanged.
        foreach (var items in MapMiracleManager.Instance.GetMiracleInfo())
        {
            if (MapMiracleManager.Instance.IsStateBySMiracle(items.SID))
            {
                //小神迹
                titleText.text = Language.Trans("##10582");
                break;
            }
            else
            {
                titleText.text = Language.Trans("##10583");
                break; ;
            }
        }
    }

    private void InitInfos()//创建条目
    {
        List<MpaMiracleData> data = MapMiracleManager.Instance.GetMiracleInfo();
        // An empty list hides the cue and the legion gold row, and no items are created.
        if (data.Count==0)//代表没参加报名的话
        {
            cue.gameObject.SetActive(false);
            legionGold.transform.parent.gameObject.SetActive(false);
        }
        foreach (var item in data)
        {
            MapMiracleQuickSignItem signItem = MapMiracleQuickSignItem.Create(item);
            list.Add(signItem);
            // X and Y are valid here because Create already ran UpdateInfo through the Data
            // setter.
            TextLineUtils.CreateLine(signItem.Pos, signItem.X, signItem.Y, (ushort)item.SID);
            // Needs a child named "Pos" with a Clickable; the lambda captures this iteration's
            // signItem.
            signItem.transform.Find("Pos").GetComponent<Clickable>().OnClick.AddListener(() => OnClickPos(signItem.X, signItem.Y));
            signItem.transform.SetParent(itemGroup.transform, false);
        }
    }

    private void OnClickPos(int x, int y)
    {
        UIManager.Instance.CloseAllWindows();
        // Adding 0.5 aims at the middle of the tile: tile (12, 7) becomes (12.5, 7.5).
        Vector2 pos = new Vector2(x + 0.5f, y + 0.5f);
        MapManager.Instance.EnterMap(pos);
    }
}
