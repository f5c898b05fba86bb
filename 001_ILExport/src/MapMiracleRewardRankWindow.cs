//大神迹 显示当前神迹信息窗口
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections.Generic;

public class MapMiracleRewardRankWindow : BasePageWindow
{
    MapDataSpecial data;

    protected override void Awake()
    {
        base.Awake();
    }
    protected override void Start()
    {
        // Selects the first tab and writes the localized labels of the first two tab buttons and
        // the title. Each button needs a child named "Text", or Find returns null.
        btngroup.SetSelectBtn(0);
        btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##10121");
        btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##10138");
        titleText.text = Language.Trans("##10139");
    }

    public override void SetInitParams(params object[] args)
    {
        // args[0] is the map point whose TargetId both pages use for their content and requests.
        data = args[0] as MapDataSpecial;
    }   
    protected override GameObject InitCreatePage(int index)
    {
        GameObject targetGo = null;
        // Index 0 builds the winner-reward page and index 1 the integral rank page; any other
        // index returns null. For an open miracle each page also sends its server request, and the
        // rank one asks for a single entry.
        switch (index)
        {
            case 0:
                targetGo = MapWinnerRewardWindow.ShowGameObject(this.transform, data);
                if(IsMiracleOpen(data))
                {
                    new NetMapGetMiracleIntegral((byte)data.TargetId).Exec();
                }
                break;
            case 1:
                targetGo = MapMiracleIntegralRankPanel.ShowGameObject(this.transform, data);
                if (IsMiracleOpen(data))
                {
                    new NetMapMiracleGetRank((byte)data.TargetId, 1).Exec();
                }
                   
                break;
        }
        return targetGo;
    }

    private bool IsMiracleOpen(MapDataSpecial data)
    {
        // A miracle counts as open when its id appears in the manager's current miracle list, so
        // an empty list makes every miracle closed.
        List<MpaMiracleData> lists = MapMiracleManager.Instance.GetMiracleInfo();

        foreach (MpaMiracleData mpa in lists)
        {
            if (mpa.SID == data.TargetId)
            {
                return true;
            }
        }
        return false;
    }
}
