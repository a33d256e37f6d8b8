using System;

namespace AdvancedInspector
{
  /// <summary>
  /// Bit flags, so the masked and checkbox fields of AIExample8_Enum can hold several values.
  /// </summary>
  [Flags]
  public enum MyEnum
  {
    None = 0,
    First = 1,
    Second = 2,
    Third = 4
  }
}
