using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item of a selection group: a button that keyboard selection can move to and press.
/// </summary>
public class UI_Selectable_Base : MonoBehaviour
{
    [SerializeField] public Button button;

    public int index;
    public bool isSelected;

    /// <summary>
    /// The action receives the button's GameObject, so the Button belongs on this item's object.
    /// </summary>
    public void AddButton(Action<GameObject> action)
    {
        UIHelper.AddButton(button, action);
    }
}
