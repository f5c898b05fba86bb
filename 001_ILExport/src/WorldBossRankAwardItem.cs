using UnityEngine;
using Core;

/// <summary>
/// A row showing one award's icon, name and count. Create loads the row prefab synchronously, takes
/// its component and fills it through UpdateData.
/// </summary>
public class WorldBossRankAwardItem : MonoBehaviour {
    [SerializeField]
    private AwardIcon awardIcon = null;
    [SerializeField]
    private UIText name_Text = null;
    [SerializeField]
    private UIText count_Text = null;
    [SerializeField]
    public UIImage bg = null;
    

    private IDataDisplayIcon m_data = null;
    public IDataDisplayIcon Award {
        get { return m_data; }
    }

    private int index = 0;
    public int Index {
        get { return index; }
    }

    private void UpdateData(IDataDisplayIcon data,int index)
    {
        m_data = data;
        this.index = index;
        awardIcon.Award = m_data;
        // Name and count are read back through awardIcon.Award after it is assigned.
        name_Text.text = awardIcon.Award.GetName();
        count_Text.text = awardIcon.Award.GetCount().ToString();

        // The background is shown on even indices only, so 0 and 2 are shown and 1 and 3 are
        // hidden, which alternates the rows.
        if (index % 2 == 0) {
            bg.gameObject.SetActive(true);
        } else
            bg.gameObject.SetActive(false);
    }
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    public static WorldBossRankAwardItem Create(IDataDisplayIcon data,int index)
    {
        // Instantiation is synchronous, so the row is usable as soon as Create returns.
        Transform tr = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/WorldBoss/WorldBoss_RankAward_Item.prefab").transform;
        WorldBossRankAwardItem item = tr.GetComponent<WorldBossRankAwardItem>();
        item.UpdateData(data,index);
        return item;
    }
}
