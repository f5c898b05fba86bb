/*
 * Legion store window. Start sends a store info request, and the response to that request fills
 * the honor text, the explanation and two goods lists. The goods are split by whether each item is
 * post-limited. The window also listens for honor changes, which refresh only the honor line.
 * Leaving the legion closes every window and opens the legion list page. The container layout is
 * marked for rebuild one frame after the lists receive their data.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LegionStoreWindow : UIWindow
{
    [SerializeField]
    protected RichText _uiHonor;
    [SerializeField]
    protected Text _uiExplain;
    [SerializeField]
    protected RectTransform _uiGoodsCategoryList;
    [SerializeField]
    protected LegionGoodsCategoryList _uiPostLimitGoodsList;
    [SerializeField]
    protected LegionGoodsCategoryList _uiNormalGoodsList;

    protected override void Awake()
    {
        base.Awake();

        //addListener
        backButton.onClick.AddListener(Close);

        // Both commands registered here are routed to HandlerCmd below.
        ExtensionICmdReceiver.RegistCmd(this, "Legion_Self_Honor_Changed");
        ExtensionICmdReceiver.RegistCmd(this, CMDDef.Legion_OutLegion);
    }

    protected override void Start()
    {
        new RqtGetLegionStoreInfo().Exec();
    }

    protected void UpdateState()
    {
        LegionManager legionMgr = Player.Instance.LegionMgr;
        // Honor is formatted with group separators before it is inserted into the translated text.
        _uiHonor.text = Language.Trans("##LegionStore_HonorPoint", string.Format("{0:N0}", legionMgr.Self.SelfMemberInfo.Honor));
        _uiExplain.text = Language.Trans("##LegionStore_Explain");

        List<LegionGoods> postLimitList = new List<LegionGoods>();
        List<LegionGoods> normalList = new List<LegionGoods>();
        foreach (var item in legionMgr.LegionStoreGoodsList)
        {
            if (item.IsPostLimit)
                postLimitList.Add(item);
            else
                normalList.Add(item);
        }
        this._uiPostLimitGoodsList.Data = postLimitList;
        _uiNormalGoodsList.Data = normalList;

        //rebuild ui
        StartCoroutine(UpdateSize());        
    }

    protected IEnumerator UpdateSize()
    {
        // Yields one frame so the rebuild is marked after the lists have had a frame to update
        // from their new Data.
        yield return null;
        LayoutRebuilder.MarkLayoutForRebuild(_uiGoodsCategoryList);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Legion_Self_Honor_Changed")
        {
            _uiHonor.text = Language.Trans("##LegionStore_HonorPoint", string.Format("{0:N0}", Player.Instance.LegionMgr.Self.SelfMemberInfo.Honor));
        }
        if (cmd == CMDDef.Legion_OutLegion)
        {
            UIManager.Instance.CloseAllWindows();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // Only the store info response triggers a full refresh, and every other response goes to
        // the base handler alone.
        if(requester is RqtGetLegionStoreInfo)
        {
            UpdateState();
        }
    }
}
