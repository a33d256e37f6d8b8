using UnityEngine;

/// <summary>
/// Holds the in-game HUD; Script is the one in the loaded round.
/// </summary>
public class HUDControllerScript : MonoBehaviour
{
    [SerializeField] public HUD_Bingo hud_bingo;

    public static HUDControllerScript Script;

    void Awake()
    {
        Script = this;
    }
}
