/*
 * Binds an icon sprite, loaded by asset name, and a count label; Count reads and writes the label
 * text directly.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class IconAndCount : MonoBehaviour {

	[SerializeField]
	private UIText value_Text = null;
	[SerializeField]
	private UIImage content_Img = null;

	public void SetValue(string url,string count){
		content_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(url);
		value_Text.text = count.ToString();
	}

    public string Count
    {
        get { return value_Text.text; }
        set { value_Text.text = value; }
    }
}
