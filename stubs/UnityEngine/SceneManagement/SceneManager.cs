// Stand-in of the Unity engine written for this project: UnityEngine.SceneManagement. No scene files
// exist: loading a scene (at the start of the next frame, as Unity does) destroys every root object
// not kept by DontDestroyOnLoad and raises sceneLoaded, on which the host builds the scene's roots.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string s_PendingScene;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            s_PendingScene = sceneName;
        }

        internal static void LoadPendingScene()
        {
            if (s_PendingScene == null)
            {
                return;
            }
            Scene scene = new Scene();
            scene.name = s_PendingScene;
            s_PendingScene = null;
            foreach (GameObject root in GameObject.s_Roots.ToArray())
            {
                if (!root.m_DontDestroyOnLoad)
                {
                    PlayerLoop.DestroyNow(root);
                }
            }
            Action<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler != null)
            {
                handler(scene, LoadSceneMode.Single);
            }
        }
    }
}
