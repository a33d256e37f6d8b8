/*
 * Holds three public floats for inspection. The first two are also exposed through properties that
 * read and write those same fields directly.
 */
using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 24 : Display in Tabs
  /// </summary>
  public class AIExample24_Tabs : MonoBehaviour
  {
    public float myFirstField;
    public float MyFirstProperty { get { return myFirstField; } set { myFirstField = value; } }
    public float mySecondField;
    public float MySecondProperty { get { return mySecondField; } set { mySecondField = value; } }
    public float myThirdField;
  }
}
