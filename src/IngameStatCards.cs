using UnityEngine;

/// <summary>
/// The round's running counts. Card slots: 0 lines, 1 keys, 2 coins, 3 puzzle pieces.
/// </summary>
public class IngameStatCards : MonoBehaviour
{
    [SerializeField] public IngameStatCard[] cards;

    void Update()
    {
        LevelController_Bingo level = LevelController_Bingo.Inst();
        cards[0].SetAmount(level.levelLines);
        cards[1].SetAmount(level.levelKeys);
        cards[2].SetAmount(level.levelCash);
        cards[3].SetAmount(level.levelPuzzlePieces);
    }
}
