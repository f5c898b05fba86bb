/*
 * A music and sound-effect on/off panel driven by the player's setting bitmask, where bit 1 is
 * music and bit 2 is effects. Init shows the open or closed indicator for each bit. Each control
 * button swaps its indicator pair, sends RqtChangePlayerSet with the new state, applies that state
 * to AudioManager and saves a local flag. The Native_KeyDown_Back command is registered but is
 * only passed to the base handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;

public class SoundControlWindow : UIWindow
{
    [SerializeField] GameObject soundOpen = null;
    [SerializeField] GameObject soundClose = null;
    [SerializeField] GameObject soundEffectOpen = null;
    [SerializeField] GameObject soundEffectClose = null;
    [SerializeField] UIButton soundControl = null;
    [SerializeField] UIButton soundEffectControl = null;
    /// <summary>
    /// The sound played when effects are switched back on.
    /// </summary>
    private const string SoundURL = "Audio/Common/SimpleButton.ogg";


    protected override void Awake()
    {
        backButton.onClick.AddListener(Close);
        soundControl.onClick.AddListener(OnClickSoundControl);
        soundEffectControl.onClick.AddListener(OnClickSoundEffectControl);
        this.RegistCmd("Native_KeyDown_Back");
    }
    protected override void Start()
    {
        Init();
    }
    void Init()
    {
        var setInfo = Player.Instance.SetMgr.GetSetData();
        // For example, a bitmask of 3 has both bits set, so both open indicators show; a bitmask
        // of 2 shows music closed and effects open.
        if ((setInfo & 1) > 0)
        {
            soundOpen.SetActive(true);
            soundClose.SetActive(false);
        }
        else
        {
            soundClose.SetActive(true);
            soundOpen.SetActive(false);
        }

        if ((setInfo & 2) == 2)
        {
            soundEffectOpen.SetActive(true);
            soundEffectClose.SetActive(false);
        }
        else
        {
            soundEffectClose.SetActive(true);
            soundEffectOpen.SetActive(false);
        }
    }

    void OnClickSoundControl()
    {
        soundOpen.SetActive(soundClose.activeSelf);
        soundClose.SetActive(!soundOpen.activeSelf);
        if (!soundOpen.activeSelf)
        {
            new RqtChangePlayerSet(1, false).Exec();
            AudioManager.Instance.StopMusic();
            // The saved flag is inverted: 1 means music off and 0 means on.
            LocalUserData.Instance.SaveData("Change_AudioState", 1, true);
        }
        else
        {
            new RqtChangePlayerSet(1, true).Exec();
            // Turning music on starts the main background track at volume 0.1.
            AudioManager.Instance.PlayMusic("Audio/bgm/MainMusic.mp3", 0.1f);
            LocalUserData.Instance.SaveData("Change_AudioState", 0, true);
        }
    }

    void OnClickSoundEffectControl()
    {
        soundEffectOpen.SetActive(soundEffectClose.activeSelf);
        soundEffectClose.SetActive(!soundEffectOpen.activeSelf);
        if (!soundEffectOpen.activeSelf)
        {
            new RqtChangePlayerSet(2, false).Exec();
            AudioManager.Instance.SetSoundEnabled(false);
            // Uses the same inverted convention as Change_AudioState: 1 means effects off.
            LocalUserData.Instance.SaveData("Change_AudioEffects", 1, true);
        }
        else
        {
            new RqtChangePlayerSet(2, true).Exec();
            AudioManager.Instance.SetSoundEnabled(true);
            AudioManager.Instance.PlaySound(SoundURL, 1f);
            LocalUserData.Instance.SaveData("Change_AudioEffects", 0, true);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
    }
}
