/*
 * Shows the player's gold with group separators, refreshes it when the "Player_SourceChanged"
 * command arrives, and opens the pay window on its gold page when clicked.
 */
using UnityEngine.UI;
using UnityEngine;
using Core;

public class GoldButton : CmdComponent
{
	[SerializeField]
	protected Core.UIText goldTxt;
	private void Start()
	{
		this.RegistCmd("Player_SourceChanged");
		// "N0" drops decimals and groups digits, so 1234567 shows as 1,234,567 under an English
		// culture.
		goldTxt.text = Player.Instance.Gold.ToString("N0");
	}
	public void GoldClick()
	{
		UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, new object[] { PayWindow.PageIndex.Gold });
	}
	public static void Create(Transform parent)
	{
		var go = ResourceManager.Instance.InstantiateSync<GameObject>("", null);
		go.transform.SetParent(parent);
		go.transform.RelativeRect(parent,new Vector3(1,1),new Vector3(1,1));
	}
	public override void HandlerCmd(string cmd, params object[] args)
	{
		if (cmd=="Player_SourceChanged")
		{
			goldTxt.text = Player.Instance.Gold.ToString("N0");
		}
	}
}
