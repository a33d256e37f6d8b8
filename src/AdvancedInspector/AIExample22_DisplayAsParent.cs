using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 22 : Display an object as its parent
  /// </summary>
  public class AIExample22_DisplayAsParent : MonoBehaviour
  {
    [System.Serializable]
    public class SubObject
    {
      public int testInputField;
    }
    /// <summary>
    /// Each field starts with its own SubObject, so editing one leaves the other alone.
    /// </summary>
    public SubObject myObject = new SubObject();
    public SubObject myObjectWithTitle = new SubObject();
  }
}
