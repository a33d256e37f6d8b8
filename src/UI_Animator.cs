using System.Collections;
using UnityEngine;

/// <summary>
/// A UI appear animation: the object grows from fromScale to its authored scale after a delay, in
/// unscaled time.
/// </summary>
public class UI_Animator : MonoBehaviour
{
    [SerializeField] float delay;
    [SerializeField] float duration = 0.3f;
    [SerializeField] Vector3 fromScale = Vector3.zero;

    private Vector3 restScale;

    void Awake()
    {
        restScale = transform.localScale;
    }

    /// <summary>
    /// Starts every active UI_Animator on and under the component's object.
    /// </summary>
    public static void StartAllRecursive(Component root)
    {
        foreach (UI_Animator animator in root.GetComponentsInChildren<UI_Animator>())
        {
            animator.StartAnim();
        }
    }

    public void SetStartPose()
    {
        transform.localScale = fromScale;
    }

    /// <summary>
    /// A restart begins again from the start pose.
    /// </summary>
    public void StartAnim()
    {
        StopAllCoroutines();
        StartCoroutine(AnimCR());
    }

    IEnumerator AnimCR()
    {
        SetStartPose();
        for (float t = -delay; t < duration; t += Time.unscaledDeltaTime)
        {
            if (t > 0f)
            {
                transform.localScale = Vector3.Lerp(fromScale, restScale, Mathf.SmoothStep(0f, 1f, t / duration));
            }
            yield return null;
        }
        transform.localScale = restScale;
    }
}
