using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Core;
using GameServer;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The engine's and the launcher's part of starting the game. No scene files exist, so each
    /// scene's root objects are built here: UIRootCamera with its Camera; Float (Canvas,
    /// CanvasScaler) with WindowRoot, CoustomRoot, PromptRoot and HintRoot, which holds Mask
    /// (MyUIMask) and, in the first scene, LogBtn (LogButton); Stage (Canvas, CanvasScaler) with
    /// the scene's UIScene component, built last because its Awake binds UIManager to the roots.
    /// </summary>
    public static class Launcher
    {
        /// <summary>
        /// One frame at the 60 frames a second Main asks for.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// The UIScene component of scenes that have no class of their own name.
        /// </summary>
        static readonly Dictionary<string, Type> SceneComponents = new Dictionary<string, Type>()
        {
            { SCENE_DEF.CloudLoadScene.ToString(), typeof(FightLoadingScene) },
        };

        /// <summary>
        /// The servers' stand-in: the account server at the port the app settings ask
        /// (ServerInfoGetUrl), handing out the game server at gamePort, for the player of
        /// data/GameServer/player.json.
        /// </summary>
        public static Servers StartServers(int gamePort)
        {
            JsonData cfg = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.dataPath, LoadUtils.AppCfgUrl)));
            int accountPort = new Uri((string)cfg["ServerInfoGetUrl"]).Port;
            return Servers.Start(accountPort, gamePort, Path.Combine(Application.dataPath, "GameServer", "player.json"));
        }

        /// <summary>
        /// Builds the first scene, then Main with the launcher's parameters; both start on the
        /// next frame. Later scenes are built as they load.
        /// </summary>
        public static void Start()
        {
            SceneManager.sceneLoaded += (scene, mode) => BuildScene(scene.name, false);
            BuildScene(SCENE_DEF.LaunchScene.ToString(), true);

            // The first scene's lasting object: the audio manager Main's parameters already use,
            // and Main.
            GameObject go = new GameObject("Main");
            go.AddComponent<AudioManager>();
            go.AddComponent<Main>();
            // The launcher reaches it by name; false: a first start, not a reload.
            go.SendMessage("SetInitParamFromLauncher", new object[] { false });
        }

        /// <summary>
        /// Runs count frames, paced to the clock so that replies of the servers arrive in the
        /// frames they would.
        /// </summary>
        public static void RunFrames(int count)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 0; i < count; i++)
            {
                PlayerLoop.RunFrame(FrameTime);
                int wait = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
        }

        /// <summary>
        /// The log button is the first scene's only: UIManager carries it over to later scenes.
        /// </summary>
        public static void BuildScene(string sceneName, bool withLogButton)
        {
            GameObject camera = new GameObject("UIRootCamera");
            camera.AddComponent<Camera>();

            GameObject floatRoot = NewCanvas("Float");
            // The window root covers the screen (the city's building view frames a building in
            // what the windows leave of it).
            RectTransform windowRoot = (RectTransform)NewUI("WindowRoot", floatRoot).transform;
            windowRoot.anchorMin = Vector2.zero;
            windowRoot.anchorMax = Vector2.one;
            windowRoot.sizeDelta = Vector2.zero;
            NewUI("CoustomRoot", floatRoot);
            NewUI("PromptRoot", floatRoot);
            GameObject hintRoot = NewUI("HintRoot", floatRoot);
            // The mask shows while UIManager.ShowMask calls are open, the log button once enabled.
            GameObject mask = NewUI("Mask", hintRoot);
            mask.SetActive(false);
            mask.AddComponent<Image>();
            Resources.FillSceneReferences(mask.AddComponent<MyUIMask>());
            if (withLogButton)
            {
                GameObject logBtn = NewUI("LogBtn", hintRoot);
                logBtn.SetActive(false);
                Resources.FillSceneReferences(logBtn.AddComponent<LogButton>());
            }

            GameObject stage = NewCanvas("Stage");
            stage.SetActive(false);
            Type sceneType;
            if (!SceneComponents.TryGetValue(sceneName, out sceneType))
            {
                sceneType = typeof(UIScene).Assembly.GetType(sceneName);
            }
            Resources.FillSceneReferences(stage.AddComponent(sceneType));
            BuildSceneObjects(sceneName, camera.GetComponent<Camera>(), stage);
            // What else the scene's file holds on the stage, where data/Scenes/<scene>.prefab
            // describes it.
            Resources.AddSceneObjects(stage, "Scenes/" + sceneName);
            stage.SetActive(true);
        }

        /// <summary>
        /// What a scene holds beside its UI roots, as its scene file places it. CloudLoadScene:
        /// CloudLoadingUI, which loads the next scene's resources and goes on to it. BattleMapScene
        /// (the world map): MapCamera (found by that name), the map object that is dragged, with
        /// the map's managers on it, and the map UI on the stage (MapUIScript, and the cell menus'
        /// layer MapMenuControl, which places them in UI space); their fields that refer to one
        /// another joined as the scene file joins them. BattleScene: the battle's world and its UI.
        /// </summary>
        static void BuildSceneObjects(string sceneName, Camera uiCamera, GameObject stage)
        {
            if (sceneName == SCENE_DEF.CloudLoadScene.ToString())
            {
                Resources.FillSceneReferences(NewUI("CloudLoadingUI", stage).AddComponent<CloudLoadingUI>());
            }
            else if (sceneName == SCENE_DEF.MainScene.ToString())
            {
                // The city's building view: dragged and pinched (PinchZoom) within the part of the
                // screen that open windows leave free (PinchZoomHelpler).
                GameObject buildings = stage.transform.Find("uiBuildingContainer").gameObject;
                Resources.FillSceneReferences(buildings.AddComponent<PinchZoom>());
                Resources.FillSceneReferences(buildings.AddComponent<PinchZoomHelpler>());
                // The miracles' shortcut, which shows once the city hears of open miracles, as its
                // description gives it (data/Scenes/MainScene/MiracleQuickMenu.prefab).
                UnityEngine.Object.Instantiate(Resources.Load<MiracleQuickMenu>("Scenes/MainScene/MiracleQuickMenu"), stage.transform, false);
            }
            else if (sceneName == SCENE_DEF.BattleMapScene.ToString())
            {
                Camera mapCamera = new GameObject("MapCamera").AddComponent<Camera>();
                GameObject map = new GameObject("MapWorldScene");
                map.SetActive(false);
                // The map UI on the stage, its bars and the handlers of its buttons as its description
                // gives them (data/Scenes/BattleMapScene/MapUIScript.prefab) once it refers to the map.
                MapUIScript ui = NewUI("MapUIScript", stage).AddComponent<MapUIScript>();
                MapEventControl control = map.AddComponent<MapEventControl>();
                MapWorldScene world = map.AddComponent<MapWorldScene>();
                SetField(control, "uiCamera", uiCamera);
                SetField(control, "mapCamera", mapCamera);
                SetField(control, "gameCamera", mapCamera);
                SetField(world, "uiScript", ui);
                SetField(world, "gameCamera", mapCamera);
                SetField(ui, "uiCamera", uiCamera);
                SetField(ui, "mapCamera", mapCamera);
                SetField(ui, "mapObject", control);
                // Among the map's managers, PushMapServer (internal to the game) reads the map's pushes
                // on channel 2002.
                foreach (Component c in new Component[] { control, world, ui, map.AddComponent<MapCellManager>(), map.AddComponent<MapDataManager>(),
                    map.AddComponent<MapRouteManager>(), map.AddComponent<MapSpecialManager>(), map.AddComponent<MapBorderManager>(), NewUI("MapMenuControl", stage).AddComponent<MapMenuControl>(),
                    map.AddComponent(typeof(MapWorldScene).Assembly.GetType("PushMapServer")) })
                {
                    Resources.FillSceneReferences(c);
                }
                Resources.AddSceneObjects(ui.gameObject, "Scenes/BattleMapScene/MapUIScript");
                // The map's own objects as data/Scenes/BattleMapScene/MapWorldScene.prefab describes
                // them: the base distance panel's button.
                Resources.AddSceneObjects(map, "Scenes/BattleMapScene/MapWorldScene");
                // What the map's code finds on its own object: the world border draws with its
                // SpriteRenderer.
                map.transform.Find("worldBorder").gameObject.AddComponent<SpriteRenderer>();
                map.SetActive(true);
            }
            else if (sceneName == SCENE_DEF.BattleScene.ToString())
            {
                // The battle: the model camera, the world that plays the battle with its prefab pools,
                // camera control and sounds (the pools start before the world asks them to load), and
                // the battle UI on the stage with its top bar (found by name).
                Camera modelCamera = new GameObject("ModelCamera").AddComponent<Camera>();
                GameObject world = new GameObject("BattleWorldScene");
                world.SetActive(false);
                BattleUI ui = NewUI("BattleUI", stage).AddComponent<BattleUI>();
                NewUI("TopRect", ui.gameObject);
                BattlePrefabPoolManager pools = world.AddComponent<BattlePrefabPoolManager>();
                BattleEventControl control = world.AddComponent<BattleEventControl>();
                BattleWorldScene battle = world.AddComponent<BattleWorldScene>();
                SetField(control, "modelCamera", modelCamera);
                SetField(control, "uiCamera", uiCamera);
                SetField(ui, "modelCamera", modelCamera);
                SetField(ui, "uiCamera", uiCamera);
                SetField(battle, "uiScript", ui);
                foreach (Component c in new Component[] { pools, control, battle, ui, world.AddComponent<BattleSoundManager>() })
                {
                    Resources.FillSceneReferences(c);
                }
                world.SetActive(true);
            }
        }

        static void SetField(Component owner, string field, object value)
        {
            owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        static GameObject NewCanvas(string name)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Canvas>();
            go.AddComponent<CanvasScaler>();
            return go;
        }

        static GameObject NewUI(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
