/*
 * Moves this object by a scaled copy of how far otherObject has moved since Start, on the chosen
 * axes only.
 */
using UnityEngine;

public class UI_Parallaxer : MonoBehaviour
{
    [SerializeField] private bool xAxis;
    [SerializeField] private bool yAxis;

    [SerializeField] private float scaler;
    
    [SerializeField] private GameObject otherObject;

    private float origX;
    private float otherOrigX;
    
    private float origY;
    private float otherOrigY;

    void Start()
    {
        origX = transform.position.x;
        otherOrigX = otherObject.transform.position.x;
        
        origY = transform.position.y;
        otherOrigY = otherObject.transform.position.y;
    }

    void Update()
    {
        // Offsets are measured from the positions captured in Start; e.g. with scaler 0.5,
        // otherObject 100 units right of its start puts this object 50 units right of its own
        // start.
        float otherX = otherObject.transform.position.x - otherOrigX;
        float otherY = otherObject.transform.position.y - otherOrigY;
        
        if (xAxis)
            otherX *= scaler;

        if (yAxis)
            otherY *= scaler;
        
        // An axis that is switched off keeps this object's current value.
        Vector3 leftPos = transform.position;
        if (xAxis)
            leftPos.x = origX + otherX;

        if (yAxis)
            leftPos.y = origY + otherY;

        transform.position = leftPos;
    }
}
