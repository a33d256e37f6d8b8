/*
 * A help popup that InitFromButton attaches under a given parent, keeping only the page matching
 * the requested screen and destroying the others; the close button destroys the whole overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class Pop_HelpOverlay : MonoBehaviour
{
    [SerializeField]
    private Button closeButton;

    [SerializeField]
    private Pop_HelpOverlayPage[] pages;

    [SerializeField]
    private HelpScreen screenToShow;

    /// <summary>
    /// Toggles pages by the serialized screenToShow, hiding rather than destroying non-matching
    /// ones.
    /// </summary>
    private void ShowScreen()
    {
        foreach (Pop_HelpOverlayPage p in pages)
        {
            if (p.screenID == screenToShow)
            {
                p.gameObject.SetActive(true);
            }
            else
            {
                p.gameObject.SetActive(false);
            }
        }
    }

    public void InitFromButton(HelpScreen screen, Transform parentTransform)
    {
        // Setting parent keeps the world transform, so scale and local position are reset next to
        // sit the overlay at the parent's origin at unit scale.
        transform.parent = parentTransform;
        Transform tt = transform;
        tt.SetAsLastSibling();
        tt.localScale = Vector3.one;
        tt.localPosition = Vector3.zero;

        UIHelper.AddButton(closeButton, ClosePressed);

        foreach (Pop_HelpOverlayPage c in pages)
        {
            if (c.screenID == screen)
            {
                c.gameObject.SetActive(true);
            }
            else
            {
                Destroy(c.gameObject);
            }
        }

        // Re-runs scene text replacement so text on the newly created page is localised.
        Localization_SceneAutoReplacer.Inst().ReplaceAllText_NoStore();
    }

    private void ClosePressed(GameObject go)
    {
        Object.Destroy(gameObject);
    }
}
