/*
 * Moves a button down on press and up on release by tweening its local Y position. The tween
 * targets either itself or a linked transform.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public sealed class ButtonAnimatorGame : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] Transform optionalLinkedTransform;

    Transform t;
    void Awake()
    {
        if (optionalLinkedTransform == null)
        {
            t = transform;
            return;
        }
        t = optionalLinkedTransform;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Both targets are absolute local Y values (+5 and -5), not offsets from where the button
        // started.
        t.DOLocalMoveY(5.0f, 0.1f).SetEase(Ease.InOutBack);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        t.DOLocalMoveY(-5.0f, 0.1f).SetEase(Ease.InOutBack);
    }
}
