/*
 * Shows the epic mission chapter button with three parts: a red dot while the chapter has
 * something to receive, a completed mark, and text built from the chapter sid and the chapter
 * count. It redraws on each RefreshEpicMission command, and a click opens the epic mission window.
 */
using UnityEngine;
using Core;

public class MainSceneEpicButton : CmdComponent
{
	[SerializeField]
	private GameObject recivedObj = null;

	[SerializeField]
	private UIText chapterTxt = null;

	#region private method

	private void Start()
	{
		this.RegistCmd("RefreshEpicMission");
		InitRecived();
	}

	private void InitRecived()
	{
		EpicMissionChapter chapter = Player.Instance.EpicMissionMgr.Chapter;
		bool isComleted = chapter != null && chapter.IsCompleted;
		// Without a chapter the dot and the completed mark are hidden, and the chapter text is left
		// as it is.
		RedPointEx.Get(this.gameObject, new Vector3(1,1.2f), new Vector3(1,1.2f)).EnablePoint = chapter != null && chapter.HaveRecive();
		recivedObj.SetActive(isComleted);
		if (chapter != null)
			chapterTxt.text = Language.Trans("##8224",chapter.Sid,Player.Instance.EpicMissionMgr.ChapterCount);
	}

	public void OnClick()
	{
		UIManager.Instance.ShowWindow(WINDOW_DEF.EpicMissionWindow);
	}
	public override void HandlerCmd(string cmd, params object[] args)
	{
		if (cmd == "RefreshEpicMission")
		{
			InitRecived();
		}
	}

	#endregion
}
