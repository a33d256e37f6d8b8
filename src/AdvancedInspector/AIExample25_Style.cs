/*
 * Holds a single float that MyMethod increments by one per call.
 */
using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 25 : Style
  /// </summary>
  public class AIExample25_Style : MonoBehaviour
  {
    public float myField;
    public void MyMethod() { myField++; }
  }
}
