/*
 * Keeps a private flag that InspectItem reports and PressMe toggles, so each press flips the
 * reported value.
 */
using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 3 : Property inspection
  /// </summary>
  public class AIExample3_InspectDynamic : MonoBehaviour
  {
    public bool myVariable;
    bool displayItem = true;

    bool InspectItem() { return displayItem; }

    public void PressMe() { displayItem = !displayItem; }
  }
}
