/*
 * A button for one platform binding. Setting IDBinding loads its icon and shows its name. A click
 * requests a platform change, either directly with a network command in debug mode or by
 * dispatching PlatForm_Change. An account that is not yet bound first sees a countdown tip.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BindSwitchPlatFormItem : MonoBehaviour
{
    [SerializeField]
    private UIImage icon = null;
    [SerializeField]
    private UIButton btn = null;
    private IDBinding _IDBinding;
    public IDBinding IDBinding
    {
        set
        {
            this._IDBinding = value;
            UpdateInfo();
        }
        get
        {
            return _IDBinding;
        }
    }

    public void ItemOnClick()
    {
        // When the account is not bound, the switch runs only from the countdown tip's callback.
        // When it is bound, the switch starts at once.
        if (!Player.Instance.IdBindingManager.IsBind)
        {
            CountDownTip.Show(Language.Trans("##3216"), () =>
            {
                if (NativeSDKManager.isDebug)
                {
                    // In debug mode, the Sid is cast to byte and sent with an empty string and the
                    // user id as text.
                    new NetPlatFormChange((byte)IDBinding.Sid, "", Player.Instance.UserID.ToString()).Exec();
                }
                else
                {
                    CMDCenter.DispatchCmd(CMDDef.PlatForm_Change, IDBinding.Sid);
                }
            }, false);
        }
        else
        {
            if (NativeSDKManager.isDebug)
            {
                new NetPlatFormChange((byte)IDBinding.Sid, "", Player.Instance.UserID.ToString()).Exec();
            }
            else
            {
                CMDCenter.DispatchCmd(CMDDef.PlatForm_Change, IDBinding.Sid);
            }
        }

    }

    private void UpdateInfo()
    {
        icon.GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>(_IDBinding.m_icon);
        // Resizes the image to the loaded sprite's pixel size.
        icon.SetNativeSize();
        btn.Text = _IDBinding.m_name;
    }

    public static BindSwitchPlatFormItem Create()
    {
        // Create only instantiates the prefab. The caller must parent it and assign IDBinding.
        GameObject gameObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/More/BindPlatFormBtnItem.prefab");
        BindSwitchPlatFormItem item = gameObj.GetComponent<BindSwitchPlatFormItem>();
        return item;
    }
}
