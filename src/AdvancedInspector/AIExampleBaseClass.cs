/*
 * Defines an abstract component base with one float, and three concrete subclasses that each add
 * one field of their own.
 */
using UnityEngine;

namespace AdvancedInspector
{
  public abstract class AIExample_BaseClass : ComponentMonoBehaviour
  {
    public float myFloat;
  }

  public class AIExample_DerivedClassA : AIExample_BaseClass
  {
    public float myDerivedFloatA;
  }

  public class AIExample_DerivedClassB : AIExample_BaseClass
  {
    public int myDerivedIntB;
  }

  public class AIExample_DerivedClassC : AIExample_BaseClass
  {
    public string myDerivedStringC;
    /// <summary>
    /// Because this field is typed as the base class, an instance of any subclass can be nested
    /// here.
    /// </summary>
    public AIExample_BaseClass subDerived;
  }

  public class AIExample_DerivedScriptableC : AIExample_BaseScriptable
  {
    [SerializeField] private string myDerivedStringC;
    [SerializeField] private AIExample_BaseScriptable subDerived;
  }
}
