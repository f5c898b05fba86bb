/*
 * Category row for the legion's posts other than marshal and member, with one slot for each such
 * post. SetData stores the members and updates the header count. Opening the list, or calling
 * SetData while it is open, destroys all slots and rebuilds them, filling each post with its
 * holder or with an empty placeholder built from the post config.
 */
using UnityEngine;
using System.Collections.Generic;


public class PostedMemberCategoryItem : LegionMemberCategoryItem
{

    private Core.CallBack<LegionMember> _callBack = null;
    private List<LegionMember> _data = null;
    private int _legionMaxCount = 0;

    [SerializeField]
    protected LegionEmptyPostItem emptyItem_t;

    private void UpdateCount()
    {
        // max counts the enum values other than Marshal and Member, so the header shows holders
        // against the number of post slots. _data must not be null here.
        int max = 0;
        foreach (LegionPost.Value post in System.Enum.GetValues(typeof(LegionPost.Value)))
        {
            if (post != LegionPost.Value.Marshal && post != LegionPost.Value.Member)
            {
                max++;
            }
        }
        this._uiMemberCount.text = Core.Language.Trans("##14279", this._data.Count, max);
        _uiCategoryName.text = Core.Language.Trans("##LegionMember_PostedName");
    }

    protected void UpdateState()
    {
        foreach (Transform child in this._uiItemContainer.transform)
        {
            Destroy(child.gameObject);
        }
        if (_data == null)
        {
            return;
        }
        // Slots appear in the enum's declaration order.
        foreach (LegionPost.Value post in System.Enum.GetValues(typeof(LegionPost.Value)))
        {
            if (post == LegionPost.Value.Marshal || post == LegionPost.Value.Member)
            {
                continue;
            }
            // Find returns the first member who holds this post, so each post shows only one
            // holder.
            LegionMember m = this._data.Find(delegate(LegionMember member) { return member.Post == post; });
            if (m == null)
            {
                LegionEmptyPostItem item = GameObject.Instantiate<LegionEmptyPostItem>(emptyItem_t, this._uiItemContainer, false);
                item.Data = Core.BaseConfig<LegionPost, LegionPostFactory>.GetConfig((ushort)post);
            }
            else
            {
                LegionMemberItem memberItem = GameObject.Instantiate<LegionMemberItem>(memberItem_t, this._uiItemContainer, false);
                memberItem.SetData(m, this._callBack);
            }
        }
    }

    public override void OpenList()
    {
        UpdateState();

        base.OpenList();
    }

    public void SetData(List<LegionMember> data, Core.CallBack<LegionMember> callBack, int legionMaxCount)
    {
        this._data = data;
        this._callBack = callBack;
        this._legionMaxCount = legionMaxCount;

        UpdateCount();

        if (this.IsOpenList)
        {
            this.OpenList();
        }
    }

}
