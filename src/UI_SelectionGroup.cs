using System.Collections.Generic;

/// <summary>
/// An ordered list of selectable items. The selection is kept on the items, so groups sharing items
/// agree on which one is selected.
/// </summary>
[System.Serializable]
public class UI_SelectionGroup
{
    public List<UI_Selectable_Base> selectableItems = new List<UI_Selectable_Base>();

    public void ClearItemList()
    {
        selectableItems.Clear();
    }

    public void AddItem(UI_Selectable_Base item)
    {
        selectableItems.Add(item);
    }

    public List<UI_Selectable_Base> GetItems()
    {
        return selectableItems;
    }

    /// <summary>
    /// Null for an index outside the list.
    /// </summary>
    public UI_Selectable_Base GetItem(int i)
    {
        if (i < 0 || i >= selectableItems.Count)
        {
            return null;
        }
        return selectableItems[i];
    }

    /// <summary>
    /// Starts with no item selected.
    /// </summary>
    public void Init()
    {
        SetSelection(-1);
    }

    public void SetSelection(int selected)
    {
        for (int i = 0; i < selectableItems.Count; i++)
        {
            selectableItems[i].isSelected = i == selected;
        }
    }

    /// <summary>
    /// -1 when no item is selected.
    /// </summary>
    public int GetSelectedIndex()
    {
        return selectableItems.FindIndex(item => item.isSelected);
    }
}
