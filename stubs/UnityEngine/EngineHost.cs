// Stands in for Unity's engine: the host side (not Unity API) - frame loop, scenes, prefabs, input, log.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Queue<KeyValuePair<string, LoadSceneMode>> pendingLoads = new Queue<KeyValuePair<string, LoadSceneMode>>();

        public static Action<string> LogSink = Console.WriteLine;

        public static event Action AfterUpdate;
        public static event Action Resetting;

        public static void Log(string line) => LogSink?.Invoke(line);

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        internal static bool HasScene(string name) => builders.ContainsKey(name);

        internal static void QueueLoad(string name, LoadSceneMode mode) => pendingLoads.Enqueue(new KeyValuePair<string, LoadSceneMode>(name, mode));

        // A root outside every scene: not updated, not found, no messages; Instantiate makes live copies.
        public static GameObject CreatePrefab(string name, Action<GameObject> fill)
        {
            Runtime.prefabDepth++;
            try
            {
                GameObject go = new GameObject(name);
                fill?.Invoke(go);
                return go;
            }
            finally
            {
                Runtime.prefabDepth--;
            }
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.frameCount++;
            Time.s_UnscaledDeltaTime = dt;
            Time.s_DeltaTime = dt * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;
            Time.s_Unscaled += dt;
            Input.BeginFrame();
            LoadPendingScenes();
            Runtime.RunStarts();
            // The catch-up loop runs as many FixedUpdate steps as dt covers, with no cap, unlike
            // Unity, which limits the time one frame can add to Time.maximumDeltaTime and so
            // limits the number of fixed steps in a frame.
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-7)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    Runtime.Broadcast("FixedUpdate");
                    Runtime.ResumeCoroutines(Coroutine.Wait.FixedUpdate);
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }
            Runtime.RunStarts();
            Runtime.Broadcast("Update");
            Runtime.ResumeCoroutines(Coroutine.Wait.NextFrame);
            Animation.AdvanceAll(Time.s_DeltaTime);
            try
            {
                AfterUpdate?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Runtime.Broadcast("LateUpdate");
            Runtime.ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            Runtime.ProcessDestroys();
        }

        // Frames of 1/60 s until that much real time has passed.
        public static void Advance(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        // Builds the queued scenes now (Frame does this first); their Start waits for the next frame.
        public static void LoadPendingScenes()
        {
            while (pendingLoads.Count > 0)
            {
                KeyValuePair<string, LoadSceneMode> load = pendingLoads.Dequeue();
                if (load.Value == LoadSceneMode.Single)
                {
                    foreach (GameObject go in Runtime.objects.ToArray())
                    {
                        if (go.transform.m_Parent == null && go.m_Scene != Runtime.dontDestroyScene)
                        {
                            Runtime.DestroyNow(go);
                        }
                    }
                    Runtime.scenes.Clear();
                    Runtime.activeScene = null;
                    Time.s_LevelLoadTime = Time.s_Time;
                }
                SceneRecord scene = new SceneRecord(load.Key);
                Runtime.scenes.Add(scene);
                Runtime.activeScene = Runtime.activeScene ?? scene;
                // Objects made by the builder belong to the scene; their Awake/OnEnable wait for it to return.
                SceneRecord previous = Runtime.buildingScene;
                Runtime.buildingScene = scene;
                Runtime.BeginDefer();
                try
                {
                    builders[load.Key]();
                }
                finally
                {
                    Runtime.buildingScene = previous;
                    Runtime.EndDefer();
                }
            }
        }

        // Destroys every object (DontDestroyOnLoad too) and unloads the scenes; builders and prefabs stay.
        public static void Reset()
        {
            Resetting?.Invoke();
            Runtime.ClearAll();
            Animation.s_Playing.Clear();
            pendingLoads.Clear();
            Time.Reset();
            Input.Clear();
        }

        public static void PressKey(KeyCode k) => Input.Press(k);

        // Pointer down, up and click go to the first object up the parents that handles each (as
        // Unity's event system does), then OnMouseDown to the object itself.
        public static void Click(GameObject go)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy)
            {
                return;
            }
            Camera cam = Camera.main;
            Vector3 p = go.transform.position;
            PointerEventData data = new PointerEventData(EventSystem.current) { position = cam != null ? (Vector2)cam.WorldToScreenPoint(p) : (Vector2)p };
            // The caller picks the target and no EventSystem or raycaster is needed
            // (EventSystem.current may be null), whereas Unity's input module sends these only to
            // an object that a raycaster hits.
            Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            // OnMouseDown goes to every enabled, undestroyed MonoBehaviour on the clicked object
            // with no collider or raycast, unlike Unity, which sends it only to an object whose
            // collider the mouse ray hits.
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.m_EnabledActive && !mb.m_Destroyed)
                {
                    Runtime.Call(mb, "OnMouseDown");
                }
            }
        }

        static void Execute<T>(GameObject go, Action<T> send) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent)
            {
                List<T> handlers = new List<T>();
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (c is T h && !c.m_Destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        handlers.Add(h);
                    }
                }
                foreach (T h in handlers)
                {
                    try
                    {
                        send(h);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                if (handlers.Count > 0)
                {
                    return;
                }
            }
        }

        // Roots of the loaded scenes in load order, then the DontDestroyOnLoad ones.
        public static IEnumerable<GameObject> RootObjects()
        {
            List<SceneRecord> order = new List<SceneRecord>(Runtime.scenes) { Runtime.dontDestroyScene };
            List<GameObject> roots = new List<GameObject>();
            foreach (SceneRecord s in order)
            {
                foreach (GameObject go in Runtime.objects)
                {
                    if (go.m_Scene == s && go.transform.m_Parent == null && !go.m_Destroyed)
                    {
                        roots.Add(go);
                    }
                }
            }
            return roots;
        }

        public static IEnumerable<string> LoadedScenes() => Runtime.scenes.ConvertAll(s => s.name);
    }
}
