/*
 * A title row for an award tier. Create instantiates the title prefab and sets its text through
 * the write-only Text property, which forwards to title_Text.
 */
using UnityEngine;
using Core;

public class WorldBossRankTitle : MonoBehaviour {
    [SerializeField]
    private UIText title_Text = null;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    public static WorldBossRankTitle Create(string text)
    {
        Transform tr = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/WorldBoss/WorldBoss_Rank_Title.prefab").transform;
        WorldBossRankTitle item = tr.GetComponent<WorldBossRankTitle>();
        item.Text = text;
        return item;
    }

    public string Text
    {
        set
        {
            title_Text.text = value;
        }
    }
}
