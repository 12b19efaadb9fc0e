using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Inclusive (row × column) rectangle of table cells.
/// </summary>
/// <remarks>
/// Indices are table-relative (0-based).
/// </remarks>
[PublicAPI]
public readonly struct McTableCellRange
{
  /// <summary>Initializes a new range.</summary>
  /// <param name="firstColumn">0-based first column index, inclusive.</param>
  /// <param name="firstRow">0-based first row index, inclusive.</param>
  /// <param name="lastColumn">0-based last column index, inclusive.</param>
  /// <param name="lastRow">0-based last row index, inclusive.</param>
  public McTableCellRange(int firstColumn, int firstRow, int lastColumn, int lastRow)
  {
    FirstColumn = firstColumn;
    FirstRow = firstRow;
    LastColumn = lastColumn;
    LastRow = lastRow;
  }

  /// <summary>First column index (inclusive, 0-based).</summary>
  public int FirstColumn { get; }

  /// <summary>First row index (inclusive, 0-based).</summary>
  public int FirstRow { get; }

  /// <summary>Last column index (inclusive, 0-based).</summary>
  public int LastColumn { get; }

  /// <summary>Last row index (inclusive, 0-based).</summary>
  public int LastRow { get; }
}
