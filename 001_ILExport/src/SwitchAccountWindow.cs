/*
 * Account-switch window with ID and password fields; the back and cancel buttons both close it,
 * and the sign button calls OnClickSwitchAccount.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;


/// <summary>
/// 切换账号
/// </summary>
public class SwitchAccountWindow : UIWindow
{
    [SerializeField] private InputField _ID;
    [SerializeField] private InputField _PassWord;
    [SerializeField] private Button _Cancel;
    [SerializeField] private Button _Sign;

    protected override void Awake()
    {
        base.Awake();
        this.backButton.onClick.AddListener(Close);

		_Cancel.onClick.AddListener(Close);
		_Sign.onClick.AddListener(OnClickSwitchAccount);
    }

    protected override void Start()
    {
    }

	private void OnClickSwitchAccount()
	{
	}
}
