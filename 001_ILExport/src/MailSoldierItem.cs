/*
 * Fills a soldier row either from a soldier config (icon at native size, level name, count) or
 * from a battle report entry. The report form looks up the config by Sid, greys the icon on a
 * loss, and shows the count, hurt and dead numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MailSoldierItem : MonoBehaviour
{
    [SerializeField] protected Text m_soldierNameTxt;
    [SerializeField] protected Core.UIImage m_soldierIcon;
    [SerializeField] protected Text m_countTxt;
    [SerializeField] protected Text m_hurtTxt;
    [SerializeField] protected Text m_deadTxt;

    public void UpdateDisplay(Soldier soldier)
    {
        m_soldierIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(soldier.icon);
        m_soldierIcon.SetNativeSize();
        m_soldierNameTxt.text= Language.Trans("##8052", soldier.t_level);
        // When the count is 0, the count text is left as it was.
        if(soldier.Count!=0)
            m_countTxt.text = soldier.Count.ToString();
    }

    public void UpdateDisplay(SoldierReport data,bool isWin)
    {
        Soldier soldier = BaseConfig<Soldier, SoldierFactory>.GetConfig(data.Sid);
        m_soldierIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(soldier.icon);
        if (!isWin)
        {
            m_soldierIcon.SetGray(true, true);
        }
        m_soldierNameTxt.text = soldier.Name;
        m_countTxt.text = data.Count.ToString();
        m_hurtTxt.text = data.HurtCount.ToString();
        m_deadTxt.text = data.DeadCount.ToString();
    }
}
