using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 5 : Change value slider
  /// </summary>
  public class AIExample5_Descriptor : MonoBehaviour
  {
    /// <summary>
    /// Four separate floats; none of them reads or sets another.
    /// </summary>
    public float myFloat;
    public float myFloat2;
    public float myFloat3;
    public float myFloat4;
  }
}
