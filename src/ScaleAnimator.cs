/*
 * Pulses scale around its starting value by scaler times a sine of real time, so with scaler 0.1
 * each axis swings by 0.1 either way, even while timeScale is 0.
 */
using UnityEngine;

public sealed class ScaleAnimator : MonoBehaviour
{
    [SerializeField]
    private float speed;

    [SerializeField]
    private float scaler;

    private Vector3 initialScale;

    private void Start()
    {
        initialScale = transform.localScale;
    }

    private void Update()
    {
        float s = Mathf.Sin(Time.realtimeSinceStartup * speed) * scaler;
        Vector3 pos = initialScale + new Vector3(s, s, s);
        transform.localScale = pos;
    }
}
