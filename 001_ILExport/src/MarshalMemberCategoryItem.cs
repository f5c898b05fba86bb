/*
 * Category row that holds a single marshal entry, created on first open and reused after that.
 * SetData stores the member and the callback, and refreshes the entry only while the list is open.
 */
using UnityEngine;

public class MarshalMemberCategoryItem : LegionMemberCategoryItem
{
	protected LegionMemberItem _uiMarshalItem = null;

    private Core.CallBack<LegionMember> _callBack = null;
    private LegionMember _data = null;

	void Start()
	{
		// The count is fixed at 1 because this category shows a single member.
		_uiMemberCount.text = "1";
		_uiCategoryName.text = Core.BaseConfig<LegionPost, LegionPostFactory>.GetConfig((ushort)LegionPost.Value.Marshal).Name;	
    }

    public override void OpenList()
    {
		if (_uiMarshalItem == null)
		{
			_uiMarshalItem = GameObject.Instantiate<LegionMemberItem>(memberItem_t, _uiItemContainer, false);
		}
		_uiMarshalItem.SetData(_data, _callBack);

        base.OpenList();
    }

    public void SetData(LegionMember data, Core.CallBack<LegionMember> callBack)
    {
        this._data = data;
        this._callBack = callBack;

        if (this.IsOpenList)
        {
            this.OpenList();
        }
    }
}
