/*
 * Shows the legion title screen for a miracle: the title holder, the title buff, six legion bonus
 * rows and six prison penalty rows. Nothing is drawn until a Map_MiracleCheckBuf or
 * Map_RefreshBufInfo command arrives. That command stores the first miracle buff entry as bufInfo,
 * and Init rebuilds every row. Entry 0 of MAP_MIRACLEBUF is the title buff and entries 1 to 6 feed
 * the legion rows, while entries 0 to 5 of MAP_DEBUF feed the prison rows.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Core;

/********************************************************************
	创建时间：2018/8/14 10:17:04
	文件路径：Assets/GameMain/Scripts/UI/Window/Map/MIracle/MapLegionTitleWindow.cs
	功能说明：军团buf头衔界面
*********************************************************************/
public class MapLegionTitleWindow : UIWindow
{
    [SerializeField] private PlayerHeadPhoto playerHead = null; //玩家头像
    [SerializeField] private Image buffIcon = null;//称谓图标
    [Header("军团加成")]
    [SerializeField] private List<MapLegionTitleItem> AdditionList=null;
    [Header("监狱")]
    [SerializeField] private List<MapLegionTitleItem> PrisonList = null;
    [SerializeField] private Text BufName = null;    //buf全程
    [SerializeField] private Text NickName = null;    //buf简称
    [SerializeField] private Text Name = null; //名称
    [SerializeField] private Text[] LBuf = null;//军团buf文字加成
    [SerializeField] private Text[] DBuf = null;//监狱buf文字加成

    /// <summary>
    /// Snapshot of the first miracle buff entry. It is assigned only in HandlerCmd, so every method
    /// that reads it assumes one of the two refresh commands has already arrived.
    /// </summary>
    MapMiracleCheckBuffData bufInfo;

    public void OnClickTitle()//点击称王
    {
        int[] idlist = CommonConfig.GetConfig(CommonCfgType.MAP_MIRACLEBUF).Datas;
        // When there is a title holder, the tip also receives bufInfo so it can show that player;
        // otherwise only the title buff is passed.
        if (bufInfo.MarshalHead!=null)
        {
            //称王的buff中奖励找不到存在0的ID
            UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)0, bufInfo, BaseConfig<BaseGain,
            BaseGainFactory>.CreateEntity((ushort)idlist[0]));
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)0, BaseConfig<BaseGain, BaseGainFactory>.CreateEntity((ushort)idlist[0]));
        }
    }

    protected override void Awake()
    {
        this.RegistCmd("Map_MiracleCheckBuf", false);
        this.RegistCmd("Map_RefreshBufInfo", false);
        this.RegistCmd("Native_KeyDown_Back", false);
        backButton.onClick.AddListener(Close);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void Init()
    {
        HandlerAddListItem();
        HandlerPrisonPrisonListItem();
        int[] idlist = CommonConfig.GetConfig(CommonCfgType.MAP_MIRACLEBUF).Datas;
        // A held title shows the holder's head photo and hides the generic buff icon; an empty
        // title swaps the two.
        if (bufInfo.MarshalHead!=null)
        {
            playerHead.gameObject.SetActive(true);
            playerHead.SetData(bufInfo.MarshalHead, bufInfo.MarshalID);
            buffIcon.gameObject.SetActive(false);
        }
        else
        {
            playerHead.gameObject.SetActive(false);
            buffIcon.gameObject.SetActive(true);
        }
        
        BufName.text=BaseConfig<BaseGain, BaseGainFactory>.CreateEntity((ushort)idlist[0]).Name;
        // A MarshalID of 0 means there is no holder, so the nickname line is cleared instead of
        // being formatted.
        if (bufInfo.MarshalID!=0)
        {
            NickName.text = Language.Trans("##10619",bufInfo.LegionNickName);
        }
        else
        {
            NickName.text = "";
        }
        
        Name.text = bufInfo.MarshalName;
    }

    private void HandlerAddListItem()
    {
        int[] idlist = CommonConfig.GetConfig(CommonCfgType.MAP_MIRACLEBUF).Datas;
        List<BaseGain> list = new List<BaseGain>(idlist.Length);
        foreach (int id in idlist)
        {
            list.Add( BaseConfig<BaseGain, BaseGainFactory>.CreateEntity((ushort)id));
        }
        // There are always six rows, offset by one because index 0 is the title buff. So
        // MAP_MIRACLEBUF needs at least seven ids; for example, row 0 shows list[1] and row 5
        // shows list[6].
        for (int i = 0; i < 6; i++)
        {
            // An empty legionBuf fills the rows from config alone; a non-empty one must hold at
            // least six values, one per row.
            if (bufInfo.legionBuf.Count!=0)
            {
                AdditionList[i].SetLegionData(list[i + 1], bufInfo.legionBuf[i]);
            }
            else
            {
                AdditionList[i].SetLegionData(list[i + 1]);
            }
            LBuf[i].text = list[i + 1].Name;
        }
    }

    private void HandlerPrisonPrisonListItem()
    {
        int[] idlist = CommonConfig.GetConfig(CommonCfgType.MAP_DEBUF).Datas;
        List<BaseGain> list = new List<BaseGain>(idlist.Length);
        foreach (int id in idlist)
        {
            list.Add( BaseConfig<BaseGain, BaseGainFactory>.CreateEntity((ushort)id));
        }
        // Prison rows use MAP_DEBUF ids 0 to 5 with no offset, so that list needs at least six
        // ids.
        for (int i = 0; i < 6; i++)
        {
            if (bufInfo.DeBuff.Count!=0)
            {
                PrisonList[i].SetDeBufData(list[i], bufInfo.DeBuff[i]);
            }
            else
            {
                PrisonList[i].SetDeBufData(list[i]);
            }
            DBuf[i].text = list[i].Name;
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        // Both commands are treated alike; any other command is left to the base handler.
        if ("Map_MiracleCheckBuf".Equals(cmd)|| "Map_RefreshBufInfo".Equals(cmd))
        {
            bufInfo = MapMiracleManager.Instance.GetMiracleBuffInfo()[0];
            Init();
        }
    }
}
