/*
 * Plain helper that interpolates linearly from one point to another over a set time, with z
 * flattened to 0; callers run Init, then call UpdateFromController each frame and read GetPos
 * until HasFinished is true.
 */
using UnityEngine;

public sealed class Mover
{
    private Vector3 fromPos;
    private Vector3 toPos;
    private float timer;
    private float timerMax;
    private Vector3 pos;
    private bool hasFinishedMoving;

    public void Init(Vector3 _from, Vector3 _to, float t)
    {
        fromPos = _from;
        toPos = _to;
        timer = 0f;
        timerMax = t;

        fromPos.z = 0f;
        toPos.z = 0f;

        pos = fromPos;
        hasFinishedMoving = false;
    }

    public void UpdateFromController(float dt)
    {
        timer += dt;
        if (timer >= timerMax)
        {
            // Clamping stops the position overshooting toPos on the final step.
            timer = timerMax;
            hasFinishedMoving = true;
        }

        float normalisedTime = TNUtils.ScaleTo(0f, 1f, 0, timerMax, timer);
        pos = Vector3.Lerp(fromPos, toPos, normalisedTime);
        pos.z = 0;
    }

    public bool HasFinished()
    {
        return hasFinishedMoving;
    }

    public Vector3 GetPos()
    {
        return pos;
    }
}
