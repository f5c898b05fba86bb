/*
 * Collects child star images named Star_Img_0 to maxCount−1 into a StarLevelGroup and forwards
 * Count to it.
 */
using Core;
using UnityEngine;

public class StarLevelComponent : MonoBehaviour {

    StarLevelGroup group = new StarLevelGroup();
    [SerializeField]
    private int maxCount = 0;
	// Use this for initialization
	void Awake () {
        group = new StarLevelGroup();
        for (int i = 0; i < maxCount; i++)
        {
            // Every index below maxCount needs a matching child; a maxCount of 0 leaves the group
            // empty.
            StarLevelNormalItem item = transform.Find("Star_Img_" + i).GetComponent<StarLevelNormalItem>();
            group.Add(item);
        }
	}
    
    public int Count
    {
        get
        {
            return group.Count;
        }
        set
        {
            group.Count = value;
        }
    }
}
