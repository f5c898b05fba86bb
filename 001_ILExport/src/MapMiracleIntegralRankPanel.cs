/*
 * Builds the integral-ranking panel for one miracle on the map, showing a reward icon row, a hint
 * text and up to three ranking rows. ShowGameObject creates the prefab and calls SetData before
 * Start runs, because Start reads mapMiracle and data. Start first shows the hint and hides the
 * rank button, then fills the rewards and toggles Group by whether the miracle is in the manager's
 * list. The ranking rows are filled later, when the "Map_MiracleRank" command arrives in
 * HandlerCmd. That command stores the list, first, last and own entries that InitRankInfo and the
 * rank window read.
 */
using System.Collections.Generic;

using UnityEngine.UI;

using Core;

using UnityEngine;

public class MapMiracleIntegralRankPanel : CmdComponent
{
    [SerializeField]
    Button desc = null;
    [SerializeField]
    Button reaward = null;
    [SerializeField]
    Button rank = null;
    [SerializeField]
    GameObject g = null;
    [SerializeField]
    MiracleRankItem[] rankInfo = null;
    [SerializeField]
    GameObject[] Group = null;
    [SerializeField]
    Text CueInfo = null;

    MapDataSpecial data;
    MapMiracle mapMiracle;
    /// <summary>
    /// Filled from the config in Init, then passed whole to the reward window by OnClickAllAward.
    /// </summary>
    Dictionary<string, AwardData> AwardData = new Dictionary<string, AwardData>();
    private List<IDataDisplayIcon> icons = new List<IDataDisplayIcon>();
    private MapMiracleOtherRankData lastPlayer;//倒数第一名的信息
    private MapMiracleOtherRankData firstPlayer;//最高名的信息
    private MapMiracleOtherRankData myRank;//自己排名的信息

    protected override void Awake()
    {
        reaward.onClick.AddListener(OnClickAllAward);
        desc.onClick.AddListener(OnClickGetDesc);
        rank.onClick.AddListener(OnClickRank);
        this.RegistCmd("Map_MiracleRank");
    }

    private void OnClickGetDesc()
    {
        TipsCoontrol.Show(Language.Trans("##10589"), 24);
    }


    /// <summary>
    /// Set only by HandlerCmd, so it stays null until the rank command has arrived.
    /// </summary>
    private List<MapMiracleOtherRankData> rankList;
    private void OnClickRank()
    {
       UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleRankWindow, new object[] { rankList, data.TargetId });
    }
    void Start()
    {
        InitCueInfo();
        Init();
    }
    void Init()
    {
        // Only the first dictionary entry's awards become the icon row, in the dictionary's own
        // enumeration order; an empty dictionary leaves icons empty.
        AwardData = mapMiracle.GetAdvancedReward();
        foreach (var item in AwardData)
        {
            icons = item.Value.GetAllAward();
            break;
        }
            for (int i = 0; i < icons.Count; i++)
        {

            WorldBossRankAwardItem award = WorldBossRankAwardItem.Create(icons[i],i);
            award.bg.gameObject.SetActive(true);
            award.transform.SetParent(g.transform, false);
        }
        // The loop walks every entry: a non-matching entry hides Group and moves on, and a later
        // match shows it again and stops, so the final state depends on whether any entry has SID
        // equal to TargetId. With an empty list Group is left as the prefab set it.
        List<MpaMiracleData> data = MapMiracleManager.Instance.GetMiracleInfo();
        foreach (var item in data)
        {
            if (item.SID == this.data.TargetId)
            {
                for (byte i = 0; i < Group.Length; i++)
                {
                    Group[i].gameObject.SetActive(true);
                }
                CueInfo.gameObject.SetActive(false);
                break;
            } else
            {
                for (byte i = 0; i < Group.Length; i++)
                {
                    Group[i].gameObject.SetActive(false);
                }
            } 
        }
        
    }

    private void OnClickAllAward()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.WorldBossRankAwardWindow, new object[] { AwardData, mapMiracle });
    }
    /// <summary>
    /// Must run before Start, since Init and InitCueInfo use mapMiracle, which is created here from
    /// the TargetId cast to ushort.
    /// </summary>
    protected  void SetData(object data)
    {
        this.data = data as MapDataSpecial;
        mapMiracle =BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity((ushort)this.data.TargetId);
    }


    public static GameObject ShowGameObject(Transform t , MapDataSpecial data)//显示在界面
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>(
        "UPrefabs/Window/Map/MapMiracleIntegralRankPanel.prefab", null, false);
        go.transform.SetParent(t, false);
        go.GetComponent<MapMiracleIntegralRankPanel>().SetData(data);
        // Putting the panel first among its siblings draws it behind the parent's other children.
        go.transform.SetAsFirstSibling();
        return go;
    }

    /// <summary>
    /// Fills three fixed rows, so rankInfo must hold at least three items, and firstPlayer,
    /// lastPlayer and myRank must already be set by HandlerCmd.
    /// </summary>
    private void InitRankInfo()//设置排行榜信息
    {
        for (byte i = 0; i < rankInfo.Length; i++)
        {
            rankInfo[i].gameObject.SetActive(true);
        }
        // Case for first place: row 0 is the player, row 1 is the last-placed player unless that
        // is the player too, and row 2 is hidden.
        if (firstPlayer.OtherRank == myRank.MyRank)
        {
            //当前玩家是第一名的情况下
            rankInfo[0].SetMyRank(myRank);
            if (lastPlayer.LastID == Player.Instance.UserID)
            {
                //当前玩家是倒数第一的情况下
               rankInfo[1].gameObject.SetActive(false);
            }
            else
            {
                rankInfo[1].SetData(false,lastPlayer);
            }
            rankInfo[2].gameObject.SetActive(false);
        }
        else
        {
            // Case for last place: with two or more list entries it shows first, the list's final
            // entry, then the player; with fewer it shows first, then the player, and hides row 2.
            if (lastPlayer.LastRank == myRank.MyRank)
            {
                //如果是最后一名
                if (rankList.Count>=2)
                {
                    rankInfo[0].SetData(true,firstPlayer);
                    rankInfo[1].SetData(true,rankList[rankList.Count-1]);
                    rankInfo[2].SetMyRank(myRank);
                }
                else
                {
                    rankInfo[0].SetData(true, firstPlayer);
                    rankInfo[1].SetMyRank(myRank);
                    rankInfo[2].gameObject.SetActive(false);
                }
                
            }
            else
            {
                // Any other rank shows first place, the player, then the last-placed player.
                rankInfo[0].SetData(true,firstPlayer);
                rankInfo[1].SetMyRank(myRank);
                rankInfo[2].SetData(false,lastPlayer);
            }
        }

    }

    private void InitCueInfo()//初始化提示信息
    {
        CueInfo.text = Language.Trans("##10599", mapMiracle.name);
        CueInfo.gameObject.SetActive(true);
        rank.gameObject.SetActive(false);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Map_MiracleRank")
        {
            // Arguments are read by position: the ranking list, the last-placed entry, then the
            // player's own entry. An empty list keeps firstPlayer from an earlier command.
            rankList = args[0] as List<MapMiracleOtherRankData>;
            if (rankList.Count != 0)
            {
                firstPlayer = rankList[0];
            }
            lastPlayer = args[1] as MapMiracleOtherRankData;
            myRank = args[2] as MapMiracleOtherRankData;
            // Rows are filled only when a last-placed name exists and the player's rank is not
            // zero.
            if (lastPlayer.LastName != null && myRank.MyRank != 0)
            {
                InitRankInfo();
            }   
        }
    }


 }
