/*
 * Holds the powerup list; GetItem returns null for indices below zero or past the end instead of
 * throwing.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class PowerupDatabase
{
    [SerializeField]
    public PowerupDatabaseItem[] items;

    public PowerupDatabaseItem GetItem(int index)
    {
        if (index < 0)
        {
            return null;
        }

        if (index >= items.Length)
        {
            return null;
        }

        return items[index];
    }
}
