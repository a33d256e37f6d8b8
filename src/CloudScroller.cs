/*
 * Scrolls a cloud upward in local space and wraps it from above y 900 back to y -850 at its
 * starting x, with z reset to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class CloudScroller : MonoBehaviour
{
    [SerializeField] float scrollSpeed;

    float initialXPos;

    void Start()
    {
        initialXPos = transform.localPosition.x;
    }

    void Update()
    {
        // Moves scrollSpeed units per second, independent of frame rate.
        transform.localPosition += Time.deltaTime * scrollSpeed * Vector3.up;
        if (transform.localPosition.y > 900)
        {
            transform.localPosition = new Vector3(initialXPos, -850, 0);
        }
    }
}
