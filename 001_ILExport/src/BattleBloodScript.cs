/*
 * Lets a slider grow by one per call, with no upper limit checked here.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBloodScript : MonoBehaviour
{

    Slider bloodSlider;

	void Start () {
        bloodSlider = GetComponent<Slider>();
    }

	void Update () {
     

    }


    public void addValue()
    {
        bloodSlider.value++;
    }
}
