using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads images and text shipped in StreamingAssets. Paths are relative and without extension.
/// </summary>
public class ImageLoader : MonoBehaviour
{
    private static ImageLoader instance;

    void Awake()
    {
        instance = this;
    }

    public static ImageLoader Inst()
    {
        return instance;
    }

    public void LoadJpeg(string path, Action<Texture2D> action)
    {
        LoadTexture(path + ".jpg", action);
    }

    public void LoadPNG(string path, Action<Texture2D> action)
    {
        LoadTexture(path + ".png", action);
    }

    /// <summary>
    /// A coroutine, so callers start it; the action gets the whole file.
    /// </summary>
    public IEnumerator LoadTextFile(string path, Action<string> action)
    {
        string file = FullPath(path + ".txt");
        if (file != null)
        {
            action(File.ReadAllText(file));
        }
        yield break;
    }

    /// <summary>
    /// A missing file is logged and the action is not called.
    /// </summary>
    void LoadTexture(string path, Action<Texture2D> action)
    {
        string file = FullPath(path);
        if (file == null)
        {
            return;
        }
        Texture2D texture = new Texture2D(2, 2);
        texture.name = path;
        texture.LoadImage(File.ReadAllBytes(file));
        action(texture);
    }

    static string FullPath(string path)
    {
        string file = Path.Combine(Application.streamingAssetsPath, path);
        if (!File.Exists(file))
        {
            Debug.LogError("ImageLoader: no file " + file);
            return null;
        }
        return file;
    }
}
