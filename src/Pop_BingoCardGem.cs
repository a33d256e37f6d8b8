/*
 * Slides a gem up into place from 10 units below its placed position over moveOnTime seconds,
 * shaped by speedCurve, then plays its Animation once; InitFromController must run first to record
 * the positions.
 */
using UnityEngine;

public sealed class Pop_BingoCardGem : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve speedCurve;

    [SerializeField]
    private float moveOnTime;

    [SerializeField]
    private Animation anim;

    private Vector3 endPos;
    private Vector3 startPos;
    private float timer;
    private float timerMax;
    private int state;

    public void InitFromController()
    {
        Transform tt = transform;
        endPos = tt.position;
        startPos = endPos + new Vector3(0f, -10f, 0f);
        tt.position = startPos;
        timer = 0f;
        timerMax = moveOnTime;
        state = 0;
    }

    private void Update()
    {
        if (state == 0)
        {
            timer += Time.deltaTime;
            if (timer >= timerMax)
            {
                timer = timerMax;
                // Switching to state 1 ends the movement branch, so the animation starts once and
                // the gem stays at endPos.
                state = 1;
                anim.Play();
            }

            float normalisedTime = TNUtils.ScaleTo(0f, 1f, 0, timerMax, timer);
            normalisedTime = speedCurve.Evaluate(normalisedTime);
            // Vector3.Lerp clamps its fraction, so curve values outside 0 to 1 are held at the
            // endpoints.
            Vector3 pos = Vector3.Lerp(startPos, endPos, normalisedTime);
            transform.position = pos;
        }
    }
}
