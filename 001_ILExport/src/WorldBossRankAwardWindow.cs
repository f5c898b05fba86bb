/*
 * Builds the list of world boss rank rewards inside content. SetInitParams picks a mode by
 * argument count. One ushort id loads a WorldBossModel and builds tiers from its RankAwards and
 * LastAward. Otherwise it takes a dictionary of rank names and a MapMiracle and pairs them by
 * position. Each tier adds a title row, then one award row per award.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Core;

///<summary>
///世界BOSS排名奖励界面
///</summary>
public class WorldBossRankAwardWindow : UIWindow
{
    [SerializeField]
    private RectTransform content = null;

	protected override void Awake ()
	{
        base.Awake();
        rankNameStrs = new string[]
        {
            "1","2","3","4-10","11-20","21-50","51-100"
        };

        // backButton comes from the base window, and clicking it closes the window.
        backButton.onClick.AddListener(Close);
	}

	#region UpdateData
	private WorldBossModel data;
    //排名称
    private string[] rankNameStrs;
    private void UpdateData()
    {
        string[] awardInfos = data.RankAwards.Split(',');
        for (int i = 0;i < awardInfos.Length ; i++)
        {
            ushort awardId = ushort.Parse(awardInfos[i]);
            // The i-th id is paired with the i-th label. For example, "5,6,7" yields tiers "1",
            // "2" and "3", so RankAwards is expected to hold at most seven ids.
            AddAwardItem(Language.Trans("##3114",rankNameStrs[i]), awardId);
        }

        // A final tier uses LastAward under the ##3115 title.
        AddAwardItem(Language.Trans("##3115"), data.LastAward);
    }
    
    private void AddAwardItem(string title,ushort awardId)
    {
        AwardData awardData =BaseConfig<AwardData,AwardFactory>.CreateEntity(awardId);

        List<IDataDisplayIcon> list =awardData .GetAllAward ();

        WorldBossRankTitle tr = WorldBossRankTitle.Create(title);
        // Passing false keeps local layout values, so the content's layout positions the rows.
        tr.transform.SetParent(content, false);

        for(int i = 0; i < list.Count; i++)
        {
            WorldBossRankAwardItem rankAwardItem = WorldBossRankAwardItem.Create (list[i],i);
            rankAwardItem.transform.SetParent(content, false);
        }
    }

    #endregion
    #region 公会排名奖励
    private Dictionary<string,AwardData> rankReward=new Dictionary<string,AwardData>();
    private MapMiracle mapMiracle;

    [SerializeField]
    private Text[] cueArray;

    public override void SetInitParams(params object[] args)
    {
        if (args.Length == 1)
        {
            // Unboxing needs args[0] to be exactly a boxed ushort; a boxed int would throw
            // InvalidCastException.
            ushort awardId = (ushort)args[0];
            data = BaseConfig<WorldBossModel, WorldBossFactory>.CreateEntity(awardId);
            UpdateData();
        }
        else
        {
            rankReward = args[0] as Dictionary<string, AwardData>;
            mapMiracle = args[1] as MapMiracle;
            UpdateAwardInfos();
        }
        
    }

    private void UpdateAwardInfos()
    {
        (content.transform.parent.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
        (content.transform.parent.transform as RectTransform).sizeDelta = new Vector2(0, 0);
        for (int i = 0; i < cueArray.Length; i++)
            cueArray[i].gameObject.SetActive(false);

        // Dictionary key order is paired by index with GetRewardSid, so that list needs at least
        // as many entries as there are keys.
        List<string> rankNameKeys = rankReward.Keys.ToList();
        List<ushort> awardIdLst = mapMiracle.GetRewardSid();
        for(int i= 0; i< rankNameKeys.Count; i++)
        {
            AddAwardItem(Language.Trans("##3114", rankNameKeys[i]), awardIdLst[i]);
        }
    }
    #endregion
}
