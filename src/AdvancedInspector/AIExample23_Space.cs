using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 23 : Add a space between fieds
  /// </summary>
  public class AIExample23_Space : MonoBehaviour
  {
    public float myField;
    /// <summary>
    /// Backed by myField; setting either one changes what both show.
    /// </summary>
    public float MyProperty { get { return myField; } set { myField = value; } }
  }
}
