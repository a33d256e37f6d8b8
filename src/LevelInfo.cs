/*
 * Serializable data pairing a level's name with its image sprites; ToString appends the sprite
 * count, so "Forest" with 3 sprites reads "Forest (3)".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public sealed class LevelInfo
{
    [SerializeField]
    public string levelName;

    [SerializeField]
    public List<Sprite> imageSprites;

    public override string ToString()
    {
        string s = levelName;
        if (imageSprites != null)
        {
            s += string.Format(" ({0})", imageSprites.Count);
        }
        else
        {
            s += "(0)";
        }
        return s;
    }
}
