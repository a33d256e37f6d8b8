/*
 * Holds a bool, a Camera reference and a displayItem flag that PressMe flips on each call.
 */
using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 39 : Property inspection
  /// </summary>
  public class AIExample39_DynamicStatic : MonoBehaviour
  {
    public bool myVariable;
    public Camera nullField;
    public bool displayItem = true;

    public void PressMe() { displayItem = !displayItem; }
  }
}
