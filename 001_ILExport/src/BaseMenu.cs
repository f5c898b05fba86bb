/*
 * Base for the top-bar menu buttons. Its button opens defaultPage through the subclass's
 * ChooseMenu. A guide hint can open a given page in place of showing its highlight, and a language
 * change refreshes the child texts.
 */
using Core;
using UnityEngine;

public abstract class BaseMenu : HintEmlent
{
    [HeaderAttribute("引导区域偏移")]
    [SerializeField]
    protected Vector2 _offset;
    [HeaderAttribute("引导区域大小")]
    [SerializeField]
    protected Vector2 _size;
    [HeaderAttribute("默认页")]
    [SerializeField]
    protected int defaultPage = 0;
    [HeaderAttribute("菜单按钮")]
    [SerializeField]
    protected Clickable m_menuBtn = null;

    protected int pageIndex = 0;

    public abstract void ChooseMenu(int page, params object[] args);

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Hint_Start");
        this.RegistCmd("Change_Language");
        if (m_menuBtn != null)
        {
            // The lambda reads defaultPage at click time, so a subclass may change it before or
            // after this line.
            m_menuBtn.OnClick.AddListener(() => ChooseMenu(defaultPage));
        }
    }

    protected override void HandleHint(HintConfig config, params object[] args)
    {
        // args[1] carries the page. With fewer than two args the normal hint highlight is shown;
        // with two args and a 2 second, page 2 opens.
        if (args.Length < 2)
        {
            pageIndex = -1;
        }
        else
        {
            pageIndex = (int)args[1];
        }

        if (pageIndex != -1)
        {
            ChooseMenu(pageIndex);
        }
        else
        {
            base.HandleHint(config, args);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Change_Language")
        {
            var texts = GetComponentsInChildren<LanguageTransUtils>();
            foreach (var text in texts)
            {
                text.UpdateTxt();
            }
        }
    }
}
