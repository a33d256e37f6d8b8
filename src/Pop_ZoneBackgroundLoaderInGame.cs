/*
 * On start, additively loads the mega bingo overlay in that mode, else zoneBaseName followed by
 * zoneIndex + 1, so zone index 2 loads zoneBaseName3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class Pop_ZoneBackgroundLoaderInGame : MonoBehaviour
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
