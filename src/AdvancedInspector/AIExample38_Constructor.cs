/*
 * Keeps a serializable array of objects that have no parameterless constructor and can only be
 * built by passing text.
 */
using System;
using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 38: Use a custom constructor
  /// </summary>
  public class AIExample38_Constructor : MonoBehaviour
  {
    [Serializable]
    public class CustomConstructor
    {
      public CustomConstructor(string text) 
      {
        value = text;
      }
      public string value;
    }

    public CustomConstructor[] constructors;

    /// <summary>
    /// Each call builds a separate new instance and leaves the array unchanged.
    /// </summary>
    public CustomConstructor InvokeConstructor()
    {
      return new CustomConstructor("This was added in a constructor");
    }
  }
}
