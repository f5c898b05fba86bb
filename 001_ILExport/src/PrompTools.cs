/*
 * Static helpers that check a currency balance and, when it is short, raise an exclusive PromptPop
 * whose OK button opens the pay window; a further helper places a building award popup under the
 * UI custom root.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class PrompTools
{
    /// <summary>
    /// 提示金币不足
    /// </summary>
    /// <param name="coin">所需金币</param>
    /// <returns>该条件是否达到</returns>
    public static bool CheckCoin(int coin)
    {
        // Equal amounts pass. Needing 500 with 300 gold passes 300 and the shortfall of 200 into
        // the message.
        if (coin > Player.Instance.Gold)
        {
            PromtInfo info = new PromtInfo();
            info.text = Language.Trans("##1139", Player.Instance.Gold, coin - Player.Instance.Gold);
            info.monopoly = true;
            info.callback = (reslut) => {
                if (reslut == PromptResult.OK)
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gold);
                }
            };
            PromptPop.Show(info);
            return false;
        }
        return true;
    }

	public static bool CheckSubCoin(int index)
    {
        if (index > Player.Instance.SubGold)
        {
            PromtInfo info = new PromtInfo();
            info.text = Language.Trans("##10647");
            info.monopoly = true;
            info.callback = (reslut) => {
                if (reslut == PromptResult.OK)
                {
                    // Other windows are closed before the pay window opens, unlike CheckCoin,
                    // which opens the gold page on top of them.
                    UIManager.Instance.CloseAllWindows();
                    UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow);
                }
            };
            PromptPop.Show(info);
            return false;
        }
        return true;
    }
	
	public static void ShowBuildingAward(Building building,int historyLevel,AwardData award){
        BuildingAwardPop pop = BuildingAwardPop.Create();
        // Parenting happens before SetData, with worldPositionStays false so the popup keeps its
        // prefab layout.
        pop.transform.SetParent(UIManager.Instance.CustomRoot, false);
		pop.SetData(building, historyLevel, award);
	}
}
