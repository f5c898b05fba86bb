/*
 * Shows a miracle's score targets, its rewards and the player's score progress as a child panel.
 * ShowGameObject instantiates the prefab, parents it and calls SetData, which looks up the
 * MapMiracle config from the data's TargetId. Start then fills the target labels and reward icons
 * from that config. Score updates arrive as the "Mao_MiracleIntegral" command registered in Awake,
 * and HandlerCmd passes them on to UpdateBar.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;
public class MapWinnerRewardWindow : CmdComponent  {

    [SerializeField]
    protected ScrollRect scrollView = null;
    //显示描述
    [SerializeField]
    protected Button desc = null;
    //分数OutLine
    [SerializeField]
    protected Text[] Integral = null;
    //玩家分数
    [SerializeField]
    protected Text playerIntegral = null;
    //获取按钮
    [SerializeField]
    protected Button btn = null;
    //进度条
    [SerializeField]
    protected ProgressBar IntegralBar = null;
    [SerializeField]
    protected Image[] completePoint = null;
    [SerializeField]
    protected AwardIcon[] propIcon = null;
    [SerializeField]
    protected Text[] awardCoin = null;

    protected override void Awake()
    {
        base.Awake();
        btn.onClick.AddListener(OnClickGetDesc);
        // HandlerCmd matches this same string, so the two must stay identical or score updates are
        // ignored.
        this.RegistCmd("Mao_MiracleIntegral");
    }

	// Use this for initialization
	protected void Start()
    {
        this.ShowAward();
    }

    private void OnClickGetDesc()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleRewardWindow, new object[] { data });
   
    }
    public void UpdateBar(int  index)
    {
        playerIntegral.text = index.ToString("N0");
        int[] result = mapMiracle.GetTargetIntegral();
        int CompletePointCount;
        // GetPercent sets the bar fill and reports how many targets the score has reached. The
        // loop then turns on that many points starting at index 0; nothing in this class turns
        // them off again.
        IntegralBar.Percent = ProgressUtils.GetPercent(index, out CompletePointCount, result);
        for (int i = 0; i < CompletePointCount; ++i) completePoint[i].gameObject.SetActive(true);
    }

    private void ShowAward()
    {
        // This reads mapMiracle, so SetData must already have run. ShowGameObject calls SetData
        // right after instantiation, which is before Start runs.
        int[] targetIntegral = mapMiracle.GetTargetIntegral();
        List<AwardData> targetAward = mapMiracle.GetTargetReward();
        for(int i=0;i< Integral.Length;i++)
        {
            Integral[i].text = targetIntegral[i].ToString("N0");
        }
        for(int i = 0,count = targetAward.Count;i< count;i++)
        {
            List<IDataDisplayIcon> allAwardList = targetAward[i].GetAllAward();
            // Only the first entry of each reward's list is shown, in the icon and coin label that
            // share the reward's index.
            propIcon[i].Award = allAwardList[0];
            awardCoin[i].text = Language.Trans("##10131", allAwardList[0].GetCount());
        }
    }

    MapMiracle mapMiracle;
    MapDataSpecial data;
    private void SetData(object data)
    {
        this.data = data as MapDataSpecial;
        this.mapMiracle = BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity((ushort)this.data.TargetId);
    }
    int integral = 0;
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Mao_MiracleIntegral")
        {
            this.integral = (int)args[0];
            this.UpdateBar(this.integral);
        }
    }

    public static GameObject ShowGameObject(Transform t, MapDataSpecial data)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapWinnerRewardWindow.prefab");
        obj.transform.SetParent(t, false);
        obj.GetComponent<MapWinnerRewardWindow>().SetData(data);
        // Moving the panel to first sibling makes it draw beneath the other children of t.
        obj.transform.SetAsFirstSibling();
        return obj;
    }
}
