/*
 * Tags a help page with the screen ID the overlay matches against.
 */
using UnityEngine;

public sealed class Pop_HelpOverlayPage : MonoBehaviour
{
    [SerializeField]
    public HelpScreen screenID;
}
