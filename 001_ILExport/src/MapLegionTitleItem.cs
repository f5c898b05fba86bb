/*
 * Shows one buff slot of a miracle, either a legion buff or a debuff depending on the serialized
 * Identification. Callers pass a BaseGain plus slot data through SetLegionData or SetDeBufData. A
 * nonzero holder ID fills the info panel with the holder's head, name and legion tag and hides the
 * buff icon; a zero ID shows the empty look. TouchHandler uses the info panel's state and whether
 * the local player is the miracle's marshal to choose between an assign dialog and a tip window. A
 * Map_RefreshBufInfo command hides the info panel again.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapLegionTitleItem : CmdComponent
{
	[SerializeField]
	private Text bufName = null;

	[SerializeField]
	private Text legionNickName = null;

	[SerializeField]
	private Text name = null;

	[SerializeField]
	private PlayerHeadPhoto head = null;

	[SerializeField]
	private GameObject info = null;

	[SerializeField]
	private Image Bg = null;

	[SerializeField]
	private Button DelBuf = null;

	[SerializeField]
	private Image buffIcon = null;

	/// <summary>
	/// Identification value for a legion-buff slot; any other value makes the slot a debuff slot.
	/// </summary>
	const byte LEGIONBUFF = 1;

  /// <summary>
  /// Set per prefab instance; it is passed to the assign dialogs and the change-buff request to
  /// identify this slot.
  /// </summary>
  [SerializeField]
  short bufID = 0;  

  [SerializeField]
  byte Identification = 0;

	#region 属性
	/// <summary>
	/// 设置数据
	/// </summary>
	public LegionBuffData LegionBuf
	{
		set
		{
			_legionBuf = value;

			UpdateInfo();
		}
		get
		{
			return _legionBuf;
		}
	}

	LegionBuffData _legionBuf;

	public DeBuffData DeBuf
	{
		set
		{
			_deBuf = value;

			UpdateDeBufInfo();
		}
		get
		{
			return _deBuf;
		}
	}

	DeBuffData _deBuf;

	private void Start()
	{
		// When Start runs, the background catches clicks only while the info panel is hidden.
		// UpdateInfo and UpdateDeBufInfo set it to true whenever they run.
		if (!info.activeSelf)
		{
		    Bg.raycastTarget = true;
		}
		else
		{
		    Bg.raycastTarget = false;
		}
    }

	#endregion

	public BaseGain BaseGain
	{
		set
		{
			baseGain = value;
		}
		get
		{
			return baseGain;
		}
	}
	BaseGain baseGain;

	protected override void Awake()
	{
		this.RegistCmd("Map_RefreshBufInfo");
	}

	private void UpdateDeBufInfo()
	{
		var execInfo = MapMiracleManager.Instance.GetMiracleBuffInfo()[0];
		// Reads the first miracle buff entry. When a marshal is assigned and it is someone other
		// than the local player, the delete button is hidden.
		if (execInfo.MarshalID != 0 && execInfo.MarshalID != Player.Instance.UserID)
		{
			DelBuf.gameObject.SetActive(false);
		}

		info.SetActive(true);
		this.Bg.GetComponent<Image>().raycastTarget = true;

		head.SetData(_deBuf.DeHead, _deBuf.DeID);
		
		legionNickName.text = Core.Language.Trans("##10619", _deBuf.DeLegionNickName);
		name.text = _deBuf.DeName;
	}


	private void UpdateInfo()
	{
		var execInfo = MapMiracleManager.Instance.GetMiracleBuffInfo()[0];
		if (execInfo.MarshalID != 0 && execInfo.MarshalID != Player.Instance.UserID)
		{
			DelBuf.gameObject.SetActive(false);
		}

		info.SetActive(true);
		this.Bg.GetComponent<Image>().raycastTarget = true;

		legionNickName.text = Core.Language.Trans("##10619", _legionBuf.LegionNick);
		head.SetData(_legionBuf.MHead,_legionBuf.MID);
		name.text = _legionBuf.MName;
	}

	public void SetDeBufData(BaseGain g,DeBuffData buf)
	{
		this.BaseGain = g;
		// An ID of 0 means the slot is unassigned: the item shows its empty look and buff icon,
		// and only BaseGain is stored.
		if (buf.DeID != 0)
		{
			DeBuf = buf;
			buffIcon.gameObject.SetActive(false);
		}
		else
		{
			SetDeBufData(g);
		}
	}

	public void SetLegionData(BaseGain g,LegionBuffData buf)
	{
		this.BaseGain = g;
		// Same empty-slot rule as SetDeBufData: an MID of 0 shows the empty look through the
		// one-argument overload.
		if (buf.MID != 0)
		{
			LegionBuf = buf;
			buffIcon.gameObject.SetActive(false);
		}
		else
		{
			SetLegionData(g);
		}
	}

	public void SetDeBufData(BaseGain g)
	{
		this.BaseGain = g;
		info.SetActive(false);
		buffIcon.gameObject.SetActive(true);
		return;
	}

	public void SetLegionData(BaseGain g)
	{
		this.BaseGain = g;
		info.SetActive(false);
		buffIcon.gameObject.SetActive(true);
		return;
	}

    // 更换bufferbuf
    public void OnClickChangeBuff()
    {
        new NetMapMiracleSetBuf(11,bufID,0).Exec();
    }

	//玩家信息界面
	public void TouchHandler()
	{
        //启示录没有设置玩家buf，不能出buf界面
		if (this.Identification == LEGIONBUFF)
		{
			// For the marshal, an empty slot opens the member assign prompt and a filled slot
			// opens the tip window with the holder's data. Other players only get the tip window,
			// with holder data when the slot is filled. Tip mode 1 marks legion slots and mode 2
			// marks debuff slots.
			if (MapMiracleManager.Instance.GetMiracleBuffInfo()[0].MarshalID == Player.Instance.UserID)
			{
				if (!info.activeSelf)
				{
					MemberPostAssignPrompt.Show(bufID);
				}
				else
				{
					UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)1, _legionBuf, baseGain);
				}
			}
			else
			{
				if (!info.activeSelf)
				{
					UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)1, baseGain);
				}
				else
				{
					UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)1, _legionBuf, baseGain);
				}
			}
		}
		else
		{
			if (MapMiracleManager.Instance.GetMiracleBuffInfo()[0].MarshalID == Player.Instance.UserID)
			{
				if (!info.activeSelf)
				{
					// Sends NetGetMapMiracleDeBuffData before opening the debuff window for this
					// slot.
					new NetGetMapMiracleDeBuffData(11).Exec();
					MapMiracleSetDeBuffWindow.Show(bufID);
				}
				else
				{
					UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)2, DeBuf, baseGain);
				}
			}
			else
			{
				if (info.activeSelf)
				{
					UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)2, DeBuf, baseGain);
				}
				else
				{
					UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleLegionTitleTip, (byte)2, baseGain);
				}
			}
		}

	}

	public static MapLegionTitleItem Create()
	{
		var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapLegionTitleItem.prefab");
		var comp = go.GetComponent<MapLegionTitleItem>();
		return comp;
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if(cmd == "Map_RefreshBufInfo")
		{
			// Only hides the info panel; the buff icon and the stored data are left as they are.
			info.SetActive(false);
		}
	}
}
