using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// Holds no behaviour; Start and Update are empty.
/// </summary>
public class RechargeDiscountAwardItem : MonoBehaviour {
    // Use this for initialization
    [SerializeField]
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}
