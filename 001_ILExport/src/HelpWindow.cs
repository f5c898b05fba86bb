/*
 * Shows a building's per-level property table. Setting BuildingSid, normally through
 * SetInitParams, creates the building entity and rebuilds the grid from its base properties. The
 * first property also creates the serial-number header and one HelpItem row per level. Later
 * properties add their own header and fill cells into those existing rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;

/// <summary>
/// { "name": "" ,"sid": "window_HelpWindow"  } ///此处为动态生成，勿动！！！！！
/// </summary>
public class HelpWindow : UIWindow
{
	#region INSPECTOR
	[SerializeField]
	private GameObject titleObj = null;
	[SerializeField]
	private GameObject itemObj = null;

	#endregion

	/// <summary>
	/// One list of per-level values per property, added in property order.
	/// </summary>
	private List<List<int>> datas = new List<List<int>>();
	private List<HelpItem> helpItems = new List<HelpItem>();
	private ushort _buildingSid;

	#region MONOBEHAVIOUR
	protected override void Awake()
	{
		base.Awake();

		backButton.onClick.AddListener(Close);
	}
	#endregion

	public ushort BuildingSid
	{
		set
		{
			_buildingSid = value;
			UpdateDisplay();
		}
		get
		{
			return _buildingSid;
		}
	}

	private void UpdateDisplay()
	{
		Building building = BaseConfig<Building, BuildingFactory>.CreateEntity(BuildingSid);
		titleText.text = building.Name;
		bool first = true;
		StatusProperty[] properties = building.GetBaseProperties();
		if (properties == null)
		{

		}
		else
		{
			// The 504 units of width are split evenly among the property columns by integer
			// division, e.g. 3 properties give 168 each and 5 give 100.
			int keyWidth = properties.Length > 0 ? 504 / properties.Length : 0;
			for (int i = 0; i < properties.Length; i++)
			{
				// Only on the first property: a fixed 100-wide serial-number header is added
				// before the property headers.
				if (first)
				{
					GameObject _serialNumberText = Instantiate(titleObj);
					_serialNumberText.transform.SetParent(titleObj.transform.parent, false);
					_serialNumberText.GetComponent<Text>().text = Language.Trans("##14029");
					_serialNumberText.GetComponent<Text>().rectTransform.sizeDelta =
						new Vector2(100, titleObj.GetComponent<RectTransform>().rect.height);
					_serialNumberText.SetActive(true);
				}
				GameObject _titleText = Instantiate(titleObj);
				_titleText.transform.SetParent(titleObj.transform.parent, false);
				_titleText.GetComponent<Text>().text = StatusProperty.GetDescription(properties[i].Type);
				_titleText.GetComponent<Text>().rectTransform.sizeDelta =
					new Vector2(keyWidth, titleObj.GetComponent<RectTransform>().rect.height);
				_titleText.SetActive(true);

				int temp = i;
				List<int> tempData = properties[temp].GetDatas();
				datas.Add(tempData);
				for (int k = 0; k < tempData.Count; k++)
				{
					// At most 20 rows are filled, with k running from 0 to 19.
					if (k > 19 || (!first && k >= helpItems.Count))
					{
						break;
					}
					int j = k;
					if (first)
					{
						GameObject _num = Instantiate(itemObj);
						_num.transform.SetParent(itemObj.transform.parent, false);
						_num.SetActive(true);
						// Odd rows hide their background image, so row shading alternates.
						if (k % 2 != 0)
						{
							_num.GetComponentInChildren<Image>().enabled = false;
						}
						_num.GetComponentInChildren<Text>().text = (j + 1).ToString();
						_num.GetComponentInChildren<Text>().rectTransform.sizeDelta =
							new Vector2(100, _num.GetComponent<RectTransform>().rect.height);
						helpItems.Add(_num.GetComponent<HelpItem>());

					}
					// helpItems only holds as many rows as the first property had, so a later
					// property's extra levels are skipped above.
					helpItems[j].CreteTxt(properties[temp].Type, tempData[j], keyWidth);
				}
				first = false;
			}
		}
	}

	#region IUIBehaviour
	public override void SetInitParams(params object[] args)
	{
		base.SetInitParams(args);
		if (args.Length > 0)
		{
			// The cast unboxes, so args[0] must be a boxed ushort; any other type throws
			// InvalidCastException.
			BuildingSid = (ushort)args[0];
		}
	}
	#endregion



}
