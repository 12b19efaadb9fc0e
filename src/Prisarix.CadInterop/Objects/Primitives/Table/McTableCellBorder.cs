using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Per-side border configuration carried on every <see cref="McTableCellSnapshot"/>.
/// Unset fields are not applied to the cell.
/// </summary>
[PublicAPI]
public sealed record McTableCellBorder(int? Weight, Color? Color);
