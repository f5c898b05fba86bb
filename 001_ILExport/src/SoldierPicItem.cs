/*
 * Shows one soldier as a card: a localized name with level, a type icon, the owned count, a lock
 * state and a skeleton prefab loaded asynchronously under the card. SetSoldier must be called
 * first, because UpdateDisplay reads the stored soldier. After that, the two registered commands
 * refresh the card when that soldier is unlocked or recruited. The isDestory flag links OnDestroy
 * to the load callback, so a load that finishes after destruction is unloaded instead of
 * instantiated.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SoldierPicItem : CmdComponent
{
    [SerializeField]
    protected Image m_typeIcon = null;
    [SerializeField]
    protected Text m_countTxt = null;
    [SerializeField]
    protected Image m_lockIcon = null;
    [SerializeField]
    protected UIImage m_namePanel = null;
    [SerializeField]
    protected Text m_nameTxt = null;
    [SerializeField]
    protected Button m_infoBtn = null;
    GameObject skeletonBone = null;
    Soldier soldier;
    /// <summary>
    /// Set in OnDestroy and read by SoldierSkeletonLoad, whose callback can arrive after the card
    /// is gone.
    /// </summary>
    bool isDestory = false;
    /// <summary>
    /// Stays empty until the first UpdateDisplay. It then marks the load as requested and is the
    /// key passed to UnloadFile.
    /// </summary>
    string skeletonPath = "";

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Recruit_UnlockSoldier");
        this.RegistCmd("Recruit_Complete");
        m_infoBtn.onClick.AddListener(ButtonHandler);
    }

    public void SetSoldier(Soldier soldier)
    {
        this.soldier = soldier;
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        m_nameTxt.text = $"{Language.Trans("##8052",soldier.t_level)}\n{soldier.Name}";

        // The path is never cleared, so the skeleton is requested once per card, even if
        // UpdateDisplay runs again.
        if (skeletonPath == "")
        {
            skeletonPath = $"UPrefabs/Common/Soldier/{soldier.skeleton}.prefab";
            ResourceManager.Instance.Load<GameObject>(skeletonPath, SoldierSkeletonLoad);
        }

        // Type values other than 1, 2 and 3 keep the previous sprite, yet SetNativeSize still runs
        // on it.
        switch (soldier.type)
        {
            case 1:
                m_typeIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_icon_bubing");
                break;
            case 2:
                m_typeIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_icon_qibing");
                break;
            case 3:
                m_typeIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_icon_paobing");
                break;
            default:
                break;
        }
        m_typeIcon.SetNativeSize();

        // The count comes from BattalionMgr by Sid, not from the Soldier object held here.
        m_countTxt.text = Number2StringUtils.NumberFormatByChar(Player.Instance.BattalionMgr.GetSoldier(soldier.Sid).Count);
        if (Player.Instance.BattalionMgr.IsUnlock(soldier.Sid))
        {
            m_namePanel.SetGray(false, true);
            m_lockIcon.gameObject.SetActive(false);
        }
        else
        {
            m_namePanel.SetGray(true, true);
            m_lockIcon.gameObject.SetActive(true);
        }
    }

    private void SoldierSkeletonLoad(GameObject skeletonBone)
    {
        if (isDestory)
        {
            ResourceManager.Instance.UnloadFile(skeletonPath);
            return;
        }
        // The copy is parented to this card without keeping world position, and sibling index 0
        // places it behind the card's other children.
        this.skeletonBone = GameObject.Instantiate(skeletonBone, transform, false);
        this.skeletonBone.transform.SetSiblingIndex(0);
        this.skeletonBone.gameObject.SetActive(true);
    }

    private void ButtonHandler()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.SoldierInfoWindow, soldier);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Recruit_UnlockSoldier")
        {
            // args[0] must be a boxed ushort; unboxing any other type throws.
            ushort sid = (ushort)args[0];
            if (sid == soldier.Sid)
            {
                UpdateDisplay();
            }
        }
        else if (cmd == "Recruit_Complete")
        {
            RecruitInfo info = args[0] as RecruitInfo;
            // Only the count is refreshed here; the lock state is left as it was.
            if (info.SoldierSid == soldier.Sid)
            {
                m_countTxt.text = Number2StringUtils.NumberFormatByChar(Player.Instance.BattalionMgr.GetSoldier(soldier.Sid).Count);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        isDestory = true;
        // Unloads only when an instance exists. A load still pending is unloaded by the callback
        // instead, because isDestory is now set.
        if (skeletonBone != null)
        {
            ResourceManager.Instance.UnloadFile(skeletonPath);
        }
    }

    public static SoldierPicItem CreateInstant()
    {
        // Loads the prefab synchronously and returns its component; the caller must still call
        // SetSoldier.
        return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/SoldierPic.prefab").GetComponent<SoldierPicItem>();
    }
}
