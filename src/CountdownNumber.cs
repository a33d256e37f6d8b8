/*
 * Pops a countdown number in from zero scale over 0.6 seconds along an Inspector curve. Field
 * state steps 0 (hidden at zero scale), 1 (growing) and 2 (done).
 */
using UnityEngine;
using UnityEngine.Serialization;
using DG.Tweening;

public sealed class CountdownNumber : MonoBehaviour
{
    [SerializeField] AnimationCurve scaleCurve;
    [SerializeField] SpriteRenderer spriteRenderer;

    float timer;
    float timerMax;
    int state;

    void Awake()
    {
        transform.localScale = Vector3.zero;
        state = 0;
    }

    /// <summary>
    /// Only toggles the sprite's visibility. The scale animation carries on regardless.
    /// </summary>
    public void Show(bool show)
    {
        spriteRenderer.enabled = show;
    }

    public void StartFromController()
    {
        state = 1;

        timer = 0;
        timerMax = 0.6f;
    }

    void Update()
    {
        if (state == 1)
        {
            timer += Time.deltaTime;

            if (timer >= timerMax)
            {
                // Clamping the timer makes the final frame use the curve at exactly 1, so the
                // number settles on the curve's end value.
                timer = timerMax;
                state = 2;
            }

            // go from 0 to 1 over 0.6s, shaped by the curve
            float scale = TNUtils.ScaleTo(0, 1, 0, timerMax, timer);
            scale = scaleCurve.Evaluate(scale);

            transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
