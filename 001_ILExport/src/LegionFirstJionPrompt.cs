/*
 * Prompt for joining a legion the first time. It shows the gold reward from common config and
 * offers to open the create window or send a quick-join request. It closes itself when the
 * "Legion_Joined_Legion" command arrives.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LegionFirstJionPrompt : UIPrompt
{
    [SerializeField]
    private UIButton closeBtn = null;
    [SerializeField]
    private UIButton createBtn = null;
    [SerializeField]
    private UIButton quicklyCreateBtn = null;
    [SerializeField]
    private Text rewardGoldCount = null;

    protected override void Awake()
    {
        base.Awake();
        // Registering the command lets HandlerCmd receive it.
        this.RegistCmd("Legion_Joined_Legion");
        closeBtn.onClick.AddListener(Close);
        createBtn.onClick.AddListener(Onclick_Create);
        quicklyCreateBtn.onClick.AddListener(Onclick_QuicklyCreate);
    }

    private void Start()
    {
        // The reward is the first value in this config's Datas.
        int gold = CommonConfig.GetConfig(CommonCfgType.LEGION_FIRET_REWARD).Datas[0];
        rewardGoldCount.text = Number2StringUtils.Number2String(gold);
    }

    private void Onclick_Create()
    {
        Close();
        // All windows are closed so the create window opens on its own.
        UIManager.Instance.CloseAllWindows();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionCreateWindow);
    }

    private void Onclick_QuicklyCreate()
    {
        // The prompt stays open and closes only when the joined command comes back.
        new RqtQuicklyJionLegion().Exec();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if(cmd == "Legion_Joined_Legion")
        {
            Close();
        }
    }

    public static void Show()
    {
        UIPrompt.Show("UPrefabs/Window/Legion/LegionFirstJionPrompt.prefab");
    }
}
