/*
 * Named data table in the drawing database that is also drawable. Columns carry a CellType and a
 * name. Rows are arrays of IDbDataCell, and single cells are read and written by row and column
 * index. Logical row and column counts are read-only, while physical-size and grow-size values for
 * rows and columns can be set.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.DataTable
{
    [PublicAPI]
    public interface IDbDataTable : ICadDbObject, IGiDrawable
    {
        uint NumColumns { get; }

        uint NumRows { get; }

        /// <summary>
        /// These sizing values are writable, unlike NumRows and NumColumns, which have no setter on
        /// this interface.
        /// </summary>
        uint NumRowsPhysicalSize { get; set; }

        uint NumRowsGrowSize { get; set; }

        uint NumColsPhysicalSize { get; set; }

        uint NumColsGrowSize { get; set; }

        [NotNull]
        string TableName { get; set; }

        /// <summary>
        /// GetColumnAt, GetRowAt and GetCellAt are all annotated to return non-null results.
        /// </summary>
        [NotNull]
        IDbDataColumn GetColumnAt(uint index);

        void AppendColumn(CellType type, [NotNull] string name);

        void InsertColumnAt(uint index, CellType type, [NotNull] string name);

        void RemoveColumnAt(uint index);

        [NotNull]
        IDbDataCell[] GetRowAt(uint index);

        /// <summary>
        /// validate defaults to true on SetRowAt, AppendRow and InsertRowAt.
        /// </summary>
        void SetRowAt(uint index, [NotNull] IDbDataCell[] row, bool validate = true);

        void AppendRow([NotNull] IDbDataCell[] row, bool validate = true);

        void InsertRowAt(uint index, [NotNull] IDbDataCell[] row, bool validate = true);

        void RemoveRowAt(uint index);

        [NotNull]
        IDbDataCell GetCellAt(uint row, uint col);

        void SetCellAt(uint row, uint col, [NotNull] IDbDataCell cell);
    }
}
