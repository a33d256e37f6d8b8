using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 2 : Inspect object component fields
  /// </summary>
  public class AIExample2_Inspect : MonoBehaviour
  {
    public float myField;
    public float showInDebug;
    /// <summary>
    /// Reads and writes myField, so calling MyMethod also raises this value.
    /// </summary>
    public float MyProperty { get { return myField; } set { myField = value; } }
    public void MyMethod() { myField++; }
  }
}
