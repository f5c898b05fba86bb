/*
 * A two-text row showing a key/value pair; CreateInstant picks its prefab layout.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class StatusPropertyItem : MonoBehaviour
{
	[SerializeField]
	protected Text infoText = null;

	[SerializeField]
	protected Text resultText = null;

	public void SetData(Pair<string,string> kv)
	{
		infoText.text = kv.Key;
		resultText.text = kv.Value;
	}

	public static StatusPropertyItem CreateInstant(int type =0)
	{
		// 0 gives the default prefab; any other value gives the "_1" variant.
		if (type == 0)
		{
			return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Condition/StatusPropertyItem.prefab").GetComponent<StatusPropertyItem>();
		}else
        {
			return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Condition/StatusPropertyItem_1.prefab").GetComponent<StatusPropertyItem>();
		}
	}
}
