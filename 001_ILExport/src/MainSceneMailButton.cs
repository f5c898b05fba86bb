/*
 * Opens the mail window when the main-scene mail button is clicked.
 */
using UnityEngine;

public class MainSceneMailButton : MonoBehaviour
{
	//打开邮箱
	public void OnClick()
	{
		UIManager.Instance.ShowWindow (WINDOW_DEF.MailWindow);
	}
}
