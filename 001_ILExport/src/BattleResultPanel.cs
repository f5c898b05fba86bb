/*
 * Shows the end-of-battle outcome and offers replay or exit. SetResult adds a victory or defeat
 * prefab as a child, then swaps the battle audio for the result sound. Skip returns to the chapter
 * scene when a chapter is active, and to the main scene otherwise.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class BattleResultPanel : TimerComponent
{
    public void SetResult(bool result)
    {
        if (result)
        {
            GameObject gameObject = Instantiate<GameObject>(ResourceManager.Instance.GetAsset<GameObject>("Battle_Victory"), transform, false);
        }
        else
        {
            GameObject gameObject = Instantiate<GameObject>(ResourceManager.Instance.GetAsset<GameObject>("Battle_Defeat"), transform, false);
        }

        // Current battle sound is stopped before the result sound starts, so the two never
        // overlap.
        SingletonBehaviour<BattleSoundManager>.Instance.StopSound();
        SingletonBehaviour<BattleSoundManager>.Instance.PlayResultSound(result);
    }

    void Awake()
    {

    }

    void Start()
    {
    
    }

    public void RepeatOnClick()
    {
        BattleManager.Instance.Replay();
    }


    public void SkipOnClick()
    {
        if (ChapterMapManager.Instance.InChapter)
        {
            CloudLoadResourcesManager.Instance.GotoAndLoadScene(SCENE_DEF.ChapterScene, 0, null);
        }
        else
        {
            UIManager.Instance.GotoScene(SCENE_DEF.MainScene);
        }
    }


}
