// Stands in for Unity's engine: UnityEngine.SceneManagement (scene loads queued for the next frame).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    // A loaded scene (or the DontDestroyOnLoad one); default for objects outside every scene.
    public struct Scene
    {
        internal readonly SceneRecord m_Record;

        internal Scene(SceneRecord record) { m_Record = record; }

        public string name => m_Record?.name;

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Runtime.objects)
            {
                if (m_Record != null && go.m_Scene == m_Record && go.transform.m_Parent == null && !go.m_Destroyed)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        // Loads at the start of the next frame, through the builder the host registered under that name.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!EngineHost.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
                return;
            }
            EngineHost.QueueLoad(sceneName, mode);
        }
    }
}
