/*
 * Shows one troop entry: UpdateData looks up the soldier config for an id and fills the icon,
 * count and tier label from it.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapNpcArmsItem : MonoBehaviour
{
    [SerializeField]
    private UIText level_Txt = null;
    [SerializeField]
    private UIImage arm_img = null;
    [SerializeField]
    private UIText count_Txt = null;
    // Use this for initialization
    void Awake()
    {

    }

	// Use this for initialization
	void Start () {
		
	}
	
	public void UpdateData(ushort soldierId, int count)
    {
        Soldier soldierConfig = BaseConfig<Soldier, SoldierFactory>.CreateEntity(soldierId);
        // An unknown id logs an error and leaves all three widgets unchanged.
        if (soldierConfig == null)
        {
            Debug.LogError("MapNpcArmsItem not soldierId:"+ soldierId);
            return;
        }
        arm_img.sprite = ResourceManager.Instance.GetAsset<Sprite>(soldierConfig.icon_photo);
        count_Txt.text = count.ToString();
        // The tier label is T followed by t_level, e.g. 3 gives T3.
        level_Txt.text = "T" + soldierConfig.t_level;
    }
    // Update is called once per frame
    void Update () {
		
	}
}
