/*
 * Represents one numbered bingo ball that stays hidden in the bag until it is drawn and then
 * animates in the rack. The holder initialises each ball, calls an InRack_Start method to begin an
 * appear, slide or slide-off animation, and drives every ball through UpdateFromController each
 * frame. Each animation sets timer and timerMax; the update clamps the timer, turns it into a 0 to
 * 1 fraction and applies it to scale and pos, which are then written to the transform.
 */
using UnityEngine;

public sealed class BingoBall : MonoBehaviour
{
	public enum InRackState
	{
		Appearing,
		Static,
		Moving,
		MovingOff,
		MovedOff
	}

	public enum State
	{
		InBag,
		InRack
	}

	public enum Type
	{
		Number
	}

	[SerializeField]
	private float moveOffTime;

	[SerializeField]
	private float moveTime;

	[SerializeField]
	private float revealTime;

	[SerializeField]
	private AnimationCurve revealScaleCurve;

	[SerializeField]
	private Sprite[] BINGO_Sprites;

	[SerializeField]
	private GameObject innerGO;

	[SerializeField]
	private Color ballTextColor_Number;

	[SerializeField]
	private SpriteRenderer letterSPR;

	[SerializeField]
	private SpriteRenderer numberText_SPR;

	[SerializeField]
	private SpriteRenderer ballOverlaySprite;

	[SerializeField]
	private SpriteRenderer ballSprite;

	public InRackState inRackState;

	public State state;

	public Type type;

	private float timerMax;

	private float timer;

	private BingoBallsHolder holder;

	public int ballNumberIndex;

	public int inRackIndex;

	private float scale;

	private Vector3 pos;

	private Vector3 toPos;

	private Vector3 fromPos;

	/// <summary>
	/// Keeps no bag-order state; the call is accepted and has no effect.
	/// </summary>
	public void SetBagOrder(int _inBagIndex)
	{
	}

	public void SetRackOrder(int _inRackIndex)
	{
		inRackIndex = _inRackIndex;
	}

	public void SetInBag(int _inBagIndex)
	{
		state = State.InBag;
		base.gameObject.SetActive(false);
	}

	public void SetInRack(int _inRackIndex)
	{
		inRackIndex = _inRackIndex;
		state = State.InRack;
		base.gameObject.SetActive(true);
		InRack_StartAppear();
	}

	/// <summary>
	/// Parents the ball under the holder and sets its number sprite, tint and letter from the
	/// number. The letter index is ballNumberIndex / 15, so number 20 shows the second letter
	/// sprite.
	/// </summary>
	public void InitFromController(BingoBallsHolder _holder, int _ballNumberIndex, Type _type)
	{
		type = _type;
		holder = _holder;
		ballNumberIndex = _ballNumberIndex;
		Transform transform = base.transform;
		transform.parent = holder.transform;
		transform.localScale = Vector3.one;
		ChangeType();
		innerGO.SetActiveCached(true);
		SetColumnTint();
		ballSprite.sortingOrder = ballNumberIndex * 4;
		ballOverlaySprite.sortingOrder = ballNumberIndex * 4 + 1;
		numberText_SPR.sortingOrder = ballNumberIndex * 4 + 2;
		letterSPR.sortingOrder = ballNumberIndex * 4 + 3;
		SetSortingOrder(ballNumberIndex);
		ballSprite.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		int num = ballNumberIndex / 15;
		letterSPR.sprite = BINGO_Sprites[num];
	}

	/// <summary>
	/// Gives the four sprites consecutive orders starting at layer * 4 so they stack as background,
	/// overlay, number and letter; layer 5 gives 20 to 23.
	/// </summary>
	private void SetSortingOrder(int layer)
	{
		ballSprite.sortingOrder = layer * 4;
		ballOverlaySprite.sortingOrder = layer * 4 + 1;
		numberText_SPR.sortingOrder = layer * 4 + 2;
		letterSPR.sortingOrder = layer * 4 + 3;
	}

	/// <summary>
	/// The column group size comes from the first card on the level controller, and the tint index
	/// is ballNumberIndex divided by that size.
	/// </summary>
	private void SetColumnTint()
	{
		if (type == Type.Number)
		{
			int num = LevelController_Bingo.Inst().bingoCards[0].numBallNumbersPerColumnGroup;
			int num2 = ballNumberIndex / num;
			ballSprite.sprite = GlobalDatabase.GetAsset().bingoGlobalDatabase.ballPlainBackgroundSprite;
			ballSprite.color = GlobalDatabase.GetAsset().bingoGlobalDatabase.numberBallBackTints[num2];
			ballOverlaySprite.enabled = true;
		}
	}

	public void ChangeType()
	{
		if (type == Type.Number)
		{
			numberText_SPR.sprite = GlobalDatabase.GetAsset().bingoGlobalDatabase.ballTextSprites[ballNumberIndex];
			numberText_SPR.color = ballTextColor_Number;
		}
	}

	/// <summary>
	/// Scale only changes while in the rack, but position is written in every state, so pos must
	/// already hold a sensible value before the first update.
	/// </summary>
	public void UpdateFromController(float dt)
	{
		if (state == State.InRack)
		{
			if (inRackState == InRackState.Appearing)
			{
				timer += dt;
				if (timer >= timerMax)
				{
					timer = timerMax;
				}
				// Maps the timer from 0..timerMax to 0..1, shapes it with the reveal curve, and
				// then scales the result to 0..inRackScale.
				float time = TNUtils.ScaleTo(0f, 1f, 0f, timerMax, timer);
				time = revealScaleCurve.Evaluate(time);
				scale = TNUtils.ScaleTo(0f, holder.inRackScale, 0f, 1f, time);
			}
			else if (inRackState == InRackState.Moving)
			{
				timer += dt;
				if (timer >= timerMax)
				{
					timer = timerMax;
				}
				float time2 = TNUtils.ScaleTo(0f, 1f, 0f, timerMax, timer);
				pos = Vector3.Lerp(fromPos, toPos, time2);
				scale = holder.inRackScale;
			}
			else if (inRackState == InRackState.MovingOff)
			{
				timer += dt;
				if (timer >= timerMax)
				{
					timer = timerMax;
					innerGO.SetActive(false);
					inRackState = InRackState.MovedOff;
				}
				float time3 = TNUtils.ScaleTo(0f, 1f, 0f, timerMax, timer);
				// Scale shrinks from inRackScale to zero while the ball slides 0.2 units to the
				// right.
				scale = TNUtils.ScaleTo(holder.inRackScale, 0f, 0f, 1f, time3);
				time3 = TNUtils.ScaleTo(0f, 1f, 0f, timerMax, timer);
				pos = Vector3.Lerp(fromPos, toPos, time3);
			}
			base.transform.localScale = new Vector3(scale, scale, scale);
		}
		base.transform.position = pos;
	}

	/// <summary>
	/// Targets the marker plus inRackOffset times (inRackIndex + 1), so the ball at index 0 moves
	/// one offset away from the marker where new balls appear.
	/// </summary>
	public void InRack_StartMoveAlong()
	{
		fromPos = pos;
		toPos = holder.inRackMarker.position;
		toPos.x += holder.inRackOffset * (float)(inRackIndex + 1);
		inRackState = InRackState.Moving;
		timer = 0f;
		timerMax = moveTime;
		// Order 5 keeps sliding balls behind a newly appearing ball at 10 and in front of balls
		// sliding off at 1.
		SetSortingOrder(5);
	}

	public void InRack_StartMoveOff()
	{
		fromPos = pos;
		toPos = pos;
		toPos.x += 0.2f;
		inRackState = InRackState.MovingOff;
		timer = 0f;
		timerMax = moveOffTime;
		SetSortingOrder(1);
	}

	/// <summary>
	/// Places the ball at the marker with zero scale and the highest sorting order, so it grows in
	/// front of the others.
	/// </summary>
	public void InRack_StartAppear()
	{
		inRackState = InRackState.Appearing;
		pos = holder.inRackMarker.position;
		scale = 0f;
		timer = 0f;
		timerMax = revealTime;
		SetSortingOrder(10);
		base.transform.position = pos;
	}
}
