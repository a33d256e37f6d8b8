/*
 * Adjusts an orthographic camera's size until a marker object sits on the left edge of the
 * viewport (viewport x = 0), then clamps the size to a set range. The fit runs at start and again
 * whenever the screen width or height changes.
 */
using UnityEngine;

public sealed class CameraSizeBodger : MonoBehaviour
{
    [SerializeField] Camera cam;
    [SerializeField] CameraSizeBodgerObject testObject;
    [SerializeField] float minCamSize;
    [SerializeField] float maxCamSize;

    int oldCScreenWidth;
    int oldCScreenHeight;

    void Retest()
    {
        DoTest();
    }

    void Start()
    {
        oldCScreenWidth = Screen.width;
        oldCScreenHeight = Screen.height;
        DoTest();
    }

    void Update()
    {
        // Only a change in screen size triggers a new fit, so a change to the camera in between
        // does not.
        if (oldCScreenWidth != Screen.width || oldCScreenHeight != Screen.height)
        {
            oldCScreenWidth = Screen.width;
            oldCScreenHeight = Screen.height;
            DoTest();
        }
    }
    
    void DoTest()
    {
        var t = cam.WorldToViewportPoint(testObject.transform.position);

        float realX = 0;
        float size = 0.01f;

        int itter = 0;
        bool oneItterAfterWentOverOrIn = false;
        // Moves the size by 0.01 per pass, up to 1000 passes, so the size can change by at most 10
        // units. The loop always makes all 1000 passes, but after the crossing the later passes do
        // nothing.
        do
        {
            if (oneItterAfterWentOverOrIn == false)
            {
                var v = cam.WorldToViewportPoint(testObject.transform.position);
                float x = v.x;
                realX = x;
                // The marker is left of the view, so widening the view pulls it inward. Crossing
                // to x >= 0 ends the search.
                if (realX < 0)
                {
                    cam.orthographicSize += size;

                    realX = cam.WorldToViewportPoint(testObject.transform.position).x;
                    if (realX >= 0)
                    {
                        oneItterAfterWentOverOrIn = true;
                    }
                }
                else if (realX > 0)
                {
                    // The marker is inside the view, so narrowing the view pushes it toward the
                    // edge until x <= 0.
                    cam.orthographicSize -= size;

                    realX = cam.WorldToViewportPoint(testObject.transform.position).x;
                    if (realX <= 0)
                    {
                        oneItterAfterWentOverOrIn = true;
                    }
                }
                else
                {
                    oneItterAfterWentOverOrIn = true;
                }
            }

            itter++;
        } while (itter < 1000);

        // The clamp is applied last, so it can leave the marker away from the edge.
        if (cam.orthographicSize < minCamSize) { cam.orthographicSize = minCamSize; }
        if (cam.orthographicSize > maxCamSize) { cam.orthographicSize = maxCamSize; }
    }
}
