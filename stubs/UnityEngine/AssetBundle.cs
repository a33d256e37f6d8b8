// Stands in for Unity's engine: AssetBundle (a bundle file on disk gives blank named assets).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        static readonly HashSet<string> open = new HashSet<string>();

        string m_Path;
        [NonSerialized] readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        AssetBundle() { }

        // Null (and an error) when the file is missing or the bundle is already loaded.
        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (!File.Exists(full))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            if (!open.Add(full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            return new AssetBundle { m_Path = full, name = Path.GetFileName(full) };
        }

        // A blank asset of type T named name, the same one on later loads from this bundle.
        public T LoadAsset<T>(string name) where T : Object
        {
            string key = typeof(T).FullName + "/" + name;
            if (!assets.TryGetValue(key, out Object asset))
            {
                asset = Runtime.Placeholder(typeof(T), name);
                assets[key] = asset;
            }
            return (T)asset;
        }

        // Releases the bundle; with true, the assets loaded from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            open.Remove(m_Path);
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in assets.Values)
                {
                    DestroyImmediate(o);
                }
            }
            assets.Clear();
            m_Destroyed = true;
        }
    }
}
