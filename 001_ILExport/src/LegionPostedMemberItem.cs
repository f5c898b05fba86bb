/*
 * Member row for a posted officer that adds a dismissal button, which sends a dismissal request
 * for this member's post.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 有职位成员项
/// </summary>
public class LegionPostedMemberItem : LegionMemberItem
{
    [SerializeField]
    Text btnTxt=null;
    [SerializeField]
    protected UIButton _uiDismissalButton;

    protected override void UpdateState()
    {
        base.UpdateState();

        btnTxt.text = Language.Trans("##LegionMember_Dismissal");
        // UpdateState runs on every SetData and enable, so the listener is removed before being
        // added again to avoid duplicates.
        _uiDismissalButton.onClick.RemoveListener(OnClickDismissalButton);
        _uiDismissalButton.onClick.AddListener(OnClickDismissalButton);

        LegionSelf self = Player.Instance.LegionMgr.Self;

        // Shown only to legion members whose post has the 512 flag set and is not InteriorOfficer.
        _uiDismissalButton.gameObject.SetActive
            (self != null && (self.SelfMemberInfo.Post.Jurisdiction & 512L) > 0
                         && self.SelfMemberInfo.PostValue != LegionPost.Value.InteriorOfficer);
    }

    public void OnClickDismissalButton()
    {
        Debug.LogFormat("执行撤职事件！");
        new RqtLegionPostDismissal(_data.PlayerID, _data.Post).Exec();
    }
}
