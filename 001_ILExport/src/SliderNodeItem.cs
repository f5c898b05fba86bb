/*
 * One marker on a node progress bar. It shows its threshold number as text and turns on a
 * highlight image once reached. Create instantiates the marker prefab synchronously and returns
 * its component. SliderNodeProgressControl sets Value and IsFull.
 */
using UnityEngine;
using Core;

public class SliderNodeItem : MonoBehaviour {


    [SerializeField]
    private UIImage select_Img = null;
    [SerializeField]
    private UIText value_Txt = null;

    private float value;
    private bool isFull = false;

    void Awake()
    {

    }


    // Use this for initialization
    void Start () {

    }
	
	
	public bool IsFull
    {
        set
        {
            // Returning early when the state is unchanged avoids toggling the image again on every
            // update.
            if (isFull == value)
                return;
            isFull = value;
            select_Img.gameObject.SetActive(value);
        }
        get
        {
            return isFull;
        }
    }
    public float Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
            // The text comes from float.ToString, so 100 shows as "100" and 12.5 as "12.5".
            value_Txt.text = value.ToString();
        }
    }

    public static SliderNodeItem Create()
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>(
            "UPrefabs/Common/SliderProgree/SliderNodeItem.prefab", null, false);
        SliderNodeItem cell = obj.GetComponent<SliderNodeItem>();
        return cell;
    }
}
