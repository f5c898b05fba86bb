/*
 * Shows the player's saved map locations as a scrollable list, filtered by tab: one tab for all
 * entries and three for collection types 1 to 3. Awake reads the manager's CollectDy dictionary
 * once, wires the tabs and registers for Map_CollectEvent. Start, and each Map_CollectEvent
 * command, rebuild the list through UpdateContent. That rebuild always returns to the all tab, so
 * a filtered view does not survive an update. Each tab click restyles every tab button through its
 * MapCollectionFolderWindowBtnItem, clears the scroll view and creates one MapCollectionItem per
 * matching entry.
 */
using System.Collections.Generic;
using Core;
using UnityEngine.UI;
using UnityEngine;
using HotIL;
public class MapCollectionFolderWindow : UIWindow
{
    /// <summary>
    /// Holds the value read from MapCollectManager.Instance.CollectDy in Awake. Every later refresh
    /// iterates this stored dictionary and does not read the manager again.
    /// </summary>
    private Dictionary<string, MapCollectInfo> collectionData;

    [SerializeField]
    protected Component scrollView = null;
    [SerializeField]
    protected UIButton likeBtn = null;
    //友好按钮，id为button给定
    [SerializeField]
    protected UIButton amicableBtn = null;
    //仇恨按钮，id为button给定
    [SerializeField]
    protected UIButton hateBtn = null;
    //所有收藏按钮，id为button给定
    [SerializeField]
    protected UIButton allCollectionBtn = null;

	private List<UIButton> btnList;

    protected override void Awake()
    {
        base.Awake();
        collectionData = MapCollectManager.Instance.CollectDy;
        backButton.onClick.AddListener(Close);
        // The byte passed with each button is the collection type that tab filters on. It must
        // equal the Index set on that button's MapCollectionFolderWindowBtnItem.
        likeBtn.onClick.AddListener(() => { OnClickCollectionFolderBtn(1, likeBtn); });
        amicableBtn.onClick.AddListener(() => { OnClickCollectionFolderBtn(2, amicableBtn); });
        hateBtn.onClick.AddListener(() => { OnClickCollectionFolderBtn(3, hateBtn); });
        allCollectionBtn.onClick.AddListener(OnClickAllCollectionBtn);
		// Order matters: position 0 is the all tab and positions 1 to 3 match types 1 to 3, so
		// btnList[type] in OnClickCollectionFolderBtn finds the tab for that type.
		btnList = new List<UIButton> {allCollectionBtn,likeBtn,amicableBtn,hateBtn};
		this.RegistCmd("Map_CollectEvent", false);
    }

    /// <summary>
    /// 清除下拉列表
    /// </summary>
    public void ClearView()
    {
        UIUtils.ClearAll(this.scrollView, 0);
    }
    
    /// <summary>
    /// 点击所有收藏按钮
    /// </summary>
    private void OnClickAllCollectionBtn()
    {
        this.ClearView();
		// The all tab's marker image is switched on before the loop, and the loop restyles every
		// tab whose Index is not 0.
		btnList[0].GetComponent<MapCollectionFolderWindowBtnItem>().Img.gameObject.SetActive(true);
		for (byte i = 0; i < btnList.Count; i++)
		{
			if (btnList[i].GetComponent<MapCollectionFolderWindowBtnItem>().Index != 0)
			{
				btnList[i].GetComponent<MapCollectionFolderWindowBtnItem>().HideImg();
			}
			else
			{
				btnList[i].GetComponent<MapCollectionFolderWindowBtnItem>().Txt.color = ColorCC.whiteColor;
			}
		}
		foreach (MapCollectInfo info in collectionData.Values)
		{
			MapCollectionItem.Create(scrollView, info);
		}
	}
    
    /// <summary>
    /// 点击收藏按钮
    /// </summary>
	private void OnClickCollectionFolderBtn(byte type, UIButton btn)
	{
		// The tab whose serialized Index equals type gets white text. Every other tab is reset to
		// the unselected style by HideImg.
		for (byte i = 0; i < btnList.Count; i++)
		{
			if (btnList[i].GetComponent<MapCollectionFolderWindowBtnItem>().Index != type)
			{
				btnList[i].GetComponent<MapCollectionFolderWindowBtnItem>().HideImg();
			}
			else
			{
				btnList[i].GetComponent<MapCollectionFolderWindowBtnItem>().Txt.color = ColorCC.whiteColor;
			}
		}
		// For example, type 2 selects btnList[2], the amicable tab. A type outside 0 to 3 would
		// fall outside the list.
		btnList[type].GetComponent<MapCollectionFolderWindowBtnItem>().Img.gameObject.SetActive(true);
		this.ClearView();
		foreach (MapCollectInfo info in collectionData.Values)
		{
			// Only entries whose Type equals the tab's type are listed. With type 3, an entry of
			// Type 1 is skipped.
			if (info.Type == type)
			{
				MapCollectionItem.Create(scrollView, info);
			}
		}
	}

    protected override void Start()
    {
        UpdateContent();
    }
    // 更新界面
    private void UpdateContent()
    {
        this.OnClickAllCollectionBtn();
    }
    
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        // Any change to the collections rebuilds the list and reselects the all tab.
        if ("Map_CollectEvent" == cmd)
        {
            this.UpdateContent();
        }
    }
}
