/*
 * A serializable card line, given as grid coordinates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public sealed class BingoLineDef
{
  [SerializeField]
  public string name;
  [SerializeField]
  public List<IntVector2> cells;

  /// <summary>
  /// Shows the name, plus the cell count when cells is set, e.g. "Row 1 (5)".
  /// </summary>
  public override string ToString()
  {
    string str = name;
    if (cells != null)
      str += String.Format(" ({0})", cells.Count);
    return str;
  }
}
