/*
 * Shows the player's rank numbers and four score totals, and offers four guide shortcuts. Each of
 * the four Guide clickables sends a numeric id to HintExtendManger.Hint and then closes every open
 * window. The fourth shortcut picks one of three ids at random once in Awake. The window registers
 * for Rank_Refresh, and only that command fills the labels: HandlerCmd first copies the rank
 * values into the ranks texts, then calls Init to read the city, technology, hero and battalion
 * totals from Player.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections.Generic;

public class AssignGuideWindow : UIWindow
{
    public const int BINGGONGCHANG = 51;
    public const int HEROMENU = 511;
    public const int QIBINGYING = 31;
    public const int BUBINGYING = 21;
    public const int PAOBINGYING = 41;
    public const int SHIZHENGTING = 1;
    /// <summary>
    /// 指引层
    /// </summary>
    [Header("指引层")]
    [SerializeField]
    protected Transform GuideGroup;

    [SerializeField]
    private BMPFont_S Building;
    [SerializeField]
    private BMPFont_S Technology;
    [SerializeField]
    private BMPFont_S Hero;
    [SerializeField]
    private BMPFont_S Soldier;

    [SerializeField]
    private Clickable[] Guide;

    [SerializeField]
    private Text[] ranks;

    /// <summary>
    /// Pool for the fourth guide shortcut; Awake draws one entry from it by index.
    /// </summary>
    private int[] soldier = new int[] {BUBINGYING,PAOBINGYING,QIBINGYING};

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        Guide[0].OnClick.AddListener(() => 
        {
            TouchHandler(SHIZHENGTING);
        });
        Guide[1].OnClick.AddListener(() =>
        {
            TouchHandler(BINGGONGCHANG);
        });
        Guide[2].OnClick.AddListener(() =>
        {
            TouchHandler(HEROMENU);
        });
        // The int overload of Random.Range excludes its upper bound, so the index is 0, 1 or 2.
        // The choice is made once per Awake, so every click on this window instance sends the same
        // id.
        int soldierIndex = soldier[Random.Range(0, 3)];
        Guide[3].OnClick.AddListener(() => 
        {
            TouchHandler(soldierIndex);
        });

        // Without this registration HandlerCmd never sees Rank_Refresh, and the labels stay as the
        // prefab left them.
        this.RegistCmd(CMDDef.Rank_Refresh);
    }

    private void TouchHandler(int type)
    {
        // The id is narrowed to ushort; every constant above, up to 511, fits.
        HintExtendManger.Instance.Hint((ushort)type);
        UIManager.Instance.CloseAllWindows();
    }

    private void Init()
    {
        //建筑
        Player player = Player.Instance;
        int chengshiVaule = (int)player.City.GetAllStatusProperty().GetValue(StatusPropertyType.Prosperity);
        if (chengshiVaule == 0)
        {
            Building.Text = "0";
        }
        else
        {
            Building.Text = chengshiVaule.ToString();
        }

        //科技
        int keji = (int)player.TecMgr.GetAllStatusProperty().GetValue(StatusPropertyType.Prosperity);
        if (keji == 0)
        {
            Technology.Text = "0";
        }
        else
        {
            // Only this label uses "N0", which adds group separators and no decimals, so 12345 can
            // show as "12,345" while the other labels show "12345".
            Technology.Text = keji.ToString("N0");
        }

        //英雄
        int herovalue = player.HeroMgr.GetAllProsperity();
        if (herovalue == 0)
        {
            Hero.Text = "0";
        }
        else
        {
            Hero.Text = herovalue.ToString();
        }

        //士兵
        int soldiervalue = player.BattalionMgr.GetAllProsperity();
        if (soldiervalue == 0)
        {
            Soldier.Text = "0";
        }
        else
        {
            Soldier.Text = soldiervalue.ToString(); 
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.Rank_Refresh)
        {
            List<int> ranks = new List<int>();
            // The ranks are taken in the order _myRank.Values enumerates them. The i-th value goes
            // to the i-th text field.
            foreach (int rank in Player.Instance.RankMgr._myRank.Values)
            {
                ranks.Add(rank);
            }
            for (int i = 0; i < ranks.Count; i++)
            {
                this.ranks[i].text = ranks[i].ToString();
            }
            // Init runs after the rank texts are written, so both parts refresh on the same
            // command.
            Init();
        }

    }
}
