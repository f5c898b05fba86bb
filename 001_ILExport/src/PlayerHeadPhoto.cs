/*
 * Shows a player's portrait, frame and optional decoration from a photo string and user ID
 * resolved through HeadPhotoUtils. SetData redraws only when either value changes. Download and
 * own-photo-change commands redraw the component when they concern its current user. For the local
 * player's change, fresh values are read from Player.Instance.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

/// <summary>
/// 玩家头像
/// </summary>
public class PlayerHeadPhoto : CmdComponent
{
    #region Field
    [SerializeField]
    protected Image _uiPhoto;

    [SerializeField]
    protected Image _uiFrame;

    /// <summary>
    /// 装饰
    /// </summary>
    [SerializeField]
    protected Image _uiDecoration;

    protected int _userId = 0;
    protected string _headPhotoString = "";
    #endregion

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("HeadPhoto_DownloadComplete");
        this.RegistCmd("HeadPhoto_MyDownloadComplete");
        this.RegistCmd("HeadPhoto_MyChange");
    }
    #endregion

    #region Method 
    protected void UpdateState()
    {
        Sprite photo, frame, decoration;
        photo = HeadPhotoUtils.GetHeadPhoto(_headPhotoString,_userId, out frame, out decoration);

        // A null photo leaves the previous sprite in place, while the frame below is assigned even
        // when null.
        if (photo != null)
        {
            _uiPhoto.sprite = photo;
        }

        _uiFrame.sprite = frame;

        // The decoration object is shown only while there is a decoration sprite, and it is
        // cleared and hidden otherwise.
        if (decoration!=null)
        {
            _uiDecoration.sprite = decoration;
            _uiDecoration.gameObject.SetActive(true);
        }
        else
        {
            _uiDecoration.sprite = null;
            _uiDecoration.gameObject.SetActive(false);
        }        
    }

    public void SetData( string headPhotoString,int userID)
    {
        // Refreshes only when the string or the ID actually differs, so repeated calls with the
        // same values do no work.
        if (headPhotoString!= _headPhotoString|| userID != _userId)
        {
            _headPhotoString = headPhotoString;
            _userId = userID;
            UpdateState();
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "HeadPhoto_DownloadComplete")
        {
            // args[0] must be a boxed int user ID.
            int userId = (int)args[0];
            if (userId == _userId)
            {
                UpdateState();
            }
        }
        else if(cmd == "HeadPhoto_MyChange")
        {
            if(_userId == Player.Instance.UserID)
            {
                // SetData redraws only if the local player's photo string actually changed.
                SetData(Player.Instance.HeadPhoto, Player.Instance.UserID);
            }
        }
        else if (cmd == "HeadPhoto_MyDownloadComplete")
        {
            if (_userId == Player.Instance.UserID)
            {
                UpdateState();
            }
        }
    }
    #endregion
}
