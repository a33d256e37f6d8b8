/*
 * On press, spawns the overlay prefab and initialises it with this button's help screen under the
 * button's own parent, which must exist.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class Pop_Scene_HelpButton : MonoBehaviour
{
    [SerializeField]
    private HelpScreen helpScreen;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Pop_HelpOverlay overlayPrefab;

    void Start()
    {
        UIHelper.AddButton(button, ButtonPressed);
    }

    private void ButtonPressed(GameObject go)
    {
        Pop_HelpOverlay overlay = Instantiate(overlayPrefab);
        overlay.InitFromButton(helpScreen, transform.parent.transform);
    }
}
