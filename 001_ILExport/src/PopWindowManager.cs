/*
 * Shows a queue of pop-up windows one after another, each only if its check passes. The singleton
 * creates itself under the application object on first access, and its Awake queues the
 * continuous-login window. StartPop begins at the first entry, only once per Reset and only after
 * the forced guide is done. Each Close_PopWindow moves the index on and, after 0.2 seconds, shows
 * the next entry whose check passes. When no entry is left, all commands are unregistered.
 */
using Core;
using System.Collections.Generic;

/// <summary>
/// 弹出窗口管理类
/// 必须继承自CmdComponent,用DelayTime方法
/// </summary>
public class PopWindowManager : CmdComponent
{
    /// <summary>
    /// popWindows的判断调用
    /// </summary>
    /// <returns></returns>
    public delegate bool CheckCall();

    // 待弹出的窗口序列 
    List<Pair<WINDOW_DEF, CheckCall>> popWindows = new List<Pair<WINDOW_DEF, CheckCall>>();
    
    // 自动弹窗的索引，如果调整过popWindows，那么一定要注意东索引位置的调整
    int index = 0;
    // 是否已经弹过窗口
    bool poped = false;
    // 是否关闭弹窗
    bool pop = false;

    private static PopWindowManager _instance = null;
    /// <summary>
    /// 实例存取访问权
    /// </summary>
    public static PopWindowManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new UnityEngine.GameObject(typeof(PopWindowManager).Name).AddComponent<PopWindowManager>();
                _instance.transform.SetParent(UApplication.Instance.transform, false);
            }

            return _instance;
        }
    }

    protected override void Awake()
    {
        this.RegistCmd(CMDDef.Close_PopWindow);
        AddPopWindow(WINDOW_DEF.ContinuousLoginWindow, Player.Instance.CommonActivityMgr.CheckActivity<ContinuousLogin>);
    }

    // 将待弹窗口加入popWindows队列
    public void AddPopWindow(WINDOW_DEF windowDef, CheckCall check = null)
    {
        // A missing check becomes one that always passes.
        popWindows.Add(new Pair<WINDOW_DEF, CheckCall>(windowDef, (check == null) ? ConstTrue : check));
    }

    // 将待弹窗口加入popWindows队列
    public void AddPopWindow(ushort windowSid, CheckCall check = null)
    {
        AddPopWindow((WINDOW_DEF)windowSid, check);
    }

    // 默认函数
    static bool ConstTrue()
    {
        return true;
    }

    public void StartPop()
    {
        if (poped)
            return;
        poped = true;

        // poped is already set, so a call made before the guide ends does nothing until Reset.
        if (!GuideTriggerControl.Instance.IsCompleteForceGuide())
            return;

        index = 0;
        CheckWindow();
    }

    // 检查index指针是否指向了弹出窗口
    // 如果index指向为无效对象，关闭PopWindowManager(防止弹出窗口是场景界面)
    private void CheckWindow()
    {
        // Skips entries whose check fails: with checks false, true, true, the window at index 1
        // shows, the next close shows index 2, and the close after that ends the queue.
        while (index < popWindows.Count && (popWindows[index].Value() == false))
        {
            ++index;
        }

        if (index < popWindows.Count)
            UIManager.Instance.ShowWindow(popWindows[index].Key);
        else
            this.UnRegistAllCmd();
    }

    // 主动关闭窗口
    private void ClosePopWindow()
    {
        // The index moves on for any Close_PopWindow, whichever window sent it.
        ++index;
        this.DelayTime(0.2F, f =>
        {
            CheckWindow();
        });
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == CMDDef.Close_PopWindow)
        {
            ClosePopWindow();
        }
    }

    public void Reset()
    {
        poped = false;
    }
}
