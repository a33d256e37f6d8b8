/*
 * Animates an object as a bouncing, spinning ball in local space on each physics step. Gravity
 * lowers the vertical speed by one per step, the side walls reverse horizontal motion and flip the
 * spin direction, and the floor relaunches the ball upward at a random speed between bounce1 and
 * bounce2.
 */
using UnityEngine;

public sealed class BallBouncer : MonoBehaviour
{
    private float bounce1 = 30f;

    private float bounce2 = 60f;

    [SerializeField]
    private float directionX = 1f;

    [SerializeField]
    private float directionY = 2f;

    private int rightWall = 600;

    private int leftWall = -600;

    private int floor = -730;

    private float initialXPos;

    private float initialYPos;

    private Vector3 angle;

    private float spinSpeed;

    private Vector3 pos;

	private void Start()
	{
		if (directionX > 0f)
		{
			spinSpeed = UnityEngine.Random.Range(1, 10);
		}
		else
		{
			spinSpeed = UnityEngine.Random.Range(-1, -10);
		}
	}

	private void FixedUpdate()
	{
		Transform transform = base.transform;
		Vector3 localPosition2 = transform.localPosition;
		angle.z += spinSpeed;
		transform.eulerAngles = angle;
		directionY -= 1f;
		localPosition2 += new Vector3(directionX, directionY, 0f);
		// The wall and floor checks read the position from before this step's move, so the object
		// can pass a bound for one step before it is clamped back onto it.
		if (base.transform.localPosition.x > (float)rightWall)
		{
			localPosition2 = new Vector3(rightWall, localPosition2.y, 0f);
			directionX *= -1f;
			spinSpeed = UnityEngine.Random.Range(-1, -10);
		}
		if (base.transform.localPosition.x < (float)leftWall)
		{
			localPosition2 = new Vector3(leftWall, localPosition2.y, 0f);
			directionX *= -1f;
			spinSpeed = UnityEngine.Random.Range(1, 10);
		}
		if (base.transform.localPosition.y < (float)floor)
		{
			localPosition2 = new Vector3(localPosition2.x, floor, 0f);
			directionY = TNRandom.RandBetweenFloat(bounce1, bounce2);
		}
		base.transform.localPosition = localPosition2;
	}
}
