using Core;
using UnityEngine;

/// <summary>
/// Label and value text are looked up by child name on Awake, so the prefab needs children with
/// these exact names.
/// </summary>
public class PlayerInfoItem : MonoBehaviour {

    private UIText label_Txt;
    private UIText value_Txt;

    private void Awake()
    {
        label_Txt = transform.Find("Label_Txt").GetComponent<UIText>();
        value_Txt = transform.Find("Value_Txt").GetComponent<UIText>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
