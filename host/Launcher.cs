using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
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
    /// (MyUIMask) and LogBtn (LogButton); Stage (Canvas, CanvasScaler) with the scene's UIScene
    /// component, built last because its Awake binds UIManager to the roots.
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
        public static Main Start()
        {
            SceneManager.sceneLoaded += (scene, mode) => BuildScene(scene.name);
            BuildScene(SCENE_DEF.LaunchScene.ToString());

            GameObject go = new GameObject("Main");
            Main main = go.AddComponent<Main>();
            // The launcher reaches it by name; false: a first start, not a reload.
            go.SendMessage("SetInitParamFromLauncher", new object[] { false });
            return main;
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

        public static void BuildScene(string sceneName)
        {
            GameObject camera = new GameObject("UIRootCamera");
            camera.AddComponent<Camera>();

            GameObject floatRoot = NewCanvas("Float");
            NewUI("WindowRoot", floatRoot);
            NewUI("CoustomRoot", floatRoot);
            NewUI("PromptRoot", floatRoot);
            GameObject hintRoot = NewUI("HintRoot", floatRoot);
            // The mask shows while UIManager.ShowMask calls are open, the log button once enabled.
            GameObject mask = NewUI("Mask", hintRoot);
            mask.SetActive(false);
            mask.AddComponent<Image>();
            FillReferences(mask.AddComponent<MyUIMask>(), 0);
            GameObject logBtn = NewUI("LogBtn", hintRoot);
            logBtn.SetActive(false);
            FillReferences(logBtn.AddComponent<LogButton>(), 0);

            GameObject stage = NewCanvas("Stage");
            stage.SetActive(false);
            Type sceneType;
            if (!SceneComponents.TryGetValue(sceneName, out sceneType))
            {
                sceneType = typeof(UIScene).Assembly.GetType(sceneName);
            }
            FillReferences(stage.AddComponent(sceneType), 0);
            stage.SetActive(true);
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

        /// <summary>
        /// The serialized references as the scene file gives them: a GameObject or component field
        /// (public or [SerializeField]) refers to a child object named after the field, carrying
        /// that component with its own references; arrays and lists are empty.
        /// </summary>
        static void FillReferences(Component component, int depth)
        {
            for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type fieldType = f.FieldType;
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(component) != null)
                    {
                        continue;
                    }
                    if (fieldType.IsArray)
                    {
                        f.SetValue(component, Array.CreateInstance(fieldType.GetElementType(), 0));
                    }
                    else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(component, Activator.CreateInstance(fieldType));
                    }
                    else if (fieldType == typeof(GameObject))
                    {
                        f.SetValue(component, NewUI(f.Name, component.gameObject));
                    }
                    else if (typeof(Transform).IsAssignableFrom(fieldType))
                    {
                        f.SetValue(component, NewUI(f.Name, component.gameObject).transform);
                    }
                    else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract)
                    {
                        Component child = NewUI(f.Name, component.gameObject).AddComponent(fieldType);
                        if (child is MonoBehaviour && fieldType.Assembly != typeof(GameObject).Assembly && depth < 3)
                        {
                            FillReferences(child, depth + 1);
                        }
                        f.SetValue(component, child);
                    }
                }
            }
        }
    }
}
