/*
 * Places one clickable chapter marker on the map, showing its icon and number, and opens the
 * battle window for that chapter when pressed. Creat instantiates the prefab, positions it and
 * assigns the ChapterMapData, whose setter draws the marker. Start then wires the click. For a
 * passed chapter whose reward has not been received, it also shows a red dot and listens for
 * ChapterUpdate so HandlerCmd can clear the dot when that chapter's map award changes.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ChapterPointItem : CmdComponent
{
	[SerializeField]
	protected Core.UIButton m_PointBtn = null;
	[SerializeField]
	protected Core.UIImage m_Icon = null;
	[SerializeField]
	protected BMPFont_S m_num = null;
	
	private ChapterMapData m_data;
	
	public ChapterMapData Data
	{
		set
		{
			m_data = value;
			UpdateDisplay();
		}
		get { return m_data; }
	}
	
	private void Start() 
	{
		this.m_PointBtn.onClick.AddListener(Onclick_Point);

        // The red dot and subscription are decided once in Start from the data assigned before it;
        // later Data assignments do not revisit them.
        if (m_data.Pass && !m_data.IsRecived)
        {
            RedPointEx.Get(this.gameObject, new Vector3(1, 1), new Vector3(1, 1)).EnablePoint = true;
            this.RegistCmd("ChapterUpdate", false);
        }
	}
	
	private void UpdateDisplay()
	{
		m_Icon.sprite = m_data.Icon;
        m_num.Text = Data.Sid.ToString();

        // Only chapter Sid 1 gets a guide trigger. The GuideTrigger.Get check keeps repeated Data
        // assignments from attaching a second one, and the layout is rebuilt just before attaching
        // it.
        if (Data.Sid == 1 && GuideTrigger.Get(this.gameObject) == null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.transform as RectTransform);
            GuideTrigger guide = GuideTrigger.Attach(this.gameObject);
            guide.GuideID = GuideEnum.STEP_ENTER_CHAPTER;
            guide.Priority = GuidePriority.LEVEL_1;
            m_PointBtn.onClick.AddListener(guide.Continue);
        }
	}
	
	#region logic
	
	private void Onclick_Point()
	{
		Debug.LogFormat(" ChapterPointItem is{0}", m_data.Name);

		Player.Instance.GuideCensusManager.SendCensus(16);
		Player.Instance.ChapterBattleMgr.CurrentChapter = Data.Sid;
        // When IsFirst is set and the chapter has dialogue, the battle window opens from the
        // dialogue's completion callback instead of immediately.
        if (Player.Instance.ChapterBattleMgr.IsFirst && !string.IsNullOrEmpty(m_data.dialogue))
        {
            DialogueUI.StartDialogue(m_data.dialogue, () => UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, Data.Sid), DialogueUI.ShowType.Default, 0.05f);
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, Data.Sid);
        }
	}
	#endregion
	
	public void UpdateState()
	{
		// Hides the marker when the chapter reports no state for the player's current difficulty.
		bool state = m_data.GetStateByDifficulty(Player.Instance.ChapterBattleMgr.Difficulty);
		this.gameObject.SetActive(state);
	}
    
	public static ChapterPointItem Creat(Transform parentTf, Vector2 vt, ChapterMapData data)
	{
		GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/ChapterBattle/ChapterPointItem.prefab");
		ChapterPointItem point = obj.GetComponent<ChapterPointItem>();
		point.transform.SetParent(parentTf, false);
		point.transform.localPosition = vt;
		point.Data = data;
		return point;
	}

    /// <summary>
    /// 接收消息
    /// </summary>
    /// <param name="cmd">消息名</param>
    /// <param name="args">消息参数</param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ChapterUpdate")
        {
            // args[1] is unboxed as ushort and compared with Sid, so only the marker whose
            // chapter's map award changed clears its dot.
            if((ChapterBattleManager.ChangeType)args[0] == ChapterBattleManager.ChangeType.MapAward && (ushort)args[1] == this.Data.Sid)
            {
                RedPointEx.Get(this.gameObject).EnablePoint = false;
            }
        }
    }
}
