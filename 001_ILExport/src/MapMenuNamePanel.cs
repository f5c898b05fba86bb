/*
 * Displays a map entry's level, name and a progress bar. The bar's visibility and its fill amount
 * are set separately, and level and name are written straight into their text fields.
 */
using UnityEngine;
using Core;

class MapMenuNamePanel : MonoBehaviour
{
    [SerializeField]
    private UIText level_Text = null;
    [SerializeField]
    private UIText name_Text = null;
    [SerializeField]
    private UIImage side_Bg= null;
    [SerializeField]
    private UIImage side_Bar = null;


    void Awake()
    {

    }

	void Start () 
	{
		
	}

    public void IsShowBar(bool isShow)
    {
        // Toggles the background object, not the bar image itself.
        side_Bg.gameObject.SetActive(isShow);
    }

    public void SetProgressValue(float value)
    {
        side_Bar.fillAmount = value;
    }

    public void SetLevel(int level)
    {
        level_Text.text = level.ToString();
    }
    public void SetName(string name)
    {
        name_Text.text = name;
    }
  

	void Update () 
	{
		
	}
}
