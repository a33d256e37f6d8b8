/*
 * Handles one cell of a bingo card. InitNumberCardFromController sets its ball number, occupancy
 * and position and clears every marker, and the card then places bonuses on it through the Set and
 * Add methods. A press daubs the cell only when its ball is in the rack and the card still accepts
 * presses. Daubing hides the cell's markers, reports to the level controller and starts the check
 * animation, which the owning card advances each frame along with the powerup fly-in.
 */
using System;
using DG.Tweening;
using UnityEngine;

public sealed class BingoCardNumber : MonoBehaviour
{
  [SerializeField]
  private Sprite[] bingoSprites;
  [SerializeField]
  private SpriteRenderer checkSpriteRenderer;
  [SerializeField]
  private GameObject checkGO;
  [SerializeField]
  private GameObject checkHolderGO;
  [SerializeField]
  private GameObject textSpriteGO;
  [SerializeField]
  private GameObject offLineByOneGO;
  [SerializeField]
  private GameObject keyGO;
  [SerializeField]
  private SpriteRenderer landToken_SPR;
  [SerializeField]
  private SpriteRenderer instantBingo_SPR;
  [SerializeField]
  private SpriteRenderer puzzlePiece_SPR;
  [SerializeField]
  private SpriteRenderer bingo_SPR;
  [SerializeField]
  private SpriteRenderer numberText_SPR;
  [SerializeField]
  private SpriteRenderer powerupBonus_SPR;
  [SerializeField]
  private SpriteRenderer coin_SPR;
  [SerializeField]
  private AnimationCurve checkAnimCurve;
  [SerializeField]
  private AnimationCurve daubMoveVelCurve;
  [SerializeField]
  private float checkTimerMax;
  [SerializeField]
  private float checkAlphaTimerMax;

  private Transform parentTransform;
  private BingoCard holderCard;
  private Mover powerupBonusMover = new Mover();
  public BingoCardNumber.Type type;
  public int cardNumberIndex;
  private float gridX;
  private float gridY;
  private bool isDaubed;
  private bool isBingoMarked;
  public bool isOccupied;
  public bool hasPuzzlePiece;
  private Vector3 daubToPos;
  private Vector3 daubFromPos;
  private float daubMoveTimer;
  private float daubMoveTimerMax;
  private int daubState;
  private float daubTimer;
  private float daubAlphaTimer;
  public bool hasInstantBingo;
  public bool hasLandToken;
  public int powerupBonusType;
  private float origNumberScale;
  public bool hasKey;
  public bool hasCoin;
  private bool fromPowerupPot;
  private int powerupBonusState;

  /// <summary>
  /// origNumberScale is captured here as the size the no-ball wobble returns to. SetDaubed(false)
  /// returns early, so a reset never reports a number to the level controller.
  /// </summary>
  public void InitNumberCardFromController(BingoCard _card, Transform _holder, int _gridX, int _gridY, int _cardIndex, bool _activeSlot)
  {
    holderCard = _card;
    isOccupied = _activeSlot;
    parentTransform = _holder;
    cardNumberIndex = _cardIndex;
    gridX = _gridX;
    gridY = _gridY;
    Transform transform = this.transform;
    transform.parent = parentTransform.transform;
    transform.localScale = Vector3.one;
    float num = 1.5f;
    textSpriteGO.transform.localScale = new Vector3(num, num, 1f);
    if (_activeSlot)
      numberText_SPR.sprite = GlobalDatabase.GetAsset().bingoGlobalDatabase.GetBallTextSprite(cardNumberIndex);
    else
      numberText_SPR.enabled = false;
    puzzlePiece_SPR.enabled = false;
    instantBingo_SPR.enabled = false;
    landToken_SPR.enabled = false;
    coin_SPR.enabled = false;
    hasCoin = false;
    offLineByOneGO.SetActive(false);
    SetHasKey(false);
    SetPowerupBonus(-1);
    daubState = 0;
    SetDaubed(false);
    SetBingoMark(false);
    type = BingoCardNumber.Type.Number;
    origNumberScale = numberText_SPR.transform.localScale.x;
    hasLandToken = false;
    hasInstantBingo = false;
    hasPuzzlePiece = false;
    UpdatePosAndScale();
  }

  public void SetHasCoin(bool active)
  {
    hasCoin = active;
    coin_SPR.enabled = active;
  }

  public void SetHasKey(bool active)
  {
    hasKey = active;
    keyGO.SetActive(active);
  }

  public void SetOffLineByOne(bool active)
  {
    offLineByOneGO.SetActive(active);
  }

  public void AddPuzzlePiece()
  {
    puzzlePiece_SPR.enabled = true;
    hasPuzzlePiece = true;
  }

  private void CollectPuzzlePiece()
  {
    puzzlePiece_SPR.enabled = false;
  }

  /// <summary>
  /// Instant-bingo cells get sprite 0 and line cells get sprite 1. Marking hides the check and the
  /// number, while unmarking only hides the bingo sprite.
  /// </summary>
  public void SetBingoMark(bool _marked)
  {
    isBingoMarked = _marked;
    bingo_SPR.enabled = _marked;
    if (isBingoMarked)
    {
      if (hasInstantBingo)
        bingo_SPR.sprite = bingoSprites[0];
      else
        bingo_SPR.sprite = bingoSprites[1];
      checkSpriteRenderer.enabled = false;
      numberText_SPR.enabled = false;
    }
  }

  public bool IsDaubed()
  {
    return isDaubed;
  }

  /// <summary>
  /// Undaubing only updates the check's visibility and sprite, then returns. Daubing dims the
  /// number to alpha 0.25 and starts the check invisible in animation state 1. It hides the key,
  /// coin, land token, powerup and puzzle piece, fires an instant bingo on the card if the cell has
  /// one, and reports to the level controller last.
  /// </summary>
  public void SetDaubed(bool _isDaubed, bool _fromPowerupPot = false, bool isFreeNumber = false)
  {
    fromPowerupPot = _fromPowerupPot;
    isDaubed = _isDaubed;
    checkGO.SetActive(isDaubed);
    if (type == BingoCardNumber.Type.Number)
    {
      checkSpriteRenderer.sprite = GameVars.bingo.GetDauberSpriteUsingQuest(GameVars.bingo.currentDauber);
      if (isDaubed)
      {
        Color color = numberText_SPR.color;
        color.a = 0.25f;
        numberText_SPR.color = color;
      }
    }
    if (!isDaubed)
      return;
    Color color1 = checkSpriteRenderer.color;
    color1.a = 0.0f;
    checkSpriteRenderer.color = color1;
    daubState = 1;
    daubTimer = 0.0f;
    daubAlphaTimer = 0.0f;
    daubMoveTimer = 0.0f;
    daubMoveTimerMax = 0.5f;
    SetOffLineByOne(false);
    keyGO.SetActive(false);
    coin_SPR.enabled = false;
    if (hasInstantBingo)
    {
      SetBingoMark(true);
      if ((UnityEngine.Object) holderCard != (UnityEngine.Object) null)
        holderCard.GetInstantBingo();
    }
    if (hasLandToken)
      landToken_SPR.enabled = false;
    powerupBonus_SPR.enabled = false;
    CollectPuzzlePiece();
    LevelController_Bingo.Inst().GetNumber(this, isFreeNumber);
  }

  public void AddLandToken()
  {
    landToken_SPR.enabled = true;
    hasLandToken = true;
  }

  public void SetInstantBingo()
  {
    instantBingo_SPR.enabled = true;
    hasInstantBingo = true;
  }

  /// <summary>
  /// A value of -1 clears the powerup. Any other type shows its board sprite, initialises the mover
  /// with the powerup holder's position and the sprite's current one, and puts the sprite at the
  /// mover's position. State 1 makes UpdatePowerupBonus follow the mover until it reports finished,
  /// which sets state 2.
  /// </summary>
  public void SetPowerupBonus(int _bonusType)
  {
    powerupBonusType = _bonusType;
    if (powerupBonusType == -1)
    {
      powerupBonus_SPR.enabled = false;
    }
    else
    {
      powerupBonus_SPR.enabled = true;
      PowerupDatabase powerupDatabase = GlobalDatabase.GetAsset().powerupDatabase;
      powerupBonus_SPR.sprite = powerupDatabase.GetItem(powerupBonusType).GetGameBoardSprite();
      powerupBonusMover.Init(LevelController_Bingo.Inst().powerupHolder.transform.position, powerupBonus_SPR.transform.position, 0.25f);
      powerupBonus_SPR.transform.position = powerupBonusMover.GetPos();
      powerupBonusState = 1;
    }
  }

  private void UpdatePowerupBonus(float dt)
  {
    if (powerupBonusState != 1)
      return;
    powerupBonusMover.UpdateFromController(dt);
    powerupBonus_SPR.transform.position = powerupBonusMover.GetPos();
    if (!powerupBonusMover.HasFinished())
      return;
    powerupBonusState = 2;
  }

  /// <summary>
  /// X grows to 1.35 times the original scale over 0.15 and shrinks back over 0.15, while Y takes
  /// 0.225 each way. The two axes drift out of step into a wobble; with a scale of 1, both peak at
  /// 1.35.
  /// </summary>
  private void StartClickedNoBallAnim()
  {
    var xSequence = DOTween.Sequence();
    var ySequence = DOTween.Sequence();
    float num1 = origNumberScale * 1.35f;
    float num2 = 0.15f;
    float num3 = 0.075f;

    xSequence.Append(numberText_SPR.transform.DOScaleX(num1, num2));
    xSequence.Append(numberText_SPR.transform.DOScaleX(origNumberScale, num2));
    ySequence.Append(numberText_SPR.transform.DOScaleY(num1, num2 + num3));
    ySequence.Append(numberText_SPR.transform.DOScaleY(origNumberScale, num2 + num3));
  }

  /// <summary>
  /// Runs only in daub state 1. The check holder scales along checkAnimCurve over checkTimerMax;
  /// reaching that time switches to state 2 and spawns the key particle effect at the cell once.
  /// The check also moves over 0.5 from the powerup holder when daubed from the pot (otherwise
  /// start and end coincide) and fades in over checkAlphaTimerMax. Both freeze where they are once
  /// state 1 ends.
  /// </summary>
  public void UpdateFromController(float dt)
  {
    UpdatePowerupBonus(dt);
    if (daubState != 1)
      return;
    daubTimer += dt;
    if ((double) daubTimer >= (double) checkTimerMax)
    {
      daubTimer = checkTimerMax;
      daubState = 2;
      GameObject gameObject = Instantiate(LevelController_Bingo.Inst().keyParticleSystem);
      gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
      Vector3 position = this.transform.position;
      position.z = 0.0f;
      gameObject.transform.position = position;
    }
    float percent1 = TNUtils.ScaleTo(0.0f, 1f, 0.0f, checkTimerMax, daubTimer);
    float num = checkAnimCurve.Evaluate(percent1);
    checkHolderGO.transform.localScale = new Vector3(num, num, 1f);
    daubMoveTimer += dt;
    if ((double) daubMoveTimer >= (double) daubMoveTimerMax)
      daubMoveTimer = daubMoveTimerMax;
    float percent2 = TNUtils.ScaleTo(0.0f, 1f, 0.0f, daubMoveTimerMax, daubMoveTimer);
    float time = daubMoveVelCurve.Evaluate(percent2);
    daubToPos = this.transform.position;
    daubFromPos = daubToPos;
    if (fromPowerupPot)
      daubFromPos = LevelController_Bingo.Inst().powerupHolder.transform.position;
    daubToPos.z = 0.0f;
    daubFromPos.z = 0.0f;
    checkHolderGO.transform.position = Vector3.Lerp(daubFromPos, daubToPos, time);
    daubAlphaTimer += dt;
    if ((double) daubAlphaTimer >= (double) checkAlphaTimerMax)
      daubAlphaTimer = checkAlphaTimerMax;
    Color color = checkSpriteRenderer.color;
    color.a = TNUtils.ScaleTo(0.0f, 1f, 0.0f, checkAlphaTimerMax, daubAlphaTimer);
    checkSpriteRenderer.color = color;
  }

  /// <summary>
  /// Unity calls this when the cell's collider is clicked.
  /// </summary>
  private void OnMouseDown()
  {
    DoPress();
  }

  /// <summary>
  /// Cells that are already daubed, and cards at their bingo limit, ignore presses. A drawn ball
  /// daubs the cell; an undrawn one makes it wobble unless dontPressEmpty is set.
  /// </summary>
  public void DoPress(bool dontPressEmpty = false)
  {
    if (isDaubed || !holderCard.CanPressNumber())
      return;
    if (LevelController_Bingo.Inst().ballsHolder.IsInRack(cardNumberIndex))
      SetDaubed(true);
    else
    {
      if (dontPressEmpty)
        return;
      StartClickedNoBallAnim();
    }
  }

  /// <summary>
  /// Layout is read from the level's first card, not holderCard. With gridOffsetX -2, spacingX 1
  /// and gridX 3, the cell sits at x = 1, with z at 0.1.
  /// </summary>
  private void UpdatePosAndScale()
  {
    BingoCard bingoCard = LevelController_Bingo.Inst().bingoCards[0];
    if (type != BingoCardNumber.Type.Number)
      return;
    float cardNumberScale = bingoCard.cardNumberScale;
    Transform transform = this.transform;
    transform.localScale = new Vector3(cardNumberScale, cardNumberScale, cardNumberScale);
    transform.localPosition = new Vector3(bingoCard.gridOffsetX + gridX * bingoCard.spacingX, bingoCard.gridOffsetY + gridY * bingoCard.spacingY, 0.1f);
  }

  public enum Type
  {
    Number,
  }
}
