using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Abstract, so fields of this type hold only derived assets such as AIExample_DerivedScriptableC.
  /// </summary>
  public abstract class AIExample_BaseScriptable : ScriptableObject
  {
  }
}
