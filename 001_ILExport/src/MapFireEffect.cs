/*
 * Plays both fire frame animations while the inherited enable flag is on and stops both when it is
 * off.
 */
using UnityEngine;

public class MapFireEffect : ControlEnable
{
    [SerializeField]
    private FrameAnimation fire_1 = null;

    [SerializeField]
    private FrameAnimation fire_2 = null;

    protected override void UpdateEnable()
    {
        if (Enable)
        {
            fire_1.Play("MapFire_1");

            fire_2.Play("MapFire_2");
        }
        else
        {
            fire_1.Stop();

            fire_2.Stop();
        }
    }
}
