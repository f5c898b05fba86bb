/*
 * An indicator dot. Setting IsSelect shows or hides point_Img and stores the flag. Awake hides the
 * image, so each dot starts unselected.
 */
using UnityEngine;

public class TurnPhotoPointItem : MonoBehaviour {

    private bool isSelect;

    [SerializeField]
    public Core.UIImage point_Img = null;

    public bool IsSelect
    {
        get
        {
            return isSelect;
        }

        set
        {
            point_Img.gameObject.SetActive(value);
            isSelect = value;
        }
    }

    void Awake()
    {
        point_Img.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
