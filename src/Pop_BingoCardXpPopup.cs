/*
 * Plays a timed popup: InitFromController fixes the start position and text and schedules
 * destruction after timerMax, and Update samples four curves over the elapsed fraction to move it
 * up, scale its inner object and fade its sprite and text together.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public sealed class Pop_BingoCardXpPopup : MonoBehaviour
{
    [SerializeField]
    private AnimationCurve xScale;

    [SerializeField]
    private AnimationCurve yScale;

    [SerializeField]
    private AnimationCurve yMove;

    [SerializeField]
    private AnimationCurve alpha;

    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private float timerMax;

    [SerializeField]
    private float yMoveMultiplier;

    [SerializeField]
    private float scaleMultiplier;

    [SerializeField]
    private TextMeshPro amountText;

    [SerializeField]
    private GameObject innerGO;

    private float timer;

    private Vector3 originalPos;

    public void InitFromController(int amount)
    {
        // Destruction is timed to the animation length, so the popup disappears as the curves
        // reach their end.
        Destroy(gameObject, timerMax);

        Transform tt = transform;
        Vector3 pos = tt.position;
        pos.z = 0f;
        tt.position = pos;
        originalPos = pos;

        amountText.text = amount.ToString();

        timer = 0f;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer >= timerMax)
        {
            // Holding the timer at timerMax keeps the last frame's curve values until the object
            // is destroyed.
            timer = timerMax;
        }

        float normalisedTime = TNUtils.ScaleTo(0f, 1f, 0f, timerMax, timer);

        Vector3 posOffset = originalPos;
        // The offset is applied to originalPos each frame rather than added to the current
        // position, so movement never accumulates.
        posOffset.y += yMove.Evaluate(normalisedTime) * yMoveMultiplier;
        transform.position = posOffset;

        // Width and height follow separate curves, so the popup can squash and stretch;
        // scaleMultiplier then scales both.
        Vector3 xScaleVector = new Vector3(xScale.Evaluate(normalisedTime), yScale.Evaluate(normalisedTime), 0f);

        innerGO.transform.localScale = xScaleVector * scaleMultiplier;

        float alphaVal = alpha.Evaluate(normalisedTime);
        Color col = spriteRenderer.color;
        col.a = alphaVal;
        spriteRenderer.color = col;

        Color txtCol = amountText.color;
        txtCol.a = alphaVal;
        amountText.color = txtCol;
    }
}
