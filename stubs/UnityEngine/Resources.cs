// Stands in for Unity's engine: ScriptableObject and Resources (assets read from Resources/<name>.json).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // A ScriptableObject filled from <app>/Resources/<path>.json; the same object on later loads.
        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue(path, out Object cached) && cached is T hit && hit != null)
            {
                return hit;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only ScriptableObject types load here, so a prefab, texture or TextAsset gives null,
            // where Unity loads any asset kept under Resources.
            if (!typeof(ScriptableObject).IsAssignableFrom(typeof(T)) || typeof(T).IsAbstract || !File.Exists(file))
            {
                return null;
            }
            ScriptableObject so = ScriptableObject.CreateInstance(typeof(T));
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
            so.name = Path.GetFileName(path);
            loaded[path] = so;
            return (T)(Object)so;
        }
    }
}
