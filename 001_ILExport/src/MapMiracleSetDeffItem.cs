/*
 * A list row that shows one player's head, name and prosperity, with an appointment button that
 * reports the row's data through _OnSelected. Assigning Data redraws the row at once. The button
 * is greyed, relabelled and made unclickable when the player's id already appears in the DeBuff
 * list of the first miracle buff entry.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapMiracleSetDeffItem : MonoBehaviour
{
    #region UI属性
    [SerializeField]
    protected PlayerHeadPhoto _uiHead = null;
    [SerializeField]
    protected Text _uiPlayerName = null;
    // 最后登陆时间
    [SerializeField]
    protected Text _uiLastOnlineTime = null;
    [SerializeField]
    protected Text _uiDevelopment = null;
    [SerializeField]
    protected UIButton _appointment = null;

    /// <summary>
    /// The owner of the row sets this callback. OnClickAppointmentButton passes it the current
    /// data, which is null if Data was never assigned.
    /// </summary>
    public Action<MapSetDeBuffListData> _OnSelected = null;

    #endregion

    #region 基本属性

    /// <summary>
    /// 数据引用
    /// </summary>
    public MapSetDeBuffListData Data
    {
        set
        {
            this.data = value;
            UpdateInfo();
        }
        get
        {
            return this.data;
        }
    }

    private MapSetDeBuffListData data;

    #endregion

    /// <summary>
    /// 更新显示信息
    /// </summary>
    private void UpdateInfo()
    {
        // A null value leaves whatever the row showed before.
        if (data != null)
        {
            // The loop runs once per attack-list entry but indexes the first buff entry's DeBuff
            // list with the same index, skipping indices past the end of the DeBuff list.
            List<MapSetDeBuffListData> allData = MapMiracleManager.Instance.GetAttackListInfo();
            for (int i = 0; i < allData.Count; i++)
            {
                if (i < MapMiracleManager.Instance.GetMiracleBuffInfo()[0].DeBuff.Count)
                {
                    if (MapMiracleManager.Instance.GetMiracleBuffInfo()[0].DeBuff[i].DeID == data.RankPlayerId)
                    {
                        _appointment.SetGray(true, true);
                        _appointment.transform.Find("Text").GetComponent<Text>().text = Language.Trans("##10620");
                        // Turning off raycastTarget stops the button image from receiving pointer
                        // hits, so the greyed button can no longer be clicked through it.
                        _appointment.GetComponent<Image>().raycastTarget = false;
                    }
                }
            }
            _uiPlayerName.text = data.RankPlayerName;
            _uiHead.SetData(data.RankPlayerHead, data.RankPlayerId);
            // N0 adds group separators and drops decimals, so 1234567 becomes 1,234,567 under an
            // English culture.
            _uiDevelopment.text = data.RankPlayerProsperity.ToString("N0");
        }
    }

    public void OnClickAppointmentButton()
    {
            _OnSelected?.Invoke(data);
    }
}
