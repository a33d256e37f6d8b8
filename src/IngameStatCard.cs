using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// One stat card: its count, and a pulse when the count rises.
/// </summary>
public class IngameStatCard : MonoBehaviour
{
    [SerializeField] TextMeshPro amountText;
    [SerializeField] float pulseScale = 1.3f;
    [SerializeField] float pulseTime = 0.12f;

    private float restScale;
    private Sequence pulse;

    void Awake()
    {
        restScale = transform.localScale.x;
    }

    public void SetAmount(int amount)
    {
        amountText.text = amount.ToString();
    }

    /// <summary>
    /// A new pulse replaces one still running, starting again from the resting scale.
    /// </summary>
    public void StartEffect()
    {
        if (pulse != null)
        {
            pulse.Kill();
        }
        transform.localScale = Vector3.one * restScale;

        pulse = DOTween.Sequence();
        pulse.Append(transform.DOScale(restScale * pulseScale, pulseTime));
        pulse.Append(transform.DOScale(restScale, pulseTime));
    }
}
