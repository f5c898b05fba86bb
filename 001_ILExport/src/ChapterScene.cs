/*
 * Runs the chapter map screen in editor or play mode. Awake shares the map container and a tilted
 * zoom axis through static fields and hooks the container's scale events. ScaleEvent turns those
 * events into movement of the canvas along that axis, keeping z between MinZ and MaxZ. In play
 * mode Start loads the current map, may open the mission dialog, and registers for mission
 * updates. HandlerCmd then uses those updates to refresh the mission name and the guide. The
 * static isEditor must be set before Awake runs.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

// 章节场景
public class ChapterScene : UIScene
{
    public static Vector2 chapterSize;
    public static ChapterMapContainer mapContainer;
    public static Vector3 axis;
    public const float MaxZ = 2500;
    public const float MinZ = 1800;
    [SerializeField]
    protected RectTransform chapterCanvas; // 根节点
    [SerializeField]
    protected ChapterMapContainer m_mapContainer; // ChapterMap 容器
    [SerializeField]
    protected ChapterEditorTool m_editorTool; // 编辑器工作区
    [SerializeField]
    protected ChapterEditorLoad m_editorLoad; // 编辑器加载工具
    [SerializeField]
    protected Text m_missionNameTxt; // 任务名称

    public static bool isEditor = false; // 是否是编辑器模式
    protected override void Awake()
    {
        if (isEditor)
        {
            // Editor-mode config is loaded before base.Awake runs.
            ConfigFactory<ChapterUnitEditorEditorFactory>.Instance.LoadSample("Config/Game/Chapter/ChapterUnitEditor.txt", null);
        }

        base.Awake();
        mapContainer = m_mapContainer;

        Vector2 rot = new Vector2(0, 20.0f);
        // With a 20 degree tilt the axis is about (0, 0.342, -0.940), so zooming in lowers z and
        // raises y together.
        axis = new Vector3(0, Mathf.Sin(Mathf.Deg2Rad * rot.y), -Mathf.Cos(Mathf.Deg2Rad * rot.y));
        chapterSize = this.chapterCanvas.sizeDelta;
        this.m_mapContainer.scaleListener += this.ScaleEvent;
    }

    void Start()
    {
        if (isEditor)
        {
            transform.Find("TopBarUI").gameObject.SetActive(false);
            transform.Find("TaskInfoButton").gameObject.SetActive(false);
            transform.Find("BottomBarUI").gameObject.SetActive(false);
            m_editorTool.gameObject.SetActive(isEditor);
            m_editorLoad.gameObject.SetActive(isEditor);
            m_editorTool.SetMap(null);
        }
        else
        {
            // InChapter stays true until BackButtonClick clears it.
            ChapterMapManager.Instance.InChapter = true;
            this.RegistCmd("Chpater_MissionUpdate", false, Core.CmdPriority.SceneAddCmd);
            ChapterMap map = Player.Instance.ChapterMission.GetCurrentMap();
            m_mapContainer.SetMap(map);

            // 检测剧情
            ChapterMission mission = Player.Instance.ChapterMission.CurrentMission;
            if (mission != null)
            {
                if (map.Sid == mission.chapter)
                {
                    int dialogID = mission.GetNPCID();
                    // The session window opens only for a mission in the displayed chapter whose
                    // NPC id is 0.
                    if (dialogID == 0)
                    {
                        UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterSessionWindow, mission);
                    }
                }
            }
            
            // The label's parent is hidden rather than the text itself, so the whole name panel
            // disappears when no mission is active.
            if (Player.Instance.ChapterMission.CurrentMission == null)
            {
                //隐藏章节名称
                m_missionNameTxt.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_missionNameTxt.text = Player.Instance.ChapterMission.CurrentMission.Name;
            }
        }
    }

    // 容器缩放事件
    private void ScaleEvent(float factor)
    {
        Vector3 pos = this.chapterCanvas.localPosition;
        Vector3 scale = axis * factor;

        Vector3 newScale = pos + scale;

        // A step that would pass MinZ is recomputed to land exactly on it. From z 1850 with factor
        // 100, z would reach about 1756, so factor becomes (1800 - 1850) / -0.940 ≈ 53.2 and z
        // ends at 1800.
        if (factor > 0 && MinZ - newScale.z >= 0.001f)
        {
            factor = (MinZ - pos.z) / axis.z;
            newScale = pos + axis * factor;
        }
        // Negative factors raise z and are capped at MaxZ in the same way.
        if (factor < 0 && MaxZ - newScale.z <= 0.001f)
        {
            factor = (MaxZ - pos.z) / axis.z;
            newScale = pos + axis * factor;
        }

        this.chapterCanvas.localPosition = newScale;
    }

    public void BackButtonClick()
    {
        ChapterMapManager.Instance.InChapter = false;
        UIManager.Instance.GotoScene(SCENE_DEF.MainScene);
    }

    public void MisssionButtonClick()
    {
        // Assumes CurrentMission is not null.
        Player.Instance.ChapterMission.CurrentMission.Goto();
    }

    public void LocationToCurrentMission()
    {
        m_mapContainer.ScrollToCurrentMissionPoint();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Chpater_MissionUpdate")
        {
            //更新任务面板
            if (Player.Instance.ChapterMission.CurrentMission == null)
            {
                //隐藏章节名称
                m_missionNameTxt.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_missionNameTxt.text = Player.Instance.ChapterMission.CurrentMission.Name;
            }
            // The guide item is refreshed after the label on every mission update.
            m_mapContainer.UpdateGuideItem();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Clears the static container reference that Awake set.
        mapContainer = null;
        CloudLoadResourcesManager.Instance.ReleaseResources();
    }
}
