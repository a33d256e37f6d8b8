/*
 * Builds and runs one bingo card. InitFromController lays out a gridW by gridH grid of
 * BingoCardNumber cells from a seeded shuffle, places keys, coins, puzzle pieces and land tokens
 * on plain occupied cells, and resets the line state. Each frame UpdateFromController checks the
 * configured lines, plays queued bingo popups one at a time, advances every cell's animation and
 * fades the cover flash. Cells are stored row-major, so cell (x, y) lives at y * gridW + x, and
 * lines, queries and the centre lookup all index that one list. Each completed line or instant
 * bingo raises the collected count, which CanPressNumber then checks.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class BingoCard : MonoBehaviour
{
  [SerializeField]
  private SpriteRenderer coverFlash;
  [SerializeField]
  private AnimationCurve pulseAnimCurve;
  [SerializeField]
  private BingoCardNumber cardNumberPrefab;
  [SerializeField]
  public int gridW;
  [SerializeField]
  public int gridH;
  [SerializeField]
  public int numBallNumbersPerColumnGroup;
  [SerializeField]
  public float spacingX;
  [SerializeField]
  public float spacingY;
  [SerializeField]
  public float cardNumberScale;
  [SerializeField]
  public float gridOffsetX;
  [SerializeField]
  public float gridOffsetY;
  [SerializeField]
  private List<BingoLineDef> bingoLines;
  [SerializeField]
  private Card_BingoLinePopup[] bingoPopupPrefabs;

  private List<BingoCardNumber> cardNumbers;
  private List<BingoCardNumber> bonusCards;
  private List<bool> linesComplete;
  private int numBingosCollected;
  private int currentBingoPopupIndex;
  private float pulseTimer;
  private bool doingPulse;
  private Card_BingoLinePopup popup;
  private List<BingoPopupQueue> popupsToPlay = new List<BingoPopupQueue>();

  /// <summary>
  /// Once the collected bingos reach the card's maximum from GameVars, presses on every cell of
  /// this card are refused.
  /// </summary>
  public bool CanPressNumber()
  {
    int maxBingosForCard = GameVars.bingo.GetMaxBingosForCard();
    return numBingosCollected < maxBingosForCard;
  }

  /// <summary>
  /// Each cell decides for itself: one whose ball is in the rack gets daubed, and the others play
  /// the no-ball wobble.
  /// </summary>
  public void PressAllNumbers()
  {
    foreach (BingoCardNumber cardNumber in cardNumbers)
    {
      cardNumber.DoPress(false);
    }
  }

  /// <summary>
  /// Same sweep, but cells whose ball has not been drawn stay silent instead of wobbling.
  /// </summary>
  public void PressAllNumbersDontPressEmpty()
  {
    foreach (BingoCardNumber cardNumber in cardNumbers)
    {
      cardNumber.DoPress(true);
    }
  }

  /// <summary>
  /// Lines are checked first, so a line finished since the last call is queued before the popup
  /// queue is serviced in this call.
  /// </summary>
  public void UpdateFromController(float dt)
  {
    CheckLines();
    UpdatePopupsToPlay();
    UpdateNumbers(dt);
    UpdatePulse(dt);
  }

  private void UpdatePulse(float dt)
  {
    if (!doingPulse)
      return;
    // The flash lasts 0.35 seconds. The timer is mapped to 0..1 for the curve, and once it reaches
    // the end the alpha is forced to 0 so the cover does not stay lit.
    float num = 0.35f;
    pulseTimer += dt;
    if ((double) pulseTimer >= (double) num)
    {
      pulseTimer = num;
      doingPulse = false;
    }
    float time = pulseAnimCurve.Evaluate(TNUtils.ScaleTo(0.0f, 1f, 0.0f, num, pulseTimer));
    if (!doingPulse)
      time = 0.0f;
    coverFlash.color = new Color(1f, 1f, 1f, time);
  }

  public void PulseCard()
  {
    doingPulse = true;
    pulseTimer = 0.0f;
  }

  private void UpdateNumbers(float dt)
  {
    foreach (BingoCardNumber cardNumber in cardNumbers)
      cardNumber.UpdateFromController(dt);
  }

  public int GetNumBingos()
  {
    return numBingosCollected;
  }

  /// <summary>
  /// Keeps one completion flag per entry of bingoLines, so this must run after the lines are set
  /// and before CheckLines indexes the list.
  /// </summary>
  private void InitLines()
  {
    numBingosCollected = 0;
    linesComplete = new List<bool>();
    for (int index = 0; index < bingoLines.Count; ++index)
      linesComplete.Add(false);
  }

  public List<BingoCardNumber> GetAllNumbers()
  {
    return cardNumbers;
  }

  /// <summary>
  /// Candidates for a new bonus are occupied cells other than index 12 (the centre, 2 * 5 + 2 on a
  /// five-wide grid) that carry no puzzle piece, powerup, key or coin. Land tokens and instant
  /// bingos do not exclude a cell.
  /// </summary>
  public List<BingoCardNumber> GetAllOccupiedNumbersWithoutBonusesEtc()
  {
    List<BingoCardNumber> numberList = new List<BingoCardNumber>();
    for (int index = 0; index < cardNumbers.Count; ++index)
    {
      BingoCardNumber cardNumber = cardNumbers[index];
      if (cardNumber.isOccupied && index != 12 && !cardNumber.hasPuzzlePiece && cardNumber.powerupBonusType == -1 && !cardNumber.hasKey && !cardNumber.hasCoin)
        numberList.Add(cardNumber);
    }
    return numberList;
  }

  public BingoCardNumber GetCentreNumber()
  {
    return cardNumbers[12];
  }

  public List<BingoCardNumber> GetAllNonCheckedNumbers()
  {
    List<BingoCardNumber> numberList = new List<BingoCardNumber>();
    for (int index = 0; index < cardNumbers.Count; ++index)
    {
      BingoCardNumber cardNumber = cardNumbers[index];
      if (cardNumber.isOccupied && !cardNumber.IsDaubed())
        numberList.Add(cardNumber);
    }
    return numberList;
  }

  public List<BingoCardNumber> GetAllNonCheckedNumbersWithoutInstantBingos()
  {
    List<BingoCardNumber> numberList = new List<BingoCardNumber>();
    for (int index = 0; index < cardNumbers.Count; ++index)
    {
      BingoCardNumber cardNumber = cardNumbers[index];
      if (cardNumber.isOccupied && !cardNumber.IsDaubed() && !cardNumber.hasInstantBingo)
        numberList.Add(cardNumber);
    }
    return numberList;
  }

  public List<BingoCardNumber> GetAllPotentialPowerupBonusNumbers()
  {
    List<BingoCardNumber> numberList = new List<BingoCardNumber>();
    for (int index = 0; index < cardNumbers.Count; ++index)
    {
      BingoCardNumber cardNumber = cardNumbers[index];
      if (cardNumber.isOccupied && !cardNumber.IsDaubed() && cardNumber.powerupBonusType == -1)
        numberList.Add(cardNumber);
    }
    return numberList;
  }

  /// <summary>
  /// Counts only daubed cells, so an unoccupied cell does not help here, although CheckLines treats
  /// it as filled. A line that is one daub short, such as 4 of 5, has its undaubed cells other than
  /// the centre highlighted. With justCount true, nothing is highlighted.
  /// </summary>
  public void ShowOffByOneLines(bool justCount)
  {
    for (int index1 = 0; index1 < bingoLines.Count; ++index1)
    {
      int num = 0;
      BingoLineDef bingoLine = bingoLines[index1];
      for (int index2 = 0; index2 < bingoLine.cells.Count; ++index2)
      {
        IntVector2 cell = bingoLine.cells[index2];
        if (cardNumbers[cell.y * gridW + cell.x].IsDaubed())
          ++num;
      }
      if (num == bingoLine.cells.Count - 1)
      {
        for (int index2 = 0; index2 < bingoLine.cells.Count; ++index2)
        {
          IntVector2 cell = bingoLine.cells[index2];
          BingoCardNumber cardNumber = cardNumbers[cell.y * gridW + cell.x];
          if ((!cardNumber.IsDaubed() && cardNumber.cardNumberIndex != GetCentreNumber().cardNumberIndex) && !justCount)
            cardNumber.SetOffLineByOne(true);
        }
      }
    }
  }

  /// <summary>
  /// A line completes when each of its cells is daubed or unoccupied. The flag is set first, so
  /// each line pays out one bingo and is never rescanned. For a five-cell line, a count of 5 marks
  /// all five cells and calls StartBingoPopup once.
  /// </summary>
  private void CheckLines()
  {
    for (int index = 0; index < linesComplete.Count; ++index)
    {
      if (!linesComplete[index])
      {
        int num = 0;
        BingoLineDef bingoLine = bingoLines[index];
        for (int index2 = 0; index2 < bingoLine.cells.Count; ++index2)
        {
          IntVector2 cell = bingoLine.cells[index2];
          BingoCardNumber cardNumber = cardNumbers[cell.y * gridW + cell.x];
          if (cardNumber.IsDaubed() || !cardNumber.isOccupied)
            ++num;
        }
        if (num == bingoLine.cells.Count)
        {
          linesComplete[index] = true;
          for (int index2 = 0; index2 < bingoLine.cells.Count; ++index2)
          {
            IntVector2 cell = bingoLine.cells[index2];
            cardNumbers[cell.y * gridW + cell.x].SetBingoMark(true);
          }
          StartBingoPopup();
        }
      }
    }
  }

  /// <summary>
  /// Order matters here. InitCard must build cardNumbers before the bonus steps read it, and each
  /// bonus step excludes cells taken by the earlier ones, so keys get first pick and land tokens
  /// last.
  /// </summary>
  public void InitFromController(int _cardIndex, int _bonusCard, TNSeededRandom randSeed)
  {
    pulseTimer = 0.0f;
    doingPulse = true;
    currentBingoPopupIndex = 0;
    numBingosCollected = 0;
    InitCard(randSeed);
    InitKeys();
    InitCoins();
    InitPuzzlePieces();
    InitLandTokens();
    InitLines();
  }

  /// <summary>
  /// An instant bingo counts and queues a popup the same way a line does, without marking any line.
  /// </summary>
  public void GetInstantBingo()
  {
    StartBingoPopup();
  }

  /// <summary>
  /// Each bingo is queued with its running count, and lastOne is always false here. The level
  /// controller is told about the line at once, before its popup plays.
  /// </summary>
  private void StartBingoPopup()
  {
    ++numBingosCollected;
    BingoPopupQueue bingoPopupQueue = new BingoPopupQueue();
    bingoPopupQueue.numBingosCollected = numBingosCollected;
    bingoPopupQueue.lastOne = false;
    popupsToPlay.Add(bingoPopupQueue);
    LevelController_Bingo.Inst().CollectLine();
  }

  /// <summary>
  /// Plays one popup at a time. While a popup is showing, nothing else starts; a finished one is
  /// destroyed, and the next queued entry starts on a later call. The prefab index is advanced
  /// before use and wraps, so with three prefabs the order is 1, 2, 0, 1. The popup receives the
  /// zero-based bingo number, so the first bingo passes 0.
  /// </summary>
  private void UpdatePopupsToPlay()
  {
    if ((UnityEngine.Object) popup != (UnityEngine.Object) null)
    {
      if (!popup.isComplete)
        return;
      Destroy(popup.gameObject);
      popup = (Card_BingoLinePopup) null;
    }
    else
    {
      if (popupsToPlay == null || popupsToPlay.Count == 0)
        return;
      BingoPopupQueue bingoPopupQueue = popupsToPlay[0];
      popupsToPlay.RemoveAt(0);
      ++currentBingoPopupIndex;
      if (currentBingoPopupIndex >= bingoPopupPrefabs.Length)
        currentBingoPopupIndex = 0;
      popup = Instantiate(bingoPopupPrefabs[currentBingoPopupIndex], this.transform, true);
      Transform transform = popup.transform;
      transform.localScale = Vector3.one;
      transform.localPosition = Vector3.zero;
      popup.InitFromController(bingoPopupQueue.numBingosCollected - 1, bingoPopupQueue.lastOne);
      LevelController_Bingo.Inst().PlayBingoSfx(0);
    }
  }

  /// <summary>
  /// Returns null when no occupied cell carries that ball number.
  /// </summary>
  public BingoCardNumber GetNumberByBallIndex(int ballIndex)
  {
    foreach (BingoCardNumber cardNumber in cardNumbers)
    {
      if (cardNumber.isOccupied && cardNumber.cardNumberIndex == ballIndex)
        return cardNumber;
    }
    return (BingoCardNumber) null;
  }

  private void InitLandTokens()
  {
    // Land tokens are placed only while no later land is unlocked, the current land is below 1,
    // and that land holds fewer than 1000 tokens.
    if (GameVars.bingo.saveState.maxLandUnlocked != 0 || GameVars.bingo.GetCurrentLand() >= 1 || GameVars.bingo.saveState.landTokens[GameVars.bingo.GetCurrentLand()] >= 1000)
      return;
    List<BingoCardNumber> numbersWithoutBonusesEtc = GetAllOccupiedNumbersWithoutBonusesEtc();
    TNUtils.Shuffle(numbersWithoutBonusesEtc, 200);
    // Shuffled candidates are taken from the front, so the count must not exceed the number of
    // candidates.
    for (int index = 0; index < GameVars_Bingo.NumLandTokensPerCard; ++index)
      numbersWithoutBonusesEtc[index].AddLandToken();
  }

  private void InitPuzzlePieces()
  {
    List<BingoCardNumber> numbersWithoutBonusesEtc = GetAllOccupiedNumbersWithoutBonusesEtc();
    TNUtils.Shuffle(numbersWithoutBonusesEtc, 200);
    // The float setting acts as a limit: a value of 2.5 places three pieces, on indices 0, 1 and
    // 2.
    for (int index = 0; (double) index < (double) GameVars.bingo.GameplaySettings().NumPuzzlePiecesPerCard; ++index)
      numbersWithoutBonusesEtc[index].AddPuzzlePiece();
  }

  private void InitCoins()
  {
    List<BingoCardNumber> numbersWithoutBonusesEtc = GetAllOccupiedNumbersWithoutBonusesEtc();
    TNUtils.Shuffle(numbersWithoutBonusesEtc, 200);
    for (int index = 0; (double) index < (double) GameVars.bingo.GameplaySettings().NumCoinsPerCard; ++index)
      numbersWithoutBonusesEtc[index].SetHasCoin(true);
  }

  private void InitKeys()
  {
    List<BingoCardNumber> numbersWithoutBonusesEtc = GetAllOccupiedNumbersWithoutBonusesEtc();
    TNUtils.Shuffle(numbersWithoutBonusesEtc, 200);
    for (int index = 0; (double) index < (double) GameVars.bingo.GameplaySettings().NumKeysPerCard; ++index)
      numbersWithoutBonusesEtc[index].SetHasKey(true);
  }

  private void InitCard(TNSeededRandom randSeed)
  {
    // Rebuilding destroys the previous cells' objects, so a reused card keeps no stale cells.
    if (cardNumbers != null)
    {
      foreach (BingoCardNumber cardNumber in cardNumbers)
        Destroy(cardNumber.gameObject);
    }
    cardNumbers = new List<BingoCardNumber>();
    List<List<int>> intListList = new List<List<int>>();
    int _cardIndex = 0;
    // Each column gets its own block of ball indices. With numBallNumbersPerColumnGroup at 15,
    // column 1 holds 15 to 29, shuffled by the seeded random. Row y takes the y-th entry, so gridH
    // must not exceed the group size.
    for (int index1 = 0; index1 < gridW; ++index1)
    {
      List<int> intList = new List<int>();
      for (int index2 = 0; index2 < numBallNumbersPerColumnGroup; ++index2)
      {
        intList.Add(_cardIndex);
        ++_cardIndex;
      }
      TNUtils.Shuffle(randSeed, intList, 50);
      intListList.Add(intList);
    }
    // Occupancy for each row comes from a five-entry list, which limits gridW to 5. Every entry is
    // true, so every cell is created occupied.
    List<List<bool>> boolListList = new List<List<bool>>();
    for (int index = 0; index < gridH; ++index)
    {
      List<bool> boolList = new List<bool>()
      {
        true,
        true,
        true,
        true,
        true
      };
      TNUtils.Shuffle(randSeed, boolList, 50);
      boolListList.Add(boolList);
    }
    for (int index = 0; index < gridW * gridH; ++index)
      cardNumbers.Add((BingoCardNumber) null);
    for (int index1 = 0; index1 < gridH; ++index1)
    {
      List<bool> boolList = boolListList[index1];
      for (int index2 = 0; index2 < gridW; ++index2)
      {
        int num1 = intListList[index2][index1];
        BingoCardNumber instance = Instantiate(cardNumberPrefab);
        int gridX = index2;
        int gridY = index1;
        int cardIndex = num1;
        int num2 = boolList[index2] ? 1 : 0;
        instance.InitNumberCardFromController(this, transform, gridX, gridY, cardIndex, num2 != 0);
        cardNumbers[index1 * gridW + index2] = instance;
      }
    }
  }

  /// <summary>
  /// A queued popup: the bingo count when it was earned and the lastOne flag handed to the popup.
  /// </summary>
  private sealed class BingoPopupQueue
  {
    public int numBingosCollected;
    public bool lastOne;
  }
}
