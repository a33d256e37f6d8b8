using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 20 : Display a range value
  /// </summary>
  public class AIExample20_RangeValue : MonoBehaviour
  {
    public float myField;
    /// <summary>
    /// Reads and writes myField, so both members always show one value.
    /// </summary>
    public float MyProperty { get { return myField; } set { myField = value; } }
    public float unityRange;
  }
}
