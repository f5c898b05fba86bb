/*
 * Preloads a per-scene list of resource files, one after another, before entering a target scene.
 * GotoAndLoadScene records the target scene, load type and any extra files, then switches to the
 * cloud loading scene. That scene's UI subscribes to the progress and completion events and calls
 * LoadResources. LoadResources releases the previous batch, reads the scene's JSON list, appends
 * the extra files and chains PreloadFile calls through LoadNextRes until every file is done. It
 * then registers sprite atlases and fires completion, with the lazily created singleton holding
 * this state between the two scenes.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Core;

public class CloudLoadResourcesManager
{
	private static CloudLoadResourcesManager instance;
	private List<LoadUrlModel> resList = new List<LoadUrlModel> ();
    /// <summary>
    /// Scenes missing from this map get no file list, so LoadResources completes at once without
    /// preloading anything.
    /// </summary>
    private Dictionary<SCENE_DEF, string> sceneLoadFileDy = new Dictionary<SCENE_DEF, string>() {
        { SCENE_DEF.BattleScene, "FightLoadData" },
        { SCENE_DEF.BattleMapScene, "FightMapLoadData" },
        { SCENE_DEF.ChapterScene, "ChapterLoadData" }
    };
    private bool isLoad = false;
    private int loadedCount = 0;
    private SCENE_DEF goSceneId;
    public Action<float> LoadProgressEvent;
    public Action LoadCompleteEvent;
    /// <summary>
    /// 0 plays a cloud transition before switching scenes; any other value switches directly, and
    /// CloudLoadingUI shows a different panel for it.
    /// </summary>
    private byte loadType;
    private List<LoadUrlModel> addLoadFiles;

    /// <summary>
    /// 加载资源
    /// </summary>
    public void LoadResources()
    {
        // Releases the previous batch first, so the last scene's files are unloaded before the new
        // list is built.
        ReleaseResources ();
        if (sceneLoadFileDy.ContainsKey(goSceneId)) {
            ResourceManager.Instance.Load<TextAsset>("Config/Load/" + sceneLoadFileDy[goSceneId] + ".txt", (txt) =>
            {
                JsonData jsonData = JsonMapper.ToObject(txt.text);
                // Expects a JSON array whose entries carry url and isCacheAssets;
                // isSpriteAtlasCache is optional and defaults to false.
                foreach (JsonData js in jsonData)
                {
                    bool isSpriteAtlasCached = false;
                    if (js.ContainsKey("isSpriteAtlasCache")) 
                    {
                        isSpriteAtlasCached = (bool)js["isSpriteAtlasCache"];
                    }
                    resList.Add(new LoadUrlModel((string)js["url"], (bool)js["isCacheAssets"], isSpriteAtlasCached));
                }
                
                
                if (addLoadFiles != null) {
                    for (int i = 0; i < addLoadFiles.Count; i++)
                    {
                        resList.Add(addLoadFiles[i]);
                    }
                    // Cleared so the extra files apply to this one load only.
                    addLoadFiles = null;
                }

                StartLoad();
            });
        }
        else {
            LoadComplete();
        }

    }
    /// <summary>
    /// 开始加载资源
    /// </summary>
    private void StartLoad() {
        loadedCount = 0;
        LoadUrlModel model = resList[loadedCount];
        // loadedCount counts files already requested, so when the callback for the nth file
        // arrives it equals n.
        loadedCount++;
        ResourceManager.Instance.PreloadFile(model.Url, LoadNextRes, model.IsCacheAssets);
    }
    /// <summary>
    /// 加载下一个资源
    /// </summary>
    private void LoadNextRes(string url)
    {
        UnityEngine.Debug.Log("加载完成: " + url);
        // Example: with 4 files the first callback reports 1/4 = 0.25 and the last reports 4/4 =
        // 1.
        LoadProgressEvent?.Invoke((float)loadedCount / resList.Count);
        if (loadedCount < resList.Count)
        {
            LoadUrlModel model = resList[loadedCount];
            loadedCount++;
            ResourceManager.Instance.PreloadFile(model.Url, LoadNextRes, model.IsCacheAssets);
        }
        else {
            // Atlases are registered only after every file in the list has been preloaded.
            for (int i = 0; i < resList.Count; i++) {
                if (resList[i].IsSpriteAtlasCache) {
                    SpriteAtlasCache.Instance.AddAtlas(resList[i].FileName);
                }
            }
            LoadComplete();
        }
    }
    /// <summary>
    /// 加载完成
    /// </summary>
    private void LoadComplete() {
        // Nothing in this class sets this back to false; only the public IsLoad setter can.
        isLoad = true;
        LoadCompleteEvent?.Invoke();
    }
    /// <summary>
    /// 卸载资源
    /// </summary>
    public void ReleaseResources()
    {
        for (int i = 0; i < resList.Count; i++) {
            LoadUrlModel model = resList[i];
            ResourceManager.Instance.UnloadFile(model.Url);
            if (resList[i].IsSpriteAtlasCache) {
                SpriteAtlasCache.Instance.RemoveAtlas(resList[i].FileName);
			}
		}
        resList.Clear();
        loadedCount = 0;
    }
    /// <summary>
    /// 跳转到场景并加载
    /// </summary>
    /// <param name="addLoadFiles"> 需要特殊多加载的文件 </param>
    public void GotoAndLoadScene(SCENE_DEF sceneDef, byte loadType = 0, List<LoadUrlModel> addLoadFiles = null)
    {
        goSceneId = sceneDef;
        this.loadType = loadType;
        this.addLoadFiles = addLoadFiles;
        if (loadType == 0)
        {
            UIYunScript script = UIYunScript.Create(true);
            script.Run(delegate ()
            {
                UIManager.Instance.GotoScene(SCENE_DEF.CloudLoadScene);
            });
            script.transform.SetParent(GameObject.Find("HintRoot").transform, false);
        }
        else
        {
            UIManager.Instance.GotoScene(SCENE_DEF.CloudLoadScene);
        }
    }

	public static CloudLoadResourcesManager Instance
	{
		get 
		{
			if(instance == null)
			{
				instance = new CloudLoadResourcesManager ();
			}
			return instance;
		}
	}
	public List<LoadUrlModel> ResList 
	{
		get{ return resList; }
	}
	public bool IsLoad
	{
        get { return isLoad; }
        set { isLoad = value; }
	}
	
	public SCENE_DEF GoSceneId
	{
		get{ return goSceneId; }
	}
	public byte LoadType
	{
		get{ return loadType; }
	}
}
