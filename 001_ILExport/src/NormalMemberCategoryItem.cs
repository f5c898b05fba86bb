/*
 * Member category row that shows the ordinary members and reuses its created entries across
 * refreshes. SetData stores the members, the callback and the capacity numbers, and updates the
 * header. When the list is open it also resyncs the entries, updating, adding or destroying items
 * so their count matches the data.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalMemberCategoryItem : LegionMemberCategoryItem
{
    protected List<LegionMemberItem> _list = new List<LegionMemberItem>();


    protected void UpdateState()
    {
        _uiCategoryName.text = Core.Language.Trans("##LegionMember_MemberName");
        if (null == _data)
        {
            // The header shows the member count against the legion capacity minus the post
            // holders. For example, a maximum of 50 with 6 posts gives 44.
            this._uiMemberCount.text = Core.Language.Trans("##14279", 0, this._legionMaxCount - this._postCount);
        }
        else
        {
            this._uiMemberCount.text = Core.Language.Trans("##14279", this._data.Count, this._legionMaxCount - this._postCount);
            if (IsOpenList)
            {
                this.OpenList();
            }
        }
    }
    private Core.CallBack<LegionMember> _callBack = null;
    private List<LegionMember> _data = null;

    private int _legionMaxCount = 0;

    public override void OpenList()
    {
        int lCreateCount = _list.Count;
        int lDataCount = _data != null ? _data.Count : 0;
        // With 5 entries and 3 members, the first 3 are updated and entries 4 and 3 are destroyed,
        // working from the end so RemoveAt keeps earlier indices valid. With 2 entries and 4
        // members, 2 are updated and 2 are created.
        if (lCreateCount > lDataCount)
        {
            for (int i = 0; i < lDataCount; i ++)
            {
                _list[i].SetData(_data[i], _callBack);
            }
            for (int i = lCreateCount - 1; i >= lDataCount; -- i)
            {
                Object.Destroy(_list[i].gameObject);
                _list.RemoveAt(i);
            }
        }
        else
        {
            for (int i = 0; i < lCreateCount; i ++)
            {
                _list[i].SetData(_data[i], _callBack);
            }
            for (int i = lCreateCount; i < lDataCount; i ++)
            {
                LegionMemberItem memberItem = GameObject.Instantiate<LegionMemberItem>(memberItem_t, _uiItemContainer, false);
                memberItem.SetData(_data[i], _callBack);
                _list.Add(memberItem);
            }
        }
        base.OpenList();
    }

    private int _postCount = 0;

    public void SetData(List<LegionMember> data, Core.CallBack<LegionMember> callBack, int legionMaxCount, int postCount)
    {
        this._data = data;
        this._callBack = callBack;
        this._legionMaxCount = legionMaxCount;
        this._postCount = postCount;

        UpdateState();
    }
}
