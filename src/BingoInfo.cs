/*
 * A component holding a ball index and a bonus list, with an empty initializer.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class BingoInfo : MonoBehaviour
{
  private int currentBallIndex;
  private List<BingoCardNumber> bonusCards;

  public void InitFromController()
  {
  }
}
