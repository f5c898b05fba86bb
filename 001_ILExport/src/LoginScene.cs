/*
 * Starts the login scene: it plays loading music if the stored audio setting allows it, then loads
 * and attaches the login UI.
 */
using UnityEngine;
using Core;

public class LoginScene : UIScene
{
    protected void Start()
    {
        //播放音乐
        if(Core.LocalUserData.Instance.GetInteger("Change_AudioState") == 0)
        {
            Core.SingletonBehaviour<Core.AudioManager>.Instance.PlayMusic("Launcher/Audio/LoadingMusic.mp3", 0.1f);
        }

        string url = "UPrefabs/LoginScene/LoginUI.prefab";

        // The prefab loads asynchronously and its file is unloaded once the instance is created
        // and anchored at the origin.
        ResourceManager.Instance.Load<GameObject>(url, (o) =>
        {
            GameObject go = GameObject.Instantiate(o, this.gameObject.transform, false);
            (go.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
            ResourceManager.Instance.UnloadFile(url);
        });
    }
}
