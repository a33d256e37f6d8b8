using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 40 : Property Attribute
  /// </summary>
  public class AIExample40_PropertyAttribute : MonoBehaviour
  {
    public float example;
    /// <summary>
    /// The array form of example; each element is a separate float.
    /// </summary>
    public float[] examples;
  }
}
