/*
 * Loading screen that hides the Android splash and caches the button sound. It places the loading
 * UI prefab under this scene and plays loading music unless the player has changed the audio
 * setting. On destroy it unloads the launcher prefabs and music.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LoadingScene : UIScene
{
    protected void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            SplashUtils.Hide();
        }
        ResourceManager.Instance.LoadSync<AudioClip>("Audio/Common/SimpleButton.ogg",ResourceManager.CacheType.Persistent);
        var url = "UPrefabs/LoginScene/LoadingUI.prefab";
        ResourceManager.Instance.Load<GameObject>(url, o =>
        {
            // The instance is parented without keeping world position and then anchored at the
            // origin.
            var go = Instantiate(o, this.gameObject.transform, false);

            (go.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
            // The source prefab is unloaded as soon as it has been instantiated.
            ResourceManager.Instance.UnloadFile(url);
        }, ResourceManager.CacheType.NoChanged);

        // Music plays only when the stored "Change_AudioState" value is 0.
        if (LocalUserData.Instance.GetInteger("Change_AudioState") == 0)
        {
            AudioManager.Instance.PlayMusic("Launcher/Audio/LoadingMusic.mp3", 0.1f);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ResourceManager.Instance.UnloadFile("Launcher/UI/GameLogoUI.prefab");
        ResourceManager.Instance.UnloadFile("Launcher/UI/LaunchBackgound.prefab");
        ResourceManager.Instance.UnloadFile("Launcher/Audio/LoadingMusic.mp3");
    }
}
