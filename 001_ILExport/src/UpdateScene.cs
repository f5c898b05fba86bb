/*
 * Builds the update scene's UI: it loads the UpdatingUI prefab synchronously, places an instance
 * at this transform's anchored origin, then unloads the prefab file by its path.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class UpdateScene : UIScene
{
    protected void Start()
    {
        InitUI();
    }

    protected void InitUI()
    {
        string path = "Launcher/UI/UpdatingUI.prefab";
        var template = ResourceManager.Instance.LoadSync<GameObject>(path);

        var ui = Instantiate(template, transform, false);
        (ui.transform as RectTransform).anchoredPosition = new Vector2(0, 0);

        ResourceManager.Instance.UnloadFile(path);
    }

}
