/*
 * Popup that reports a building's new level and prosperity gain, then reveals its rewards one at a
 * time. A repeating 0.12-second timer from TimerComponent adds one ActivityAwardIcon per tick to
 * the scroll content and stops once the list is used up. Confirming hands the whole award to
 * ShowAward and destroys the popup, and destruction unloads its prefab.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;
using UnityEngine.UI;
public class BuildingAwardPop : TimerComponent
{
    private int index = 0;

    [SerializeField]
    protected BMPFont_S m_levelTxt;
    [SerializeField]
    protected UIText m_powerTxt;
    [SerializeField]
    protected ScrollRect m_awardScroll;

    List<IDataDisplayIcon> awardlist;
    AwardData award;


    public void SetData(Building building, int historyLevel, AwardData award)
    {
        m_levelTxt.Text = building.Level.ToString();
        m_powerTxt.text = Language.Trans("##1561", building.GetProsperityIncrease(historyLevel));

        awardlist = award.GetAllAward();
        this.award = award;
        UpdateTime(0.12f, AnimaShowAward, true);
    }

    void AnimaShowAward(float interval)
    {
        // index advances once per tick; each icon uses scale 0.8 with its count shown and clicks
        // enabled.
        var data = ActivityAwardIcon.Create(m_awardScroll.content, awardlist[index], 0.8f, false, true, true);
        data.Icon.ShowAnima(1);
        // The pre-increment compares the next index, so with three awards the timer stops right
        // after the third icon.
        if (++index >= awardlist.Count)
        {
            StopAllTime();

        }
    }

    public void ConfirmButtonClick()
    {
        transform.SetParent(null);
        ShowAward.Show(award);
        Destroy(gameObject);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ResourceManager.Instance.UnloadFile("UPrefabs/Common/Building/BuildAwardPop.prefab");

    }

    public static BuildingAwardPop Create()
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Building/BuildAwardPop.prefab");
        return go.GetComponent<BuildingAwardPop>();
    }
}
