using UnityEngine;

/// <summary>
/// Base of the menu screens. A screen sets itself up on its scene's first frame: Start calls
/// InitScreen, and every InitScreen begins with InitScreenBase.
/// </summary>
public class UI_Screen_Base : MonoBehaviour
{
    private UI_SelectionGroup screenItems;

    protected void Start()
    {
        InitScreen();
    }

    public virtual void InitScreen()
    {
        InitScreenBase();
    }

    /// <summary>
    /// Gathers the selectable items under the screen, in hierarchy order, for keyboard selection.
    /// </summary>
    public void InitScreenBase()
    {
        screenItems = new UI_SelectionGroup();
        foreach (UI_Selectable_Base item in GetComponentsInChildren<UI_Selectable_Base>())
        {
            screenItems.AddItem(item);
        }
    }

    /// <summary>
    /// Right or up selects the next item, left or down the previous one, and Return presses the
    /// selected item's button when it is interactable.
    /// </summary>
    public void UpdateControllerSelection()
    {
        int count = screenItems.GetItems().Count;
        if (count == 0)
        {
            return;
        }

        int selected = screenItems.GetSelectedIndex();
        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            screenItems.SetSelection(Mathf.Min(selected + 1, count - 1));
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            screenItems.SetSelection(Mathf.Max(selected - 1, 0));
        }

        UI_Selectable_Base item = screenItems.GetItem(screenItems.GetSelectedIndex());
        if (item != null && Input.GetKeyDown(KeyCode.Return) && item.button.interactable)
        {
            item.button.onClick.Invoke();
        }
    }
}
