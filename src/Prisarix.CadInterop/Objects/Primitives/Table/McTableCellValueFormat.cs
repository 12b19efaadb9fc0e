using JetBrains.Annotations;
namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Immutable snapshot of the table-cell value format.
/// </summary>
/// <param name="Type"> The cell value type. </param>
/// <param name="Precision"> The decimal precision. </param>
/// <param name="ShowTrailingZeros"> Whether trailing zeros are shown. </param>
[PublicAPI]
public sealed record McTableCellValueFormat(McTableCellValueType Type, McTableCellPrecision Precision, bool ShowTrailingZeros);
