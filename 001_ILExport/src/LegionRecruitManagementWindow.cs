/*
 * Manages applications to join the player's legion. Start requests the apply list. Each response
 * to that request, or to a pass, refuse or refuse-all request, rebuilds the rows from
 * LegionMgr.Self.ApplyList with one template copy per entry. Legion_ApplyJoin fetches the list
 * again, and Legion_RecruitStateChanged resyncs the recruit toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public class LegionRecruitManagementWindow : UIWindow
{
    [SerializeField]
    protected UnityEngine.UI.InputField _uiSearchTextInput;

    [SerializeField]
    protected UIButton _uiSearchButton;

    [SerializeField]
    protected RectTransform _uiItemContainer;

    [SerializeField]
    protected LegionApplyItem applyItem_t;

    [SerializeField]
    private LegionRecruitSwitchButton _switchButton = null;

    [SerializeField]
    private GameObject tipObj = null;


    protected override void Awake()
    {
        base.Awake();
        
        // Registered in Awake so the window reacts to these commands from the moment it exists,
        // ahead of the first request in Start.
        this.RegistCmd("Legion_ApplyJoin");
        this.RegistCmd("Legion_RecruitStateChanged");

        //返回
        backButton.onClick.AddListener(Close);
        tipObj.SetActive(false);
    }

    protected override void Start()
    {
        new RqtGetLegionApplyList().Exec();

        _uiSearchButton.onClick.AddListener(Onclick_SearchBtn);
    }

    protected void UpdateState()
    {
        // Old rows are destroyed before the rebuild; because Destroy is deferred, walking the
        // transform while destroying does not skip children.
        foreach (Transform child in _uiItemContainer.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        List<LegionApply>  applyList = Player.Instance.LegionMgr.Self.ApplyList;
        foreach (LegionApply apply in applyList)
        {
            // Passing false keeps the template's local layout under the container; assigning Data
            // then fills the row.
            LegionApplyItem item = GameObject.Instantiate(applyItem_t, _uiItemContainer, false);
            item.Data = apply;
        }
        // An empty list shows the tip instead of rows.
        tipObj.SetActive(applyList.Count <= 0);
    }

    #region Onclick

    private void Onclick_SearchBtn()
    {
        
    }

    #endregion

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Legion_ApplyJoin")
        {
            new RqtGetLegionApplyList().Exec();
        }
        else if (cmd == "Legion_RecruitStateChanged")
        {
            _switchButton.InitState();
        }

    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtGetLegionApplyList)
        {
            UpdateState();
        }
        else if (requester is RqtApplyJionLegionPass)
        {
            UpdateState();
        }
        else if (requester is RqtApplyJionLegionRufse)
        {
            UpdateState();
        }
        else if (requester is RqtApplyJionLegionRufseAll)
        {
            UpdateState();
        }
    }
}
