/*
 * Lists the player's statistics in a scroll view, one row per entry from the statistics manager,
 * with alternating row backgrounds. The list is built only when one of the registered commands
 * arrives, since Start does nothing. Each rebuild first stores the defence win rate as a
 * statistic, so it shows among the rows read afterwards.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatisticsPanel : NetWorkCmdComponent
{
    [SerializeField]
    private ScrollRect scrollView = null;
    protected override void Awake()
    {
        this.RegistCmd("PlayerStatistica");
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Map_Net_UpdateMarch");
    }
    void Start()
    {
    }
    private void UpdateStatisticaInfo()
    {
        ClearViews();
        DefenseProbability();
        Dictionary<PlayerStatisticaType, int> _statisticainfo = Player.Instance.StatisticaMgr.GetPlayerStaisticaList();
        Pair<string, string> _info = null;
        Sprite _spt = ResourceManager.Instance.GetAsset<Sprite>("pb_panel_009");
        bool IsOdd = true;
        foreach (KeyValuePair<PlayerStatisticaType, int> Item in _statisticainfo)
        {
            StatusPropertyItem _statuspropertyitem = StatusPropertyItem.CreateInstant(1);
            // Both victory entries are formatted through a translated template with the value
            // inserted; all other entries show the plain integer.
            if (Item.Key == PlayerStatisticaType.REDATORY_VICTORY || Item.Key == PlayerStatisticaType.DEFENSE_VICTORY)
            {
				_info = new Pair<string, string>(Language.Trans("##type-"+(int)Item.Key), Language.Trans("##10107", Item.Value));
            }
            else 
            {
				_info = new Pair<string, string>(Language.Trans("##type-"+(int)Item.Key), Item.Value.ToString());
            }
            _statuspropertyitem.SetData(_info);
            _statuspropertyitem.transform.SetParent(scrollView.content, false);
            if (IsOdd)
            {
                _statuspropertyitem.GetComponent<Image>().sprite = _spt;
            }
            IsOdd = !IsOdd;
        }
        scrollView.content.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
    }
    //防守胜率
    private void DefenseProbability()
    {

        Dictionary<PlayerStatisticaType, int> _statisticainfo = Player.Instance.StatisticaMgr.GetPlayerStaisticaList();
        // If the statistics list is empty, the loop body never runs, so no rate is stored.
        foreach (KeyValuePair<PlayerStatisticaType, int> Item in _statisticainfo)
        {
            int _win;
            _statisticainfo.TryGetValue(PlayerStatisticaType.DEFENSE_WIN_NUM, out _win);
            int _lose;
            _statisticainfo.TryGetValue(PlayerStatisticaType.DEFENSE_LOS_NUM, out _lose);
            // With no wins nothing is stored, which also avoids dividing by zero when both counts
            // are zero.
            if (_win != 0)
            {
                // The rate is a whole percent: 3 wins and 1 loss give 3 / 4 × 100 = 75, and the
                // int cast truncates, so 2 wins of 3 give 66.
                float num = ((float)_win / ((float)_win + (float)_lose) * 100);
                Player.Instance.StatisticaMgr.AddStatistica(PlayerStatisticaType.DEFENSE_VICTORY, (int)num);
            }
        }
    }

    private void ClearViews()
    {
        int length = scrollView.content.transform.childCount;
        // Destroy is deferred to the end of the frame, so the children remain in place while they
        // are indexed.
        for (int i = length - 1; i >= 0; i--)
        {
            GameObject.Destroy(scrollView.content.transform.GetChild(i).gameObject);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "PlayerStatistica":
            case "PlayerLogin":
            case "Map_Net_UpdateMarch":
                UpdateStatisticaInfo();
                break;
            default:
                break;
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
    }
}
