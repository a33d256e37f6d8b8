using TMPro;
using UnityEngine;

/// <summary>
/// The in-game coin counter: the coins owned when the round began plus those collected in it.
/// </summary>
public class HUD_Bingo : MonoBehaviour, IInitForLevel
{
    [SerializeField] TextMeshPro cashText;

    private int cashAtLevelStart;

    /// <summary>
    /// The round's coins join the save only when it completes, so the start amount is kept apart.
    /// </summary>
    public void InitForLevel()
    {
        cashAtLevelStart = GameVars.GetCash();
    }

    void Update()
    {
        cashText.text = (cashAtLevelStart + LevelController_Bingo.Inst().levelCash).ToString();
    }
}
