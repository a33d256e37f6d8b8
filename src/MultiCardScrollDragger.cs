/*
 * Declares an empty component with no fields or methods to run.
 */
using UnityEngine;

public sealed class MultiCardScrollDragger : MonoBehaviour
{
}
