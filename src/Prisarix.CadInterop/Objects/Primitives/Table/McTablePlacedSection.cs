using JetBrains.Annotations;


using Guard;


namespace Prisarix.CadInterop.Objects.Primitives.Table;


/// <summary>
///   Pairs a section of the snapshot with the span of the table's rows its contents is rebuilt into.
/// </summary>

internal sealed record McTablePlacedSection( [NotNull] McTableSectionSnapshot Section
                                           , int FirstSectionRow
                                           , int RowCount
                                           , int FirstRowAbs )
{
    /// <summary>
    ///   Determines whether the given index of the section row is within the span.
    /// </summary>
    /// <param name="sectionRow"> The index of a row of the section, <c>0</c> is the top row of the section. </param>
    /// <returns>
    ///     <see langword="true" /> when the row is within the span; otherwise <see langword="false" />.
    /// </returns>

    public bool IsPlaced( int sectionRow ) { return sectionRow >= FirstSectionRow && sectionRow < FirstSectionRow + RowCount; }


    /// <summary>
    ///   Converts the given index of the section row into the index of the row of the table.
    /// </summary>
    /// <param name="sectionRow">
    ///   The index of a row of the section, in the range from <see cref="FirstSectionRow" /> inclusively and less than <c>FirstSectionRow + </c> <see cref="RowCount" />.
    /// </param>
    /// <returns> The index of the row of the table, <c>0</c> is the top row. </returns>

    public int RowAbsOf( int sectionRow ) { return FirstRowAbs + sectionRow - FirstSectionRow; }
}
