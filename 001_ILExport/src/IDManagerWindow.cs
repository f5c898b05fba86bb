/*
 * Lists one binding item per IDBinding config entry in the scroll view, and shows the
 * switch-account button only when the player's BindType is non-zero. When the window receives the
 * PlatForm_Bind_Update command, every created item refreshes its bind state and the button's
 * visibility is checked again. Pressing switch account dispatches PlatForm_Change with the current
 * BindType.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Core;

public class IDManagerWindow : UIWindow
{
    [SerializeField] private ScrollRect scrollView = null;
    [SerializeField] private Button SwitchAccountBtn =null;
    [SerializeField] private Button StartGameBtn = null;
    List<BindingItem> items;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        SwitchAccountBtn.onClick.AddListener(OnClickAccount);
        items = new List<BindingItem>();
        // Registered in Awake, before Start builds the items, and after the list is created, so
        // HandlerCmd can always iterate it.
        this.RegistCmd("PlatForm_Bind_Update");
    }
    private void OnClickAccount()
    {
        CMDCenter.DispatchCmd("PlatForm_Change", Player.Instance.BindType);
    }
    protected override void Start()
    {
        base.Start();
        Init();
    }
    void Init()
    {
        var file = BaseConfig<IDBinding, IDBindingFactory>.CreateEntities();
        foreach (var item in file)
        {
            items.Add(BindingItem.Create(scrollView.content.transform, item.Value));
        }
        UpdateSwitchAccountBtnState();
    }

    void UpdateSwitchAccountBtnState()
    {
        if (Player.Instance.BindType != 0)
        {
            SwitchAccountBtn.gameObject.SetActive(true);
        }
        else
        {
            SwitchAccountBtn.gameObject.SetActive(false);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "PlatForm_Bind_Update")
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].UpdateBindState();
            }
            UpdateSwitchAccountBtnState();
        }
    }
}
