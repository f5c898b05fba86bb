/*
 * Shows the details of an NPC on the map: title, coordinates, description, portrait, troop entries
 * and reward items. SetInitParams takes the MapDataNpc and fills everything through UpdateData.
 * The confirm action either sends the player to the chapter hall or opens the troops window for
 * battle, depending on a city state value compared with the NPC's level. Other buttons save the
 * NPC as a collection entry of type 1 or share its position with the legion. The confirm button's
 * label is refreshed when the Add_ActionPoint command arrives.
 */
using Core;
using Lang = Core.Language;
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Collections.Generic;
using HotIL;
public class MapNpcDetailedWindow : UIWindow
{
    [SerializeField]
    private RectTransform troop_panel = null;
    [SerializeField]
    private RectTransform prop_panel = null;
    [SerializeField]
    private UIImage head_Img = null;
    [SerializeField]
    private UIText title_Txt = null;
    [SerializeField]
    private UIText position_Txt = null;
    [SerializeField]
    private UIText message_Txt = null;
    [SerializeField]
    private UIButton sure_Btn = null;
    [SerializeField]
    protected ScrollRect scrollView = null;
    //提示，id为cue_Txt给定
    [SerializeField]
    private UIText cue_Txt = null;

    private MapDataNpc data;

    private string[] headUrls = new string[]
    {
        "pb_icon_qibing",
        "pb_icon_bubing",
        "pb_icon_paobing"
    };

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        this.RegistCmd("Add_ActionPoint", false);
    }

    private void Update()
    {
    }

    public void SureOnClick()
    {
        // The action point check is made with 5 before anything else. If it fails, the method
        // returns and the window stays open.
        if (!UtilsApplication.ActionPointIsOk(5))
            return;

        // The check needs a state of at least Level - 1. For a level 4 NPC, a state of 2 is below
        // 3, so the chapter hall opens instead of a battle.
        if (Player.Instance.CityState.GetState(100) < data.Level - 1)//100 = fb
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
        }
        else
        {
            // A player outside a legion gets a prompt and a tip, and the window stays open because
            // of the early return.
            if (!Player.Instance.IsInLegion())
            {
                LegionFirstJionPrompt.Show();

                TipsCoontrol.Show(Lang.Trans("##14322"), ColorCC.YELLOW);
                return;
            }
            // TroopsWindow is given the Battle mode and the NPC data. The detail window then
            // closes at the end.
            UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsWindow, TroopsWindow.Battle, this.data);
        }
        this.Close();
    }

    public void CollectionOnClick()
    {
        // The title text, already formatted with name and level, becomes the entry's name, and
        // type 1 is preset. The player can change both in the collection window.
        MapCollectManager.Instance.ShowCollectionWindow(new MapCollectInfo((ushort)data.X,
            (ushort)data.Y, (byte)1, this.title_Txt.text));
    }

    public void ShareOnClick()
    {
        if (!Player.Instance.IsInLegion())
        {
            TipsCoontrol.Show(Lang.Trans("##14161"), ColorCC.YELLOW);
            return;
        }
        else
        {
            new RqtSendLegionShareMessage(
            new ChatMessage(Lang.Trans("##14163", data.Model.Name, data.Model.Level, data.X, data.Y)),
                data.X,
                data.Y).Exec();
        }
    }

    public override void SetInitParams(params object[] args)
    {
        data = args[0] as MapDataNpc;
        this.UpdateData();
        
    }

    private void UpdateData()
    {
        // The order of steps does not matter, but data must have been set first, because every
        // step reads data or data.Model.
        this.position_Txt.text = Lang.Trans("##3052", data.X, data.Y);
        this.title_Txt.text = Lang.Trans("##10637", data.Model.Name, data.Model.Level);
        this.message_Txt.text = data.Model.Detailed;
        this.SetTroopData();
        this.SetPropData();
        this.head_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(data.Model.Head);
        this.UpdateActionPoint();
    }

    private void UpdateActionPoint()
    {
        // This is the same comparison as in SureOnClick, so the button text matches what a click
        // will do. Below the needed state, the cue text shows the current state plus 1.
        if (Player.Instance.CityState.GetState(100) < data.Level - 1)
        {
            this.sure_Btn.Text = Core.Language.Trans("##10712");
            this.cue_Txt.text = Core.Language.Trans("##10713", Player.Instance.CityState.GetState(100) + 1);
        }
        else
        {
            // The label is built from the cost 5 and the player's current ActionPoints.
            sure_Btn.Text = Lang.Trans("##3158", 5, Player.Instance.ActionPoints);
        }
    }

    private void SetTroopData()
    {
        // Soldiers must hold at least three entries separated by '|'. Each entry has a ushort and
        // an int separated by a comma, for example "a,b|c,d|e,f" with numeric parts. Fewer
        // entries, or parts that are not numbers, throw before the troop row is finished.
        string[] soldiers = data.Model.Soldiers.Split('|');
        for (int i = 0; i < 3; i++)
        {
            string[] str = soldiers[i].Split(',');

            GameObject NewThing = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapNpcArmsItem.prefab", null, false);
            MapNpcArmsItem obj = NewThing.GetComponent<MapNpcArmsItem>();

            obj.UpdateData(ushort.Parse(str[0]), int.Parse(str[1]));
            NewThing.transform.SetParent(this.troop_panel, false);
        }
    }

    private void SetPropData()
    {
        // The reward set is looked up by the model's Award value, cast to ushort. One prop item is
        // created for each entry that GetAllAward returns.
        AwardData awardData = BaseConfig<AwardData, AwardFactory>.CreateEntity((ushort)data.Model.Award);
        List<IDataDisplayIcon> list = awardData.GetAllAward();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject NewThing = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapNpcPropItem.prefab", null, false);
            MapNpcPropItem obj = NewThing.GetComponent<MapNpcPropItem>();

            obj.Award = list[i];
            NewThing.transform.SetParent(this.scrollView.content, false);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Add_ActionPoint")
        {
            // Only the action point label is redrawn here. The troop and reward rows are not
            // rebuilt.
            UpdateActionPoint();
        }
    }
    
}
