/*
 * A row for one platform binding. Assigning IDBinding sets the icon and name, then colours the
 * button by bind state. The state is bound when PlatformId has any characters. BindOnClick then
 * either asks for confirmation and sends NetPlatFormRelieve, or binds, directly in debug mode or
 * through PlatForm_Bind. Create parents the row before assigning the binding.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BindingItem : MonoBehaviour
{
    [SerializeField]
    private Image m_icon = null;
    [SerializeField]
    private Text m_name = null;
    [SerializeField]
    private UIButton bingdingBtn = null;
    [SerializeField]
    private Image btnImage = null;

    private bool isBind = false;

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

    private void Awake()
    {
        bingdingBtn.onClick.AddListener(TouchHandler);
    }

    private void TouchHandler()
    {
    }

    private void UpdateInfo()
    {
        m_icon.GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>(_IDBinding.m_icon);
        m_icon.SetNativeSize();
        m_name.text = _IDBinding.m_name;
        // UpdateBindState is public, so it can be called again when the bind state changes without
        // reloading the icon.
        UpdateBindState();
    }

    public void UpdateBindState()
    {
       
        // A non-empty PlatformId counts as bound. That gives a red button; any other value gives a
        // white one.
        if (_IDBinding.PlatformId.Length > 0)
        {
            bingdingBtn.Text = Language.Trans("##3161");
            bingdingBtn.GetComponent<Image>().color = ColorCC.borderRedColor;
        }
        else
        {
            bingdingBtn.Text = Language.Trans("##10175");
            bingdingBtn.GetComponent<Image>().color = ColorCC.whiteColor;
        }
    }

    public void BindOnClick()
    {
        if (_IDBinding.PlatformId.Length > 0)
        {
            // Unbinding happens only from the countdown tip's callback.
            CountDownTip.Show(Language.Trans("##3217"), () =>
            {
                new NetPlatFormRelieve((byte)IDBinding.Sid).Exec();
            }, false);
        }
        else
        {
            if (NativeSDKManager.isDebug)
            {
                // The debug path sends the byte-cast Sid, an empty string and the user id as text.
                new NetPlatFormBind((byte)IDBinding.Sid, "", Player.Instance.UserID.ToString()).Exec();
            }
            else
            {
                CMDCenter.DispatchCmd(CMDDef.PlatForm_Bind, IDBinding.Sid);
            }
        }
    }

    public static BindingItem Create(Transform t,IDBinding IDBinding)
    {
        GameObject gameObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/More/BindingItem.prefab");
        BindingItem item = gameObj.GetComponent<BindingItem>();
        item.transform.SetParent(t, false);
        // Assigning the property triggers UpdateInfo, so the row is filled as soon as Create
        // returns.
        item.IDBinding = IDBinding;
        return item;
    }
}
