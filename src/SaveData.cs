using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the player's save as a JSON file in the persistent data folder.
/// </summary>
public static class SaveData
{
    private const string FileName = "saveState.json";

    /// <summary>
    /// Read on every call, because the persistent data folder can be moved by its setting.
    /// </summary>
    private static string GetSaveFilePath()
    {
        return Path.Combine(Application.persistentDataPath, FileName);
    }

    public static void LocalSaveAll()
    {
        string path = GetSaveFilePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, GameVars.bingo.saveState.ToJson());
    }

    /// <summary>
    /// Overwrites saveState with the saved values. Without a file, or with one that cannot be read,
    /// saveState keeps its fresh values.
    /// </summary>
    public static void LocalLoadAll(SaveState_GameVars saveState)
    {
        string path = GetSaveFilePath();
        if (!File.Exists(path))
        {
            return;
        }

        try
        {
            saveState.FromJson(File.ReadAllText(path));
        }
        catch (Exception e)
        {
            Debug.LogWarning("Save file " + path + " could not be read: " + e.Message);
        }
    }
}
