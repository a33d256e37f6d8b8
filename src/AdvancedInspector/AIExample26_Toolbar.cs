/*
 * Stores one float, and each call to MyMethod adds one to it.
 */
using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 26 : Toolbar
  /// </summary>
  public class AIExample26_Toolbar : MonoBehaviour
  {
    public float myField;
    public void MyMethod() { myField++; }
  }
}
