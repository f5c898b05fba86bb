/*
 * Keeps floating name labels over home buildings. Commands add or remove one label per byte id,
 * and each label is an instance of a prefab loaded by path. In LateUpdate the layer repositions
 * and rescales every label so it follows its host transform. Each label refreshes its own name and
 * width when its building is set or when login or build commands arrive. The layer refreshes all
 * labels whenever it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections.Generic;

public class HomeBuildingsLabelLayer : CmdComponent
{
	[SerializeField] protected Transform uiBuildingContainer = null;

	public class Item
	{
		public Building building = null;
		public Transform uiHost = null;
		public Vector3 offset = Vector3.zero;
		public HomeBuildingLabel template = null;
		public HomeBuildingLabel instance = null;
	}

	/// <summary>
	/// Maps the byte id from the add command to its label; a repeated add for the same id reuses
	/// the entry.
	/// </summary>
	protected Dictionary<byte, Item> labelDict = new Dictionary<byte, Item>();

	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("MainScene_AddBuildingLabel");
		this.RegistCmd("MainScene_RmvBuildingLabel");
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if (cmd == "MainScene_AddBuildingLabel")
		{
			byte sid = (byte)args[0];
			Building building = args[1] as Building;
			Transform uiHost = args[2] as Transform;
			Vector3 offset = (Vector3)args[3];
			string template = args[4] as string;

			HomeBuildingLabel label_template = ResourceManager.Instance.LoadSync<GameObject>(template).GetComponent<HomeBuildingLabel>();

			Item item;
			// For an existing id only the template, instance and visibility change; the stored
			// building, host and offset stay as first added, and LateUpdate places the label by
			// those.
			if (labelDict.TryGetValue(sid, out item))
			{
				if (item.template != label_template)
				{
					item.template = label_template;
					// A new template gets a new instance, and the previous instance object is
					// destroyed.
					Destroy(item.instance.gameObject);
					item.instance = Instantiate(label_template, this.transform, false);
				}
				else
					item.instance.gameObject.SetActive(true);
			}
			else
			{
				item = new Item()
				{
					building = building,
					uiHost = uiHost,
					offset = offset,
					template = label_template,
					instance = Instantiate(label_template, this.transform, false)
				};
				labelDict.Add(sid, item);
			}

			HomeBuildingLabel label = item.instance;
			label.Data = building;
			// This placement ignores the container scale; LateUpdate overwrites it each frame.
			label.transform.position = uiHost.position + offset;
		}
		else if (cmd == "MainScene_RmvBuildingLabel")
		{
			byte sid = (byte)args[0];
			Item item;
			if (labelDict.TryGetValue(sid, out item))
			{
				Destroy(item.instance.gameObject);
				labelDict.Remove(sid);
			}
		}
	}

	/// <summary>
	/// Z comes from this layer, and x and y come from the host plus the offset scaled by the
	/// container: host (100, 50), offset (0, 40) and scale 0.5 give (100, 70).
	/// </summary>
	protected void LateUpdate()
	{
		Vector3 scale = this.uiBuildingContainer.localScale;
		Vector3 position = new Vector3(0, 0, this.transform.position.z);

		foreach (var kv in labelDict)
		{
			Item item = kv.Value;
			var host_pos = item.uiHost.transform.position;

			position.x = host_pos.x + item.offset.x * scale.x;
			position.y = host_pos.y + item.offset.y * scale.y;

			item.instance.transform.position = position;
			item.instance.transform.localScale = scale;
		}
	}

	public void UpdateState()
	{
		foreach (var kv in labelDict)
		{
			var item = kv.Value;
			item.instance.UpdateState();
		}
	}

	protected void OnEnable()
	{
		UpdateState();
	}
}

public class HomeBuildingLabel : CmdComponent
{
	[SerializeField] protected float _minWidth = 200;

	[SerializeField] protected float _paddingLeft = 6;
	[SerializeField] protected float _paddingRight = 6;

	[SerializeField] protected Text uiName = null;
	protected Building _data = null;
	public virtual Building Data
	{
		get { return _data; }
		set
		{
			_data = value;
			UpdateState();
		}
	}

	protected override void Awake()
	{
		this.RegistCmd("PlayerLogin");
		this.RegistCmd("Building_BuildStart");
		this.RegistCmd("Building_BuildComplete");
		this.RegistCmd("Building_BuildCompleteByCoin");
	}

	public virtual void UpdateState()
	{
		if (_data != null)
		{
			uiName.text = _data.Name;
			RectTransform rect = this.transform as RectTransform;
			// Width is the preferred text width plus both paddings, but at least the minimum: 150
			// + 6 + 6 = 162 becomes 200, while 250 gives 262.
			rect.sizeDelta = new Vector2(Mathf.Max(uiName.preferredWidth + _paddingLeft + _paddingRight, _minWidth), rect.sizeDelta.y);
		}
		else
		{
			uiName.text = "";
		}
	}

    public override void HandlerCmd(string cmd, params object[] args)
    {
		if (cmd == "PlayerLogin" ||
			cmd == "Building_BuildStart" ||
			cmd == "Building_BuildComplete" ||
			cmd == "Building_BuildCompleteByCoin")
		{
			UpdateState();
		}
    }
}
