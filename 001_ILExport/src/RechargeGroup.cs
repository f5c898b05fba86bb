/*
 * Instantiates the recharge group prefab without a parent and returns its component, which adds no
 * behaviour.
 */
using UnityEngine;
using Core;


public class RechargeGroup : MonoBehaviour {


    public static RechargeGroup Create()
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/RechargeDiscount/RechargeGroup.prefab");
        RechargeGroup ceil = go.GetComponent<RechargeGroup>();
        return ceil;
    }
}
