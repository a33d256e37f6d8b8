using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 27 : Create derived, right click to add to array
  /// </summary>
  public class AIExample27_CreateDerived : MonoBehaviour
  {
    public AIExample_BaseClass[] myField;
    public AIExample_BaseClass[] myNoNameField;

    private void ManuallyAddComponent()
    {
      // myField must already hold at least one slot, or this indexing throws.
      myField[0] = gameObject.AddComponent<AIExample_DerivedClassA>();
      myField[0].Owner = this;
    }
  }
}
