/*
 * Keeps at most one coin-recharge effect under the custom UI root: Show destroys any previous
 * instance and spawns a new one. That instance then uses DelayTime(3) to destroy whatever the
 * static effect field holds at that moment.
 */
using UnityEngine;
using Core;

public class CoinRechargeEffect : TimerComponent
{
    static string EffectUrl = "UPrefabs/Common/CoinRechargeEffect.prefab";
    static GameObject effect = null;

    public static void Show()
    {
        if (effect != null)
        {
            GameObject.Destroy(effect);
        }
        effect = ResourceManager.Instance.InstantiateSync<GameObject>(
            EffectUrl,
            UIManager.Instance.CustomRoot,
            false
            );
        effect.GetComponent<CoinRechargeEffect>().DelayTime(3, f=> 
        {
            GameObject.Destroy(effect);
        }, true);
    }
}
