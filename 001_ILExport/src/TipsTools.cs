/*
 * Static helpers for floating "+value" tips. Each helper instantiates a tip prefab, writes the
 * value into the prefab's child "Text", and passes the object to TipsCoontrol.Show. A negative
 * value returns before anything is created, while zero still shows "+0".
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class TipsTools
{
	public static void ShowGoldChange(int value)
	{
		if (value < 0)
			return;
		var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Tips/GoldChange.prefab");
		var txt = go.transform.Find("Text").GetComponent<UIText>();
		// Only the gold tip overrides the text colour.
		txt.color = ColorCC.BUTTON_GREEN;
		txt.text = "+" + value.ToString();
		TipsCoontrol.Show(go);
	}

	public static void ShowSourceChange(int type, int value)
	{
		if (value < 0)
			return;
		var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Tips/SourceChange.prefab");
		var txt = go.transform.Find("Text").GetComponent<UIText>();
		// "N0" groups digits with no decimals by the current culture, so 12345 gives "12,345" in
		// en-US.
		txt.text = "+" + value.ToString("N0");
		// The icon is looked up under the Text object, not under the prefab root.
		var img = txt.transform.Find("Image").GetComponent<UIImage>();
		// Types other than 1, 2 or 3 leave the prefab's own image unchanged.
		switch (type)
		{
			case 1:
				img.SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>("ResIconS_Wood"));
				break;
			case 2:
				img.SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>("ResIconS_Iron"));
				break;
			case 3:
				img.SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>("ResIconS_Silver"));
				break;
		}
		TipsCoontrol.Show(go);
	}

	public static void ShowLadyIntimacyChange(int value)
	{
		if (value < 0)
			return;
		var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Tips/LadyIntimacyChange.prefab");
		var txt = go.transform.Find("Text").GetComponent<UIText>();
		txt.text = "+" + value.ToString();
		TipsCoontrol.Show(go);
	}
}
