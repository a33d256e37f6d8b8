using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tuning and content, loaded once from Resources/GlobalDatabase.
/// </summary>
public sealed class GlobalDatabase : ScriptableObject
{
    [SerializeField]
    public BingoGlobalDatabase bingoGlobalDatabase;

    [SerializeField]
    public PowerupDatabase powerupDatabase;

    [SerializeField]
    public List<LevelInfo> levelInfo;

    [SerializeField]
    public Sprite treasureSprite;

    /// <summary>
    /// Pieces per side of each picture of a quest, one entry for each of its 20 pictures.
    /// </summary>
    [SerializeField]
    public int[] pictureRevealSizes;

    private static GlobalDatabase asset;

    public static GlobalDatabase GetAsset()
    {
        if (asset == null)
        {
            asset = Resources.Load<GlobalDatabase>("GlobalDatabase");
        }
        return asset;
    }
}
