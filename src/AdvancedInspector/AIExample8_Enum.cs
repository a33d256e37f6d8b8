using UnityEngine;

namespace AdvancedInspector
{
  /// <summary>
  /// Example 8 : Inspect enum value
  /// </summary>
  public class AIExample8_Enum : MonoBehaviour
  {
    /// <summary>
    /// All three MyEnum fields share one type but hold independent values.
    /// </summary>
    public MyEnum normalEnum;
    public MyEnum maskedEnum;
    public MyEnum checkboxEnum;
    public ByteEnum byteEnum;
  }
}
