/*
 * Selection marker whose Choosed state is the active flag of a child object; Create instantiates
 * the prefab under a parent and sets that flag.
 */
using Core;
using UnityEngine;

public class ChoosePoint : MonoBehaviour
{
    [SerializeField]
    protected GameObject choosedObj = null;

    public bool Choosed
    {
        get
        {
            return choosedObj.activeSelf;
        }

        set
        {
            choosedObj.SetActive(value);
        }
    }

    public static ChoosePoint Create(Transform parent, bool choosed = false)
    {
        var point = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/ChoosePoint.prefab", parent).GetComponent<ChoosePoint>();
        point.Choosed = choosed;
        return point;
    }
}
