/*
 * Additively loads a zone overlay scene on start: the mega bingo scene when that mode is on,
 * otherwise zoneBaseName plus zoneIndex + 1, so index 0 loads zoneBaseName1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class Pop_ZoneBackgroundLoader : MonoBehaviour
{
    [SerializeField]
    private string zoneBaseName;

    [SerializeField]
    private string zoneName_MegaBingo = "ZoneOverlay_MegaBingo";

    private void Start()
    {
        if (GameVars.bingo.isPlayingMegaBingo)
        {
            SceneManager.LoadScene(zoneName_MegaBingo, LoadSceneMode.Additive);
        }
        else
        {
            int zone = GameVars.bingo.saveState.zoneIndex + 1;
            SceneManager.LoadScene(zoneBaseName + zone, LoadSceneMode.Additive);
        }
    }
}
