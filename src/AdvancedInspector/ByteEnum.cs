namespace AdvancedInspector
{
  /// <summary>
  /// Stored in one byte, so its values run from 0 to 255.
  /// </summary>
  public enum ByteEnum : byte
  {
    Low = 0,
    Middle = 128,
    High = 255
  }
}
