/*
 * Spins this object around z at 100 degrees per second, starting from its initial Euler angles.
 */
using UnityEngine;

public sealed class RayRotate : MonoBehaviour
{
    private float spinSpeed;
    private Vector3 angle;

    private void Start()
    {
        spinSpeed = 100f;
        angle = transform.eulerAngles;
    }

    private void Update()
    {
        angle.z += Time.deltaTime * spinSpeed;
        transform.eulerAngles = angle;
    }
}
