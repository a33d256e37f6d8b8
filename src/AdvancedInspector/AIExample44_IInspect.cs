/*
 * Implements IInspect by building a new two-element array each time Inspect is read, holding
 * material first and then transform.
 */
using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 44 : Implement IInspect
  /// </summary>
  public class AIExample44_IInspect : MonoBehaviour, IInspect
  {
    public Material material;
    public Transform transform;
    public object[] Inspect 
    { 
      get 
      {
        return new object[] {material, transform};
      } 
    }
  }
}
