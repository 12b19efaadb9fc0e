using JetBrains.Annotations;

using Guard;



namespace Prisarix.CadInterop.Objects.Primitives.Table;


/// <summary>
///   Adds the queries over the service rows to <see cref="IMcTable" />.
/// </summary>
[PublicAPI]

public static class McTableExtensions
{
    /// <summary>
    ///   Determines whether the row at the given index is a service row, that is, a zero-height row outside the data rows.
    /// </summary>
    /// <param name="table"> The table. </param>
    /// <param name="row">   The index of the row, <c>0</c> is the top row. </param>
    /// <returns>
    ///     <see langword="true" /> when the row is a zero-height row outside the data rows; otherwise <see langword="false" />.
    /// </returns>

    public static bool IsServiceRow( this IMcTable table, int row )
    {
        ThrowIf.Argument.IsNull( table );

        // Both tests are needed: a zero-height data row is not a service row, and a row outside
        // the data rows with any height above zero is not one either.
        return table.GetSectionType( row ) != McTableSectionType.Data && table.GetRowHeight( row ) == 0;
    }
}
