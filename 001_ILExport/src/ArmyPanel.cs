/*
 * Builds the army tab of the barracks: each soldier type from the player's battalion manager gets
 * one row under content when the panel starts, and the static helper loads the panel prefab and
 * places it under a parent.
 */
using Core;
using UnityEngine;

/// <summary>
/// 军营-军队页：主城中每个兵种一行
/// </summary>
public class ArmyPanel : MonoBehaviour
{
    [SerializeField]
    protected Transform content = null;

    void Start()
    {
        foreach (Soldier soldier in Player.Instance.BattalionMgr.GetAllSoldiers())
        {
            // One row per soldier returned, so an empty soldier list leaves the content empty.
            SoldierItem.CreateInstant(soldier, content);
        }
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/ArmyPanel.prefab");
        go.transform.SetParent(parent, false);
        // Moving it to the first sibling draws it behind the parent's other children.
        go.transform.SetAsFirstSibling();
        return go;
    }
}
