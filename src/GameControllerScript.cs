using UnityEngine;

/// <summary>
/// Game-wide pause. A round pauses on Escape; the next Escape resumes it.
/// </summary>
public class GameControllerScript : MonoBehaviour
{
    [SerializeField] GameObject pausedGO;

    private static bool pausedThisFrame;

    /// <summary>
    /// Only the pause stops time, so a stopped clock means paused.
    /// </summary>
    public static bool isPaused
    {
        get { return Time.timeScale == 0f; }
    }

    public static void SetPause(bool pause)
    {
        pausedThisFrame = pause;
        Time.timeScale = pause ? 0f : 1f;
    }

    /// <summary>
    /// Runs after every Update, so the Escape that paused a round in its Update does not also resume
    /// it.
    /// </summary>
    void LateUpdate()
    {
        if (isPaused && !pausedThisFrame && Input.GetKeyDown(KeyCode.Escape))
        {
            SetPause(false);
        }
        pausedThisFrame = false;
        pausedGO.SetActiveCached(isPaused);
    }
}
