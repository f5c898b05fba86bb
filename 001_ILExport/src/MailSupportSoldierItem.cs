/*
 * Fills a support-troop row from a report entry: config icon, name, and a formatted line of the
 * count with the losses summed. For example, 4 hurt and 6 dead pass 10.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MailSupportSoldierItem : MonoBehaviour
{
    [SerializeField] protected Image m_soldierIcon;
    [SerializeField] protected Text m_soldierNameTxt;
    [SerializeField] protected Text m_countTxt;

    public void SetData(SoldierReport data)
    {
        Soldier soldier = BaseConfig<Soldier, SoldierFactory>.GetConfig(data.Sid);
        m_soldierIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(soldier.icon);
        m_soldierNameTxt.text = soldier.Name;
        m_countTxt.text = Language.Trans("##1274", data.Count, data.HurtCount + data.DeadCount);
    }
}
