/*
 * Gives a button press-and-release scale feedback and an optional looping idle highlight (wiggle
 * or pulse), all driven by DOTween. The tweens target either this object or a linked transform,
 * chosen once in Awake. Press scales relative to the scale captured at that point.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public sealed class ButtonAnimator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    [SerializeField] Transform optionalLinkedTransform;
    public enum HighlightMode
    {
        None, WiggleFast, WiggleSlow, ScaleSlow
    }
    [SerializeField] public HighlightMode highlightMode;

    Transform t;
    float originalScale = 1;
    void Awake()
    {
        // With no linked transform set, the button animates itself.
        if (optionalLinkedTransform == null)
        {
            t = transform;
        }
        else
        {
            t = optionalLinkedTransform;
        }
        // Only the x scale is read; it serves as the uniform base for all press tweens.
        originalScale = t.localScale.x;
        SetHighlightMode();
    }

    Sequence s1;

    public void SetHighlightMode()
    {
        // Kills any running highlight first, so calling this again after changing highlightMode
        // never stacks two loops.
        if (s1 != null)
        {
            s1.Kill();
        }
        if (highlightMode == HighlightMode.WiggleFast)
        {
            s1 = DOTween.Sequence();
            // Each wiggle rotates +10 then -10 degrees additively, ending where it began, so the
            // infinite loop does not drift.
            s1.Append(t.DORotate(new Vector3(0, 0, 10), 0.3f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
            s1.Append(t.DORotate(new Vector3(0, 0, -10), 0.3f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
            s1.SetLoops(-1);
        }
        else if (highlightMode == HighlightMode.WiggleSlow)
        {
            s1 = DOTween.Sequence();
            s1.Append(t.DORotate(new Vector3(0, 0, 10), 1.0f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
            s1.Append(t.DORotate(new Vector3(0, 0, -10), 1.0f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
            s1.SetLoops(-1);
        }
        else if (highlightMode == HighlightMode.ScaleSlow)
        {
            s1 = DOTween.Sequence();
            // These targets are absolute scales, not multiples of originalScale.
            s1.Append(t.DOScale(1.05f, 0.5f).SetEase(Ease.Linear));
            s1.Append(t.DOScale(1.00f, 0.5f).SetEase(Ease.Linear));
            s1.SetLoops(-1);
        }
        else if (highlightMode == HighlightMode.None)
        {
            // Snaps the rotation back to zero at once; the looping sequence was killed above.
            t.DORotate(new Vector3(0, 0, 00), 0.0f);
            s1 = null;
        }
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        var s = DOTween.Sequence();
        // A quick squash to 80% and back over 0.2 seconds in total.
        s.Append(t.DOScale(originalScale * 0.8f, 0.1f).SetEase(Ease.InOutQuint));
        s.Append(t.DOScale(originalScale * 1.0f, 0.1f).SetEase(Ease.InOutQuint));
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        t.DOScale(originalScale * 1.0f, 0.1f).SetEase(Ease.InOutBack);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        t.DOScale(originalScale * 1.05f, 0.1f).SetEase(Ease.InOutBack);
    }
}
