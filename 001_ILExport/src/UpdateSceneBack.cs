/*
 * Sets up the launcher backdrop. Start adjusts the Stage and Float canvases, then adds the
 * background and game logo prefabs as children of this object. Each prefab is loaded synchronously
 * and then looked up by asset name. If the lookup returns null, an asynchronous load is used
 * instead. The background is kept first among the siblings and is rescaled to cover the view
 * whenever the RectTransform size changes.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class UpdateSceneBack : MonoBehaviour
{
    protected Transform _uiBackground;
    protected Transform _uiGameLogo;

    protected void Start()
    {
        SetScreenResolution();
        InitBack();
        InitGameLogo();
    }

    protected void SetScreenResolution()
    {
        Transform stage = GameObject.Find("Stage").transform;
        stage.GetComponent<Canvas>().sortingOrder = 0;
        stage.GetComponent<Canvas>().pixelPerfect = false;

        // Float gets a higher sortingOrder than Stage, so Float draws above it.
        Transform float_ = GameObject.Find("Float").transform;
        float_.GetComponent<Canvas>().sortingOrder = 1;
        float_.GetComponent<Canvas>().pixelPerfect = false;

        // On screens narrower than 9:16, both scalers match width only. For example, 1080x2340
        // gives about 0.46, which is below 0.5625.
        if ((float)Screen.width / Screen.height < 9f / 16f)
        {
            stage.GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
            float_.GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
        }
    }

    protected void InitBack()
    {
        string path = "Launcher/UI/LaunchBackgound.prefab";
        ResourceManager.Instance.LoadSync<GameObject>(path, ResourceManager.CacheType.Scene);
        GameObject launchBackGroud = ResourceManager.Instance.TryGetAsset<GameObject>("LaunchBackgound");

        if (launchBackGroud != null)
        {
            OnInitBackGround(launchBackGroud);
        }
        else
        {
            ResourceManager.Instance.Load<GameObject>(path, OnInitBackGround, ResourceManager.CacheType.Scene);
        }
    }

    protected void InitGameLogo()
    {
        string path = "Launcher/UI/GameLogoUI.prefab";
        ResourceManager.Instance.LoadSync<GameObject>(path, ResourceManager.CacheType.Scene);
        GameObject gameLogoUI = ResourceManager.Instance.TryGetAsset<GameObject>("GameLogoUI");
        if (gameLogoUI != null)
        {
            OnInitGameLogo(gameLogoUI);
        }
        else
        {
            ResourceManager.Instance.Load<GameObject>(path, OnInitGameLogo, ResourceManager.CacheType.Scene);
        }
    }

    protected void OnRectTransformDimensionsChange()
    {
        // Unity can call this before the background exists, for instance while its asset is still
        // loading asynchronously.
        if (_uiBackground == null) 
        {
            return;
        }
        Rect viewSize = (transform as RectTransform).rect;
        float ratioWidth = viewSize.width / 720f;
        float ratioHeight = viewSize.height / 1280f;
        // The larger ratio against the 720x1280 design size is used so the background covers the
        // view. For example, a 900x1280 rect gives ratios of 1.25 and 1.0, so the scale is 1.25.
        if (ratioWidth > ratioHeight)
        {
            _uiBackground.localScale = new Vector3(ratioWidth, ratioWidth, 1f);
        }
        else
        {
            _uiBackground.localScale = new Vector3(ratioHeight, ratioHeight, 1f);
        }
    }

    private void OnInitBackGround(GameObject template)
    {
        if (template == null)
        {
            return;
        }
        _uiBackground = Instantiate(template, transform, false).transform;
        _uiBackground.SetSiblingIndex(0);
        // Applies the cover scale right away instead of waiting for the next size change.
        OnRectTransformDimensionsChange();
    }

    private void OnInitGameLogo(GameObject template)
    {
        if (template == null)
        {
            return;
        }
        _uiGameLogo = Instantiate(template, transform, false).transform;
        // Sibling index 1 places the logo directly above the background at index 0.
        _uiGameLogo.SetSiblingIndex(1);
    }
}
