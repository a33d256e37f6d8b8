using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches screens. Lives across scene loads, so a switch started by a screen outlives it.
/// </summary>
public class GlobalUIController : MonoBehaviour
{
    [SerializeField] GameObject transitionGO;

    private static GlobalUIController instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Loads the screen's scene after delay seconds of game time. With useTransition the transition
    /// cover shows from now until the new scene has loaded.
    /// </summary>
    public static void StartScreen(string screenName, float delay, bool useTransition = false)
    {
        instance.StartCoroutine(instance.StartScreenCR(screenName, delay, useTransition));
    }

    IEnumerator StartScreenCR(string screenName, float delay, bool useTransition)
    {
        transitionGO.SetActive(useTransition);
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(screenName);

        // The load happens at the start of the next frame.
        yield return null;
        transitionGO.SetActive(false);
    }

    /// <summary>
    /// Adds the overlay's scene on top of the current one.
    /// </summary>
    public static void StartOverlayDontCallThisDirectly(string overlayName)
    {
        SceneManager.LoadScene(overlayName, LoadSceneMode.Additive);
    }
}
