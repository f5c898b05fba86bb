/*
 * Builds the pop-up for one tent. Each soldier gets a TentSmallItem slider, the chosen amounts are
 * kept per soldier in datas, and the gold text shows the price TentMgr computes from datas. Slider
 * changes come back through DynamicUpdate, which reprices and forwards the pair to the callback
 * given to ChangeInfo. The gold button sends RqtTentTroops with the tent id and datas once the
 * coin check passes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class TentPopItem : MonoBehaviour
{
    [SerializeField]
    List<TentSmallItem> tentSmallItems= null;

    [SerializeField]
    UIButton goldBtn= null;
    [SerializeField]
    RichText goldTxt = null;

    TentInfo _tentInfo;

    /// <summary>
    /// Keyed by soldier Sid, so the tent's soldier list must not repeat an Sid, or Add throws.
    /// </summary>
    Dictionary<ushort, Soldier> datas = new Dictionary<ushort, Soldier>();

    public TentInfo TentInfo
    {
        set
        {
            _tentInfo = value;
            UpdateDisplay();
        }
        get { return _tentInfo; }
    }

    int needCostGoldCount = 0;

    CallBack<Pair<ushort, int>> _tentItemCall = null;

    private void Start()
    {
        goldBtn.onClick.AddListener(Onclick_Gold);
    }


    private void UpdateDisplay()
    {
        float _height = 0;
        float tmpHeight = 0;
        float goldHeight = 0;

        datas.Clear();

        TentSmallItem item = null;

        var list = _tentInfo.GetAllSoldiers();

        int index = 0;
        int listCount = list.Count;
        int spaceCount = Player.Instance.TentMgr.GetMaxCount();
        // Slots are filled from the last one back, so the first soldier lands in the last slot.
        // Soldiers beyond the slot count are left out.
        for (int i = tentSmallItems.Count - 1; i >= 0; --i)
        {
            bool active = index < listCount;

            if (active)
            {
                int count = 0;

                // The TentMgr maximum is shared out in list order. With a maximum of 10 and
                // soldiers of 6 and 8, they start at 6 and 4, and once it is spent later soldiers
                // start at 0.
                if (spaceCount > 0)
                {
                    count = spaceCount > list[index].Count ? list[index].Count : spaceCount;
                    spaceCount -= count;
                }
                
                item = tentSmallItems[i].InitItem(list[index], DynamicUpdate, count);

                // The panel height is the sum of the shown slots' heights plus the gold button's
                // height.
                _height += (item.transform as RectTransform).rect.height;

                var sol = BaseConfig<Soldier, SoldierFactory>.CreateEntity(list[index].Sid);
                sol.Count = count;
                datas.Add(sol.Sid, sol);
                index++;

                // Called after datas holds this soldier, so the price and the callback take in
                // each slot as it is added.
                DynamicUpdate(item.Pair);
            }

            tentSmallItems[i].gameObject.SetActive(active);
        }

        //------刷新黄金
        goldHeight = (goldBtn.gameObject.transform as RectTransform).rect.height;

        tmpHeight = _height + goldHeight;

        (this.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tmpHeight);
        Debug.LogFormat(" tentPOpItem hight is {0}", tmpHeight);
    }

    private void DynamicUpdate(Pair<ushort, int> pair)
    {
        Debug.LogFormat("帐篷跟新键值对:{0}====={1}", pair.Key, pair.Value);
        // Pairs for soldiers not in this pop-up are ignored.
        if (!datas.ContainsKey(pair.Key))
            return;

        datas[pair.Key].Count = pair.Value;

        needCostGoldCount = Player.Instance.TentMgr.GetSliverCountByData(datas);

        goldTxt.text = Language.Trans("##14051", needCostGoldCount);

        Debug.LogFormat(" pop needCostSliverCount is :{0}", needCostGoldCount);

        _tentItemCall?.Invoke(pair);
    }

    private void Onclick_Gold()
    {
        if (PrompTools.CheckCoin(needCostGoldCount))
        {
            new RqtTentTroops(_tentInfo.Id, datas).Exec();
        }
    }

    public TentPopItem ChangeInfo(Transform parentTf,int index, CallBack<Pair<ushort, int>> tentItemCall, TentInfo info)
    {
        transform.SetParent(parentTf, false);
        transform.SetSiblingIndex(index);

        // The callback is set before TentInfo because the setter redraws and calls DynamicUpdate,
        // which invokes it.
        _tentItemCall = tentItemCall;
        TentInfo = info;
        return this;
    }

    public static TentPopItem Create(Transform parentTf)
    {
        // Created empty under parentTf; ChangeInfo must be called to give it a tent.
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hospital/TentPopItem.prefab", parentTf, false);

        TentPopItem item = obj.GetComponent<TentPopItem>();

        return item;
    }
}
