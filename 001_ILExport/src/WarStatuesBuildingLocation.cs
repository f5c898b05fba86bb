/*
 * Marks the war statues building on the main scene and shows a clickable bubble over it while the
 * player's chapter battle action is full. The bubble is built from a prefab once, when first
 * needed, and later ChapterUpdate commands only show or hide it. Clicking either the bubble or the
 * building opens the chapter hall.
 */
using UnityEngine;
using UnityEngine.Events;
using Core;

/// <summary>
/// 名将堂定位
/// </summary>
public class WarStatuesBuildingLocation : FunctionBuildingLocation
{
    private static string babbleUtl = "UPrefabs/Window/ChapterBattle/ChapterBubble.prefab";
    /// <summary>
    /// Stays null until the action first becomes full.
    /// </summary>
    private GameObject babble = null;
    protected override void Awake()
    {
        base.Awake();
        ExtensionICmdReceiver.RegistCmd(this, "ChapterUpdate");
        UpdateBabble();
    }
    void UpdateBabble()
    {
        if (Player.Instance.ChapterBattleMgr.ActionIsFull)
        {
            if (babble == null)
            {
                babble = ResourceManager.Instance.InstantiateSync<GameObject>(babbleUtl, transform);
                babble.GetComponentInChildren<Clickable>().OnClick.AddListener(() =>
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
                });
            }
            else
            {
                babble.SetActive(true);
            }
        }
        else
        {
            // The null check covers the case where the bubble was never created.
            babble?.SetActive(false);
        }
    }
    /// <summary>
    /// Advances any guide waiting on this building, records census step 14, opens the chapter
    /// hall and focuses the camera on it.
    /// </summary>
    public override void OpenWindow()
    {
        base.OpenWindow();
        GuideTrigger.Get(gameObject)?.Continue();
        Player.Instance.GuideCensusManager.SendCensus(14);
        UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
        var argments = GetComponent<BuildingFocusArgments>();
        // Sends the building's focus size and negated offset together with the chapter hall window
        // id, so the main scene focuses on this building for that window.
        CMDCenter.DispatchCmd("MainScene_FoucsBuilding", new BuildingFoucsMask.FoucsArgment(transform, argments.Size, -argments.Offset, WINDOW_DEF.ChapterHallWindow));
    }
    public override void OnClick()
    {
        GetComponent<HintEmlent>()?.CloseHint();
        // The hint is closed before OpenVerify, so it closes even when opening is refused.
        if (OpenVerify())
        {
            OpenWindow();
        }
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ChapterUpdate")
        {
            UpdateBabble();
        }
    }
}
