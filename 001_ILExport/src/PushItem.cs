/*
 * One row of the push-notification settings list, showing a PushInfo's title, its content and an
 * on/off indicator pair. Setting PushInfo refreshes the row: it reads the player's setting bitmask
 * and shows open only when every bit of m_type is set. TouchHandler flips the indicators and sends
 * RqtChangePlayerSet for m_type with the new state.
 */
using UnityEngine;
using Core;
using UnityEngine.Events;
using UnityEngine.UI;
using LitJson;

public class PushItem : MonoBehaviour
{
    [SerializeField] GameObject open = null;
    [SerializeField] GameObject close = null;
    [SerializeField] Clickable touch = null;
    [SerializeField] Text title = null;
    [SerializeField] Text content = null;


    private PushInfo _pushInfo;
    public PushInfo PushInfo
    {
        set
        {
            _pushInfo = value;
            UpdateInfo();
        }
        get { return _pushInfo; }
    }



    public void TouchHandler()
    {
        // open takes close's old state and close becomes its opposite, so the pair swaps; the
        // request sends true exactly when open ends up active.
        open.SetActive(close.activeSelf);
        close.SetActive(!open.activeSelf);
        if (!open.activeSelf)
        {
            new RqtChangePlayerSet(PushInfo.m_type, false).Exec();
        }
        else
        {
            new RqtChangePlayerSet(PushInfo.m_type, true).Exec();
        }
    }

    void UpdateInfo()
    {
        title.text = PushInfo.m_title;
        content.text = PushInfo.m_content;
        var setInfo = Player.Instance.SetMgr.GetSetData();
        // For example, with m_type 4 and a bitmask of 6, 6 & 4 = 4, so open is shown.
        if ((setInfo & PushInfo.m_type) == PushInfo.m_type)
        {
            open.SetActive(true);
            close.SetActive(false);
        }
        else
        {
            close.SetActive(true);
            open.SetActive(false);
        }
    }

    public static PushItem Create(Transform t, PushInfo pushInfo)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/More/PushItem.prefab");
        PushItem item = go.GetComponent<PushItem>();
        item.transform.SetParent(t, false);
        item.PushInfo = pushInfo;
        return item;
    }
}
