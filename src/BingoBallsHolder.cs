/*
 * Owns the 75 numbered balls and the bag and rack lists they pass between. InitFromController
 * creates the balls in number order, shuffles the draw order and fills the bag;
 * RemoveInitialBallsFromBag can then thin the bag of numbers that no card uses. While the level is
 * in play, UpdateFromController counts down a timer, and NextBall draws the front ball from the
 * bag, shifts the rack, places the new ball at the front, checks it on the number board and
 * reports it to the level controller.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class BingoBallsHolder : MonoBehaviour
{
	[SerializeField]
	private BingoBall ballPrefab;

	[SerializeField]
	public Transform inRackMarker;

	[SerializeField]
	public float inRackScale;

	[SerializeField]
	public float inRackOffset;

	public List<BingoBall> ballsInBag;

	public List<BingoBall> ballsInRack;

	public List<BingoBall> balls;

	/// <summary>
	/// Rack positions 0 to 4 stay visible; the ball at position 5 slides off when a new ball
	/// arrives.
	/// </summary>
	private int numVisibleInRack = 5;

	private int numNumberedBalls = 75;

	public float timer;

	public void InitFromController()
	{
		ballsInBag = new List<BingoBall>();
		ballsInRack = new List<BingoBall>();
		InitBalls();
		timer = 0f;
	}

	/// <summary>
	/// Call speed indices -1, 0, 2 and 3 change the database delay by +2, +1, -1 and -2 seconds, so
	/// a base of 4 at index 3 gives 2. Any other index uses the base, and autoplay forces zero so a
	/// ball is drawn on every update.
	/// </summary>
	private float GetTimeForNextBall()
	{
		float num = GlobalDatabase.GetAsset().bingoGlobalDatabase.TimeForNextBall;
		if (GameVars.bingo.saveState.currentCallSpeedIndex == -1)
		{
			num += 2f;
		}
		if (GameVars.bingo.saveState.currentCallSpeedIndex == 0)
		{
			num += 1f;
		}
		if (GameVars.bingo.saveState.currentCallSpeedIndex == 2)
		{
			num -= 1f;
		}
		if (GameVars.bingo.saveState.currentCallSpeedIndex == 3)
		{
			num -= 2f;
		}
		if (LevelController_Bingo.Inst().useAutoPlay)
		{
			num = 0f;
		}
		return num;
	}

	public void AddToBag(BingoBall b)
	{
		ballsInBag.Add(b);
	}

	public void RemoveFromBag(BingoBall b)
	{
		ballsInBag.Remove(b);
	}

	/// <summary>
	/// New balls go to the front, so rack index 0 is always the latest ball.
	/// </summary>
	public void AddToRack(BingoBall b)
	{
		ballsInRack.Insert(0, b);
	}

	/// <summary>
	/// Runs before the new ball is inserted, so each existing ball animates to the slot one past
	/// its current index; balls beyond index 5 get no new animation.
	/// </summary>
	private void UpdateRackBallsBeforeInsert()
	{
		for (int i = 0; i < ballsInRack.Count; i++)
		{
			BingoBall bingoBall = ballsInRack[i];
			if (i < numVisibleInRack)
			{
				bingoBall.InRack_StartMoveAlong();
			}
			else if (i == numVisibleInRack)
			{
				bingoBall.InRack_StartMoveOff();
			}
		}
	}

	public bool IsInRack(int numberIndex)
	{
		foreach (BingoBall item in ballsInRack)
		{
			if (item.ballNumberIndex == numberIndex)
			{
				return true;
			}
		}
		return false;
	}

	public BingoBall FindNumberBall(int ballNumberIndex)
	{
		for (int i = 0; i < balls.Count; i++)
		{
			BingoBall bingoBall = balls[i];
			if (bingoBall.type == BingoBall.Type.Number && bingoBall.ballNumberIndex == ballNumberIndex)
			{
				return bingoBall;
			}
		}
		return null;
	}

	private void SetBagOrderIndices()
	{
		for (int i = 0; i < ballsInBag.Count; i++)
		{
			ballsInBag[i].SetBagOrder(i);
		}
	}

	private void SetRackOrderIndices()
	{
		for (int i = 0; i < ballsInRack.Count; i++)
		{
			ballsInRack[i].SetRackOrder(i);
		}
	}

	/// <summary>
	/// Collects each distinct card number across all cards, skipping duplicates.
	/// </summary>
	private List<int> GetAllNumbersOnCards()
	{
		List<int> list = new List<int>();
		foreach (BingoCard bingoCard in LevelController_Bingo.Inst().bingoCards)
		{
			foreach (BingoCardNumber allNumber in bingoCard.GetAllNumbers())
			{
				int item = allNumber.cardNumberIndex;
				if (!list.Contains(item))
				{
					list.Add(item);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Removes up to BallsRemoved balls, or the lucky charm count when that is active, whose
	/// numbers appear on no card, taking them in bag order. If too few such balls exist, fewer are
	/// removed. Removal happens after the scan so the scan's indices stay valid.
	/// </summary>
	public void RemoveInitialBallsFromBag()
	{
		List<int> allNumbersOnCards = GetAllNumbersOnCards();
		int num = GameVars.bingo.GameplaySettings().BallsRemoved;
		if (GameVars.bingo.IsLuckyCharmActive())
		{
			num = GameVars.bingo.GameplaySettings().BallsRemoved_LuckyCharm;
		}
		int num2 = 0;
		int count = ballsInBag.Count;
		List<BingoBall> list = new List<BingoBall>();
		for (int i = 0; i < count; i++)
		{
			if (num2 >= num)
			{
				continue;
			}
			BingoBall bingoBall = ballsInBag[i];
			int item = bingoBall.ballNumberIndex;
			if (!allNumbersOnCards.Contains(item))
			{
				list.Add(bingoBall);
				num2++;
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			ballsInBag.Remove(list[j]);
		}
	}

	/// <summary>
	/// Balls are created with numbers 0 to 74 so FindNumberBall can locate each one, then added to
	/// the bag in the shuffled order held in list.
	/// </summary>
	private void InitBalls()
	{
		if (balls != null)
		{
			foreach (BingoBall ball in balls)
			{
				UnityEngine.Object.Destroy(ball.gameObject);
			}
		}
		List<int> list = new List<int>();
		for (int i = 0; i < numNumberedBalls; i++)
		{
			list.Add(i);
		}
		TNUtils.Shuffle(list, 2000);
		balls = new List<BingoBall>();
		for (int j = 0; j < list.Count; j++)
		{
			BingoBall bingoBall = UnityEngine.Object.Instantiate(ballPrefab);
			bingoBall.InitFromController(this, j, BingoBall.Type.Number);
			balls.Add(bingoBall);
		}
		for (int k = 0; k < list.Count; k++)
		{
			BingoBall bingoBall2 = FindNumberBall(list[k]);
			bingoBall2.SetInBag(k);
			AddToBag(bingoBall2);
		}
	}

	/// <summary>
	/// Pressing N zeroes the timer so the next in-play update draws a ball at once.
	/// </summary>
	public void Update()
	{
		if (UnityEngine.Input.GetKeyDown(KeyCode.N))
		{
			timer = 0f;
		}
	}

	public void UpdateFromController(float dt)
	{
		LevelController_Bingo levelController_Bingo = LevelController_Bingo.Inst();
		int count = balls.Count;
		for (int i = 0; i < count; i++)
		{
			balls[i].UpdateFromController(dt);
		}
		if (levelController_Bingo.state == LevelController_Bingo.State.InPlay)
		{
			timer -= Time.deltaTime;
			if (timer <= 0f)
			{
				// Adding the delay rather than setting it carries any overshoot into the next
				// interval.
				timer += GetTimeForNextBall();
				NextBall();
			}
		}
	}

	/// <summary>
	/// Each draw also advances powerup time and may grant a bonus. It decrements numBallsRemaining
	/// and sets the level end state once that count reaches zero or below.
	/// </summary>
	private void NextBall()
	{
		LevelController_Bingo levelController_Bingo = LevelController_Bingo.Inst();
		if (levelController_Bingo.state != LevelController_Bingo.State.InPlay || ballsInBag.Count == 0)
		{
			return;
		}
		levelController_Bingo.powerupHolder.AdvanceTime();
		if (levelController_Bingo.powerupHolder.ShouldReleasePowerup(out var powerupIndex))
		{
			levelController_Bingo.GetPowerupBonus(GameVars.bingo.levelPowerups[powerupIndex]);
		}
		levelController_Bingo.numBallsRemaining--;
		BingoBall bingoBall = ballsInBag[0];
		RemoveFromBag(bingoBall);
		SetBagOrderIndices();
		UpdateRackBallsBeforeInsert();
		// SetInRack receives the current rack count, but AddToRack and SetRackOrderIndices then
		// reset this ball's index to 0.
		bingoBall.SetInRack(ballsInRack.Count);
		// The ball number doubles as the board item index.
		LevelController_Bingo.Inst().allNumbersBox.SetItemChecked(bingoBall.ballNumberIndex);
		AddToRack(bingoBall);
		SetRackOrderIndices();
		levelController_Bingo.BallAddedToRack(bingoBall);
		if (levelController_Bingo.numBallsRemaining <= 0)
		{
			levelController_Bingo.SetLevelEndState();
		}
	}
}
