/*
 * Shows a scripted run of guide dialogue lines, one per click, and raises a census event and a
 * callback when the last line is dismissed. Show instantiates the prefab under PromptRoot and
 * hands it a string list. Element 0 of that list selects a census variant. The elements after it
 * come in pairs of speaker index and text key. Start can hide the layout for a delay first, and
 * ClickAnywhere ignores clicks until the delay ends. Each later click either advances to the next
 * pair or closes the dialogue.
 */
using System.Collections.Generic;
using System;
using Core;
using UnityEngine.UI;
using UnityEngine;

public class ForceGuideDialogue : TimerComponent
{
    [SerializeField]
    protected GameObject layout = null;
   
    [SerializeField]
    protected UIText npcname = null;
    [SerializeField]
    protected UIText content = null;
    #region 静态图片切换
    [SerializeField]
    protected UIImage[] presetHead = null;
    [SerializeField]
    protected string[] presetName = null;
    #endregion
    /// <summary>
    /// Chooses which census id CheckGuideCensus sends when the dialogue ends.
    /// </summary>
    GuideEnum guideEnum = GuideEnum.STEP_LAUNCH;
    float delay = 0;    // 隐藏延时
    /// <summary>
    /// Starts at 1 because datas[0] holds the census selector, not a dialogue pair.
    /// </summary>
    int index = 1;
    List<string> datas = null;
    string currentDialogue = null;
    System.Action callback = null;

    /// <summary>
    /// Removing the delegate before adding it keeps the same handler from being attached twice when
    /// the setter is called repeatedly.
    /// </summary>
    public System.Action Callback
    {
        set
        {
            callback -= value;
            callback += value;
        }
        get
        {
            return callback;
        }
    }

    /// <summary>
    /// While the delay runs, the layout is hidden and delay stays above zero, which makes
    /// ClickAnywhere ignore input. The timer callback clears it and shows the first pair.
    /// </summary>
    void Start()
    {
        if (delay > 0)
        {
            layout.gameObject.SetActive(false);

            DelayTime(delay, delegate (float t) {
                delay = 0;
                layout.gameObject.SetActive(true);
                UpdateDisplay();
            }, true);
        }
        else
        {
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Example: datas ["0","2","101","1","102"] first shows presetName[2] with presetHead[2] alone
    /// enabled and text "##101", moving index to 3. The next call shows speaker 1 with "##102", and
    /// index becomes 5.
    /// </summary>
    void UpdateDisplay()
    {
        int data = int.Parse(datas[index]);
        npcname.text = Language.Trans(presetName[data]);

        for (int i = 0; i < presetHead.Length; i++)
        {
            presetHead[i].enabled = i == data;
        }
        currentDialogue = Language.Trans("##" + datas[index + 1]);
        index += 2;
        content.text = currentDialogue;
    }

    /// <summary>
    /// Continuing that example, index 5 reaches Count 5, so the next click sends the census and
    /// closes instead of reading past the list.
    /// </summary>
    public void ClickAnywhere()
    {
        if (delay > 0)
        {
            return;
        }

        if (index >= datas.Count)
        {
            CheckGuideCensus();
            Close();
        }
        else
        {
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Detaching first removes the object from PromptRoot at once, because Destroy only takes
    /// effect at the end of the frame. The callback then sees the hierarchy without it.
    /// </summary>
    public void Close()
    {
        transform.SetParent(null);
        UnityEngine.Object.Destroy(gameObject);
        callback?.Invoke();
    }
    

    /// <summary>
    /// For STEP_ENTER_CHAPTER and STEP_LADY_GAME, the value in datas[0] picks the id, and unlisted
    /// values send nothing. Guide steps that have no case also send nothing.
    /// </summary>
    void CheckGuideCensus()
    {
        switch(guideEnum)
        {
            case GuideEnum.STEP_LAUNCH:
                Player.Instance.GuideCensusManager.SendCensus(3);
                break;
            case GuideEnum.STEP_BUILD_WOOD:
                Player.Instance.GuideCensusManager.SendCensus(4);
                break;
            case GuideEnum.STEP_UNLOCK_C:
                Player.Instance.GuideCensusManager.SendCensus(7);   
                break;
            case GuideEnum.STEP_ENTER_CHAPTER:
                if (datas[0] == "0")
                {
                    Player.Instance.GuideCensusManager.SendCensus(13);
                }
                else if (datas[0] == "1")
                {
                    Player.Instance.GuideCensusManager.SendCensus(15);
                }
                else if (datas[0] == "2")
                {
                    Player.Instance.GuideCensusManager.SendCensus(17);
                }
                else if (datas[0] == "3")
                {
                    Player.Instance.GuideCensusManager.SendCensus(19);
                }
                break;
            case GuideEnum.STEP_QUIT_BATTLE:
                Player.Instance.GuideCensusManager.SendCensus(26);
                break;     
            case GuideEnum.STEP_LEVELUP_BASE:
                Player.Instance.GuideCensusManager.SendCensus(28);
                break;   
            case GuideEnum.STEP_LADY_GAME:
                if (datas[0] == "0")
                {
                    Player.Instance.GuideCensusManager.SendCensus(31);
                }
                else if (datas[0] == "1")
                {
                    Player.Instance.GuideCensusManager.SendCensus(33);
                }
                else if (datas[0] == "3")
                {
                    Player.Instance.GuideCensusManager.SendCensus(35);
                }
                break;      
            case GuideEnum.STEP_LADY_CLOTHES:
                Player.Instance.GuideCensusManager.SendCensus(37);
                break;    
            case GuideEnum.STEP_QUITE_LADY:
                Player.Instance.GuideCensusManager.SendCensus(41);
                break;          
            case GuideEnum.STEP_TERMINAL:
                Player.Instance.GuideCensusManager.SendCensus(43);
                break;      
        }  
    }
    /// <summary>
    /// Fields are assigned right after instantiation, so they are in place before Start runs.
    /// </summary>
    public static ForceGuideDialogue Show(List<string> dialogueDatas, GuideEnum guide, float delay = 0f)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Guide/ForceGuideDialogue.prefab", null, false);    
        ForceGuideDialogue c1 = go.GetComponent<ForceGuideDialogue>();
        c1.datas = dialogueDatas;
        c1.guideEnum = guide;
        c1.delay = delay;
        go.transform.SetParent(UIManager.Instance.PromptRoot, false);
        return c1;
    }
}
