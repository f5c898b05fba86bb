/*
 * On start, replays the guide hint when the hint manager reports that a guide is active.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BattleMapScene : UIScene
{
    private void Start()
    {
        if (HintExtendManger.Instance.HaveGuide)
        {
            HintExtendManger.Instance.AgainHint();
        }
    }

    void Update()
    {

    }
}
