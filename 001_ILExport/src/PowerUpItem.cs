/*
 * Shows a power-gain popup under the hint root and destroys it after a delay. Show instantiates
 * the prefab, fills either the flying or the static text, sets destroyTime and plays a sound if
 * effects are enabled. Start then schedules destruction using that destroyTime. The static
 * instance points at the latest popup and is cleared by whichever popup is destroyed.
 */
using Core;
using UnityEngine;

public class PowerUpItem : TimerComponent
{
    [SerializeField] private BMPFont_S m_powerTxt1 = null;
    [SerializeField] private BMPFont_S m_powerTxt2 = null;
    [SerializeField] private GameObject m_flyObj = null;
    [SerializeField] private GameObject m_notFlyObj = null;
    [SerializeField] private string PowerSoundUrl = "Audio/PowerUp/PowerUp.wav";
    private static PowerUpItem instance = null;

    /// <summary>
    /// Set by Show right after instantiation and read in Start, so it must be set before the
    /// popup's first Start.
    /// </summary>
    private float destroyTime = 0f;

    private void Start()
    {
        DelayTime(destroyTime, (delta) => Destroy(gameObject), true);
    }

    /// <summary>
    /// 显示战力提升
    /// </summary>
    /// <param name="fly">true 飞行显示</param>
    public static GameObject Show(int addPower, bool fly = false,bool delay = false)
    {
        // A zero or negative gain shows nothing and returns null.
        if (addPower <= 0)
            return null;

        instance = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Effect_PowerUp.prefab", UIManager.Instance.HintRoot, false).GetComponent<PowerUpItem>();

        if (fly)
        {
            float flyDelay;
            if (delay)
                flyDelay = 1.5f;
            else
                flyDelay = 0f;

            // This popup's own: an older popup's destroy clears instance before the delay is up.
            PowerUpItem item = instance;
            instance.DelayTime(flyDelay, (delta) => 
            {
                item.m_powerTxt1.Text = "+" + Number2StringUtils.NumberFormatByChar(addPower, ',');
                item.m_flyObj.SetActive(true);
            }, true);
            // Keeps about 3 units of display after the text appears: 1.5 delay plus 3 gives 4.5.
            instance.destroyTime = delay ? 4.5f : 3f;
        }
        else
        {
            instance.m_powerTxt2.Text = "+" + Number2StringUtils.NumberFormatByChar(addPower, ',');
            instance.m_notFlyObj.SetActive(true);
            instance.destroyTime = 2f;
        }
        //播放声音
        if (!string.IsNullOrEmpty(instance.PowerSoundUrl))
        {
            // The sound plays only when the music-effect setting is on.
            if (Player.Instance.SetMgr.IsOpenMusicEff())
            {
                AudioManager.Instance.PlaySound(instance.PowerSoundUrl, 1.0f);
            }
        }

        return instance.gameObject;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }
}
