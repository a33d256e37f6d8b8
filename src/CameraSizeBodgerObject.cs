/*
 * An empty marker that tells CameraSizeBodger which object to keep at the viewport edge.
 */
using UnityEngine;

public sealed class CameraSizeBodgerObject : MonoBehaviour
{
    
}
