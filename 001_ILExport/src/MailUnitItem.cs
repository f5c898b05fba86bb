/*
 * A tile for one mail category. Create instantiates the prefab synchronously and assigns Unit,
 * whose setter redraws at once. Social units show the unread count of the whole Social group from
 * the player's mail manager, with a red point when that count is above zero. Other units use their
 * own UnreadCount, and their red point follows AnyNew. A click opens a window chosen by the unit's
 * type.
 */
using UnityEngine;
using Core;

public class MailUnitItem : MonoBehaviour
{
    [SerializeField]
    private UIImage m_icon = null;
    [SerializeField]
    private UIText m_nameTxt = null;
    [SerializeField]
    private UIText m_countTxt = null;

    MailUnit m_unit;

    public MailUnit Unit
    {
        set
        {
            m_unit = value;
            UpdateDisplay();
        }
        get
        {
            return m_unit;
        }
    }

    public void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_unit.Icon);
        m_nameTxt.text = m_unit.Title;

        int count = 0;
        if (m_unit.Type == MailType.Social)
        {
            count = Player.Instance.MailMgr.GetMailGroup(MailType.Social).GroupUnreadCount;
            RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -10), new Vector3(1, 0.5f, -15)).EnablePoint = count > 0;
        }
        else
        {
            // Here the count and the red point come from different fields, so the number can show
            // without the point, or the reverse.
            count = m_unit.UnreadCount;
            RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -10), new Vector3(1, 0.5f, -15)).EnablePoint = m_unit.AnyNew;
        }
        
        // Example: a count of 3 shows "3", while 0 leaves the label blank.
        m_countTxt.text = (count > 0) ? count.ToString() : "";
    }

    public void ItemClick()
    {
        // Type Social is checked first and opens its window with no argument. Next come the
        // runtime-class checks in this order. A unit matching none of them opens MailListWindow.
        if (m_unit.Type == MailType.Social)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.SocialMailListWindow);
        }
        else if(m_unit is BattleMailUnit)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.BattleMailListWindow, m_unit);
        }
        else if(m_unit is BattlePVEMailUnit)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.BattlePVEMailWindow, m_unit);
        }
        else if(m_unit is BattlePVBMailUnit)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.BattlePVBMailWindow, m_unit);
        }
        else if(m_unit is FarmMailUnit)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.FarmMailListWindow, m_unit);
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.MailListWindow, m_unit);
        }

    }

    public static MailUnitItem Create(MailUnit mailunit)
    {
        // The prefab loads synchronously. Assigning through the Unit property runs UpdateDisplay
        // before Create returns, so the caller gets a tile that is already filled.
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mail/Normal/MailUnitItem.prefab");
        MailUnitItem item = obj.GetComponent<MailUnitItem>();
        item.Unit = mailunit;
        return item;
    }
}
