/*
 * Displays one vacant legion post. Assigning Data immediately loads the post's icon sprite and
 * name. It also shows the assign button only when the local player is in a legion and their own
 * post's Jurisdiction has the 512 flag set. Clicking that button opens the post-assignment prompt
 * for this post.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 空职位项
/// </summary>
public class LegionEmptyPostItem : MonoBehaviour
{
    [SerializeField]
    protected Image _uiPostIcon;
    [SerializeField]
    protected Text _uiPostName;

    [SerializeField]
    protected UIButton _uiAssignButton;

    protected LegionPost _data;
    public LegionPost Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
            UpdateState();
        }
    }

    protected void UpdateState()
    {
        _uiPostIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_data.Icon);
        _uiPostName.text = _data.Name;

        LegionSelf self = Player.Instance.LegionMgr.Self;
        if (self != null)
        {
            _uiAssignButton.gameObject.SetActive((self.SelfMemberInfo.Post.Jurisdiction & 512L) > 0);
        }
        else
        {
            _uiAssignButton.gameObject.SetActive(false);
        }
    }

    public void OnClickAssignButton()
    {
        MemberPostAssignPrompt.Show(_data);
    }
}
