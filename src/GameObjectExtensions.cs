using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// Calls SetActive only when the state changes; per-frame callers skip the call otherwise.
    /// </summary>
    public static void SetActiveCached(this GameObject go, bool active)
    {
        if (go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }
}
