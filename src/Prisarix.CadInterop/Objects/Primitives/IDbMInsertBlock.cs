/*
 * Declares a block reference repeated in a grid, set by its column and row counts and the spacing
 * between them.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbMInsertBlock : IDbBlockReference
{
    ushort Columns { get; set; }

    ushort Rows { get; set; }

    double ColumnSpacing { get; set; }

    double RowSpacing { get; set; }
}
