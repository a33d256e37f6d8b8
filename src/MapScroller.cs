/*
 * Scrolls this object upward at scrollSpeed units per second and, once local y passes 2200, wraps
 * it back to -2500 at its starting x.
 */
using UnityEngine;

public sealed class MapScroller : MonoBehaviour
{
    [SerializeField]
    private float scrollSpeed;

    private float initialXPos;

    public RectTransform panelRectTransform;

    private void Start()
    {
        initialXPos = transform.localPosition.x;
    }

    private void Update()
    {
        transform.localPosition += Time.deltaTime * scrollSpeed * Vector3.up;

        if (transform.localPosition.y > 2200f)
        {
            transform.localPosition = new Vector3(initialXPos, -2500f, 0);
            // Moving the panel to the last sibling makes it draw over its siblings after each
            // wrap.
            panelRectTransform.SetAsLastSibling();
        }
    }
}
