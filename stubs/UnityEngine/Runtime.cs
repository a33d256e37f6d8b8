// Stands in for Unity's engine: the object registry, activation, messages and destruction behind the API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class SceneRecord
    {
        public readonly string name;

        public SceneRecord(string name) { this.name = name; }
    }

    internal static partial class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<SceneRecord> scenes = new List<SceneRecord>();
        internal static readonly SceneRecord dontDestroyScene = new SceneRecord("DontDestroyOnLoad");
        internal static SceneRecord activeScene;
        internal static SceneRecord buildingScene;
        internal static int prefabDepth;

        static readonly List<List<MonoBehaviour>> deferStack = new List<List<MonoBehaviour>>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The scene a new GameObject belongs to: none inside CreatePrefab, the scene being built, else the active one.
        internal static SceneRecord SceneForNew()
        {
            if (prefabDepth > 0)
            {
                return null;
            }
            if (buildingScene != null)
            {
                return buildingScene;
            }
            if (activeScene == null)
            {
                activeScene = new SceneRecord("Untitled");
                scenes.Add(activeScene);
            }
            return activeScene;
        }

        internal static bool IsLive(GameObject go) => go != null && go.m_Scene != null && !go.m_Destroyed;

        internal static void SetScene(GameObject go, SceneRecord scene)
        {
            if (go.m_Scene == null && scene != null)
            {
                objects.Add(go);
            }
            else if (go.m_Scene != null && scene == null)
            {
                objects.Remove(go);
            }
            go.m_Scene = scene;
            foreach (Transform c in go.transform.m_Children)
            {
                SetScene(c.m_GameObject, scene);
            }
        }

        // While deferred (scene builders, Instantiate), Awake/OnEnable wait until the outermost scope ends.
        internal static void BeginDefer() => deferStack.Add(new List<MonoBehaviour>());

        internal static void EndDefer()
        {
            List<MonoBehaviour> list = deferStack[deferStack.Count - 1];
            deferStack.RemoveAt(deferStack.Count - 1);
            if (deferStack.Count > 0)
            {
                deferStack[deferStack.Count - 1].AddRange(list);
                return;
            }
            foreach (MonoBehaviour mb in list)
            {
                mb.m_Queued = false;
                if (IsLive(mb.m_GameObject) && mb.m_GameObject.activeInHierarchy)
                {
                    Activate(mb);
                }
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.m_Active || go.m_Destroyed)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Activate(mb);
                }
            }
            foreach (Transform t in go.transform.m_Children.ToArray())
            {
                ActivateTree(t.m_GameObject);
            }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !IsLive(mb.m_GameObject) || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (deferStack.Count > 0)
            {
                if (!mb.m_Queued)
                {
                    mb.m_Queued = true;
                    deferStack[deferStack.Count - 1].Add(mb);
                }
                return;
            }
            if (!mb.m_Awakened)
            {
                mb.m_Awakened = true;
                behaviours.Add(mb);
                Call(mb, "Awake");
                if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (mb.m_Enabled)
            {
                Enable(mb);
            }
        }

        // Called after the flags changed for a subtree that was active: OnDisable, coroutines stop.
        internal static void DeactivateTree(GameObject go, bool root)
        {
            if (!root && !go.m_Active)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    StopCoroutines(mb);
                }
            }
            foreach (Transform t in go.transform.m_Children.ToArray())
            {
                DeactivateTree(t.m_GameObject, false);
            }
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb.m_EnabledActive)
            {
                return;
            }
            mb.m_EnabledActive = true;
            Call(mb, "OnEnable");
            if (!mb.m_Started && !mb.m_StartQueued)
            {
                mb.m_StartQueued = true;
                pendingStart.Add(mb);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_EnabledActive)
            {
                return;
            }
            mb.m_EnabledActive = false;
            Call(mb, "OnDisable");
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value)
            {
                return;
            }
            b.m_Enabled = value;
            if (b is MonoBehaviour mb && mb.m_Awakened && !mb.m_Destroyed && IsLive(mb.m_GameObject) && mb.m_GameObject.activeInHierarchy)
            {
                if (value)
                {
                    Enable(mb);
                }
                else
                {
                    Disable(mb);
                }
            }
        }

        internal static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in list)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started || !mb.m_EnabledActive)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    if (Call(mb, "Start") is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        // Update, FixedUpdate, LateUpdate: to every started, enabled behaviour on an active object.
        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_EnabledActive && mb.m_Started)
                {
                    Call(mb, message);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name, args)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            return m == null ? null : Invoke(m, mb, null);
        }

        // Exceptions in messages are logged and the frame goes on, as in Unity.
        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed)
                    {
                        continue;
                    }
                    MethodInfo m1 = FindMethod(mb.GetType(), name, 1);
                    MethodInfo m0 = m1 == null ? FindMethod(mb.GetType(), name, 0) : null;
                    if (m1 != null)
                    {
                        Invoke(m1, mb, new[] { value });
                        received = true;
                    }
                    else if (m0 != null)
                    {
                        Invoke(m0, mb, null);
                        received = true;
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
        }

        // Pending destroys whose time has come (all plain Destroy calls of this frame).
        internal static void ProcessDestroys()
        {
            if (pendingDestroy.Count > 0)
            {
                List<KeyValuePair<Object, double>> due = pendingDestroy.FindAll(p => p.Value <= Time.s_Time);
                pendingDestroy.RemoveAll(p => p.Value <= Time.s_Time);
                foreach (KeyValuePair<Object, double> p in due)
                {
                    DestroyNow(p.Key);
                }
            }
            objects.RemoveAll(g => g.m_Destroyed);
            behaviours.RemoveAll(b => b.m_Destroyed);
            coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (IsLive(go) && go.activeInHierarchy)
                {
                    DeactivateTree(go, true);
                }
                DestroyTree(go);
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Cannot destroy the Transform of '" + obj.name + "'.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                }
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform t in go.transform.m_Children.ToArray())
            {
                DestroyTree(t.m_GameObject);
            }
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                if (mb.m_Awakened)
                {
                    Call(mb, "OnDestroy");
                }
            }
            c.m_Destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (!IsLive(go))
            {
                return;
            }
            if (go.transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            SetScene(go, dontDestroyScene);
        }

        // Active objects of loaded scenes (and DontDestroyOnLoad), in creation order.
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!IsLive(go) || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type == typeof(GameObject))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        // A blank asset named n of type t (JSON asset references, AssetBundle.LoadAsset).
        internal static Object Placeholder(Type t, string n)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                prefabDepth++;
                try
                {
                    GameObject go = new GameObject(n);
                    return t == typeof(GameObject) ? go : (Object)go.AddComponent(t == typeof(Component) ? typeof(Transform) : t);
                }
                finally
                {
                    prefabDepth--;
                }
            }
            Object o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
            o.name = n;
            return o;
        }

        internal static void ClearAll()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.m_Parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            scenes.Clear();
            activeScene = null;
            buildingScene = null;
            prefabDepth = 0;
            deferStack.Clear();
            pendingStart.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
        }
    }
}
