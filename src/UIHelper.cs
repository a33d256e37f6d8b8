using System;
using UnityEngine;
using UnityEngine.UI;

public static class UIHelper
{
    /// <summary>
    /// The action gets the button's GameObject, so one handler can serve many items and look up the
    /// pressed one.
    /// </summary>
    public static void AddButton(Button button, Action<GameObject> action)
    {
        button.onClick.AddListener(() => action(button.gameObject));
    }

    /// <summary>
    /// With removeOldListeners, earlier listeners go first, so a screen set up again does not run
    /// its handler twice per press.
    /// </summary>
    public static void AddButton(Button button, Action action, bool removeOldListeners = false)
    {
        if (removeOldListeners)
        {
            button.onClick.RemoveAllListeners();
        }
        button.onClick.AddListener(() => action());
    }
}
