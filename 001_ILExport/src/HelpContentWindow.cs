/*
 * Shows the title and content of the CSDHelp passed as the first init argument. The yes button
 * greys the yes button.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class HelpContentWindow : UIWindow
{
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text content;
    [SerializeField]
    private UIButton _yes;
    [SerializeField]
    private Button _no;

    protected CSDHelp CSDHelp;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        _yes.onClick.AddListener(HandlerYesTouch);
        _no.onClick.AddListener(HandlerNoTouch);
    }

    private void HandlerYesTouch()
    {
        _yes.SetGray(true, true);
    }

    private void HandlerNoTouch()
    {
        _yes.SetGray(true, true);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        // The as cast yields null when args[0] is not a CSDHelp. Init then reads its fields.
        this.CSDHelp = args[0] as CSDHelp;
        // Init must follow the assignment, because it reads CSDHelp.
        Init();
    }

    private void Init()
    {
        title.text = CSDHelp.m_title;
        content.text = CSDHelp.m_content;
    }
}
