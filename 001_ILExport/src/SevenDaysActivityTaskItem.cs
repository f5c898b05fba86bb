/*
 * Shows one seven-day task row with its description, progress, award icons, a lock overlay, and a
 * receive button, go button or tip chosen by the task's state. Setting Target, directly or through
 * SetData or the three-argument Create, redraws the row. The one-argument Create returns an item
 * with no target, so SetData must follow before the row is displayed or clicked.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SevenDaysActivityTaskItem : MonoBehaviour {
    [SerializeField]
    private Core.UIText title_Txt = null;
    [SerializeField]
    private RectTransform award_Panel = null;
    [SerializeField]
    private Core.UIText progress_Txt = null;
    [SerializeField]
    private GameObject m_tip = null;
    [SerializeField]
    private Core.UIButton m_reciveBtn = null;
    [SerializeField]
    private Core.UIButton m_goBtn = null;
    [SerializeField]
    private Core.UIScrollRect m_awardScroll = null;
    [SerializeField]
    private GameObject m_lock = null;

    private SevenDaysTarget target = null;
    public SevenDaysTarget Target {
        get {
            return target;
        }
        set {
            target = value;
            UpdateDisplay();
        }

    }

    /// <summary>
    /// The lock state is simply whether the m_lock object is active.
    /// </summary>
    public bool Lock {
        get {
            return m_lock.activeSelf;
        }
        set {
            m_lock.SetActive(value);
        }
    }

    private void UpdateDisplay() {
        title_Txt.text = target.Desc;
        progress_Txt.text = Core.Language.Trans("##8224", target.Value, target.TargetValue);
        List<IDataDisplayIcon> awards = target.Award.GetAllAward();
        m_tip.SetActive(target.State == ActivityItemState.Recived);
        m_reciveBtn.gameObject.SetActive(target.State == ActivityItemState.CanRecived);
        m_goBtn.gameObject.SetActive(target.State == ActivityItemState.NoRecived);
        // An unfinished task that is open but has no guideSid above zero gets a disabled gray go
        // button; otherwise both buttons follow Open.
        if(target.State == ActivityItemState.NoRecived && target.Open && !(target.guideSid > 0)){
            m_goBtn.interactable = false;
            m_goBtn.SetGray(true);
        }else{
            m_goBtn.SetGray(!target.Open);
            m_goBtn.interactable = target.Open;
            m_reciveBtn.SetGray(!target.Open);
            m_reciveBtn.interactable = target.Open;
        }
        UIUtils.ClearAll(award_Panel);
        foreach (IDataDisplayIcon a in awards) {
            ActivityAwardIcon.Create(award_Panel, a, 0.5f);
        }
        // Horizontal scrolling is enabled only for more than five awards: six icons scroll, five
        // do not.
        m_awardScroll.horizontal = awards.Count > 5;
    }

    public void SetData(SevenDaysTarget target,bool isLock) {
        // Target is set first, which redraws the row, and then the lock overlay is applied.
        Target = target;
        Lock = isLock;
    }

    public void SureOnClick() {
        // Passes the whole target object to the award request.
        new RqtGetSevenDaysAward(target).Exec();
    }

    public void GoOnClick() {
        // Navigation is left to the target itself.
        target.Go();
    }

    public static SevenDaysActivityTaskItem Create(Transform parent, SevenDaysTarget target,bool isLock) {
        GameObject root = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/SevenDays/SevenDaysActivityTask_Item.prefab", parent, false);
        SevenDaysActivityTaskItem item = root.GetComponent<SevenDaysActivityTaskItem>();
        item.SetData(target,isLock);
        return item;
    }

    public static SevenDaysActivityTaskItem Create(Transform parent) {
        GameObject root = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/SevenDays/SevenDaysActivityTask_Item.prefab", parent, false);
        SevenDaysActivityTaskItem item = root.GetComponent<SevenDaysActivityTaskItem>();
        return item;
    }
}
