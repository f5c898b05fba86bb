/*
 * Displays one bonus line. Assigning Describe stores it and at once copies its Value1 and ExLang
 * into the two labels. Create instantiates the prefab and assigns the Describe, so the item
 * arrives already filled but with no parent set.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MiracleBonusItem : MonoBehaviour {

    [SerializeField]
    private Text bonus;
    [SerializeField]
    private Text desc;

    [SerializeField]
    public Image bg;
    Describe describe;
    public Describe Describe
    {
        set
        {
            describe = value;
            UpdateInfo();
        }
        get
        {
            return describe;
        }
    }
    private void UpdateInfo()
    {
        this.bonus.text = this.describe.Value1;
        this.desc.text = this.describe.ExLang;
    }
    public static MiracleBonusItem Create(Describe Describe)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MiracleBonusItem.prefab");
        MiracleBonusItem bonusItem = obj.GetComponent<MiracleBonusItem>();
        bonusItem.Describe = Describe;
        return bonusItem;
    }
}
