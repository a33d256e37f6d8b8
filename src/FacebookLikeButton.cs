/*
 * Logs an analytics event, then opens the Facebook like action when the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class FacebookLikeButton : MonoBehaviour
{
    [SerializeField] Button buttonYes;

    void Start()
    {
        UIHelper.AddButton(buttonYes, YesPressed);
    }

    void YesPressed(GameObject go)
    {
        TNAnalytics.LogEvent("Facebook", "LikePressed", "true");

        TNLinks.DoFacebookLike();
    }
}
