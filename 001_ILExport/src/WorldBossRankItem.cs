/*
 * A row for one player's world boss ranking. Create only instantiates the prefab, so the caller
 * must then assign Data, which fills the row through UpdateData.
 */
using UnityEngine;
using Core;

public class WorldBossRankItem : MonoBehaviour {

    [SerializeField]
    private UIImage rank_Img= null;
    [SerializeField]
    private UIText rank_Text = null;
    [SerializeField]
    private UIText rankName_Txt = null;
    [SerializeField]
    private UIText rankValue_Txt = null;

    private WorldBossRank data;
    public WorldBossRank Data
    {
        get { return data; }
        set
        {
            data = value;
            UpdateData();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static WorldBossRankItem Create()
    {
        Transform tr = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/WorldBoss/WorldBossRank_Item.prefab").transform;
        WorldBossRankItem item = tr.GetComponent<WorldBossRankItem>();
        return item;
    }

    private void UpdateData()
    {
        // Ranks 1 to 3 use an image, and every other value, including 0 or negatives, is shown as
        // text.
        if(data.RankIndex<=3 && data.RankIndex> 0)
        {
            rank_Text.gameObject.SetActive(false);
            rank_Img.gameObject.SetActive(true);
            // For example, rank 2 loads sprite "pb_rank_02".
            rank_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_rank_0" + data.RankIndex);
        }
        else
        {
            rank_Text.gameObject.SetActive(true);
            rank_Img.gameObject.SetActive(false);
            rank_Text.text = data.RankIndex.ToString();
        }
        rankName_Txt.text = data.PlayerName;
        // Damage is written as its plain ToString form.
        rankValue_Txt.text = data.Damage.ToString();
    }
}
