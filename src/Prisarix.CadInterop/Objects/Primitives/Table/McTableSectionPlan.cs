using JetBrains.Annotations;


using Guard;


namespace Prisarix.CadInterop.Objects.Primitives.Table;


/// <summary>
///   The number of data rows the new table is created with and the steps the sections of the snapshot are added to it by.
/// </summary>

internal sealed record McTableSectionPlan( int InitialDataRowCount
                                         , [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionStep> Steps );


/// <summary>
///   Works out the order the sections of the snapshot are given to the new table in and the number of data rows the table is created with.
/// </summary>
/// <remarks>
///   <para>
///     The plan depends on the number of rows every section holds, on its kind, and on whether the boundary row of a header or a footer is a zero-height row without text.
///   </para>
///   <para>
///     When the sections hold no data rows, the table is created with one data row, and a placeholder step is planned before the first footer or, without footers, at the end.
///   </para>
/// </remarks>

internal static class McTableSectionPlanner
{
    /// <summary>
    ///   Works out the order the sections are given to the new table in and the number of data rows the table is created with.
    /// </summary>
    /// <param name="sections">
    ///   The sections of the snapshot, from the top of the table to the bottom one.
    /// </param>
    /// <returns>
    ///   The plan.
    /// </returns>
    /// <exception cref="System.ArgumentException"> When a section has no rows or a section is adjacent to a section of the same kind. </exception>
    /// <exception cref="System.InvalidOperationException"> When a section of one row cannot be rebuilt. </exception>

    [NotNull]
    internal static McTableSectionPlan Plan( [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionSnapshot> sections )
    {
        ThrowIf.Argument.IsNull( sections );

        // Both checks run before the empty case and pass when there are no sections. Every later
        // step relies on each section holding at least one row.
        ThrowIfAnySectionIsEmpty( sections );
        ThrowIfAdjacentSectionsAreOfSameKind( sections );

        if ( sections.Count == 0 )

            // Without sections there is nothing to add and no data row to create.

            return new McTableSectionPlan( 0, Array.Empty<McTableSectionStep>() );

        return PlanAroundDataRows( sections );
    }


    /// <summary>
    ///   Throws the exception when any section of the given sections has no rows.
    /// </summary>
    /// <param name="sections"> The sections. </param>
    /// <exception cref="System.ArgumentException"> When a section has no rows. </exception>

    private static void ThrowIfAnySectionIsEmpty( [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionSnapshot> sections )
    {
        for ( int index = 0; index < sections.Count; index++ )

            if ( sections[index].Rows.Count == 0 )

                throw new ArgumentException( $"Section {index} ({sections[index].Kind}) has no rows.", nameof( sections ) );
    }


    /// <summary>
    ///   Throws the exception when two adjacent sections of the given sections are of one kind.
    /// </summary>
    /// <param name="sections"> The sections. </param>
    /// <exception cref="System.ArgumentException"> When two adjacent sections are of one kind. </exception>

    private static void ThrowIfAdjacentSectionsAreOfSameKind( [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionSnapshot> sections )
    {
        // Two adjacent sections of one kind would fall into one run of the table, so the placer
        // could not tell them apart.
        for ( int index = 1; index < sections.Count; index++ )
        {
            McTableSectionType kind = sections[index].Kind;

            if ( sections[index - 1].Kind == kind )

                throw new ArgumentException( $"Sections {index - 1} and {index} are adjacent and both {kind}, " + "while a section is the whole run of adjacent rows of one kind.", nameof( sections ) );
        }
    }


    /// <summary>
    ///   Works out the order the sections are given to the new table in and the number of data rows the table is created with.
    /// </summary>
    /// <param name="sections"> The sections, at least one. </param>
    /// <returns>
    ///   The plan.
    /// </returns>

    [NotNull]
    private static McTableSectionPlan PlanAroundDataRows( [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionSnapshot> sections )
    {
        int dataRowCount = CountDataRows( sections );
        // Without data rows the table still gets one data row, the placeholder, and the plan has
        // to place it.
        bool hasPlaceholder = dataRowCount == 0;
        // One slot more for a possible placeholder step.
        List<McTableSectionStep> steps = new List<McTableSectionStep>( sections.Count + 1 );

        foreach ( McTableSectionSnapshot section in sections )
        {
            // Without data rows, the placeholder goes before the first footer.

            if ( hasPlaceholder && section.Kind.IsFooter() )
            {
                steps.Add( McTableSectionStep.Placeholder );
                // Cleared so that only one placeholder is added and the one after the loop is
                // skipped.
                hasPlaceholder = false;
            }

            steps.Add( PlanStep( section ) );
        }

        // Without a footer, the placeholder goes last.

        if ( hasPlaceholder )

            steps.Add( McTableSectionStep.Placeholder );

        // Without data rows, the table is created with the single row of the placeholder.

        return new McTableSectionPlan( dataRowCount == 0 ? 1 : dataRowCount, steps );
    }


    /// <summary>
    ///   Returns the number of the data rows of the given sections.
    /// </summary>
    /// <param name="sections"> The sections. </param>
    /// <returns>
    ///   The number of the data rows.
    /// </returns>

    private static int CountDataRows( [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionSnapshot> sections )
    {
        int dataRowCount = 0;

        foreach ( McTableSectionSnapshot section in sections )

            if ( section.Kind == McTableSectionType.Data )

                dataRowCount += section.Rows.Count;

        return dataRowCount;
    }


    /// <summary>
    ///   Works out the step one section is given to the table with.
    /// </summary>
    /// <param name="section"> The section. </param>
    /// <returns>
    ///   The step.
    /// </returns>
    /// <exception cref="System.InvalidOperationException"> When the section cannot be rebuilt. </exception>

    [NotNull]
    private static McTableSectionStep PlanStep( [NotNull] McTableSectionSnapshot section )
    {
        McTableSectionType kind = section.Kind;
        // Never below 1 here, since empty sections were rejected before planning.
        int rowCount = section.Rows.Count;

        if ( kind == McTableSectionType.Data )

            return new McTableSectionStep( section, rowCount );

        // A header of one row keeps its row because HasServiceRow is false for it, so no step is
        // planned with zero rows.
        if ( kind.IsHeader() )
            // A header that ends with its service row is added without it.
            return new McTableSectionStep( section, HasServiceRow( section, rowCount - 1 ) ? rowCount - 1 : rowCount );

        // The boundary row of a footer is its top row. Example: a footer of 3 rows whose row 0 has
        // zero height and no text is added with 2 rows.
        if ( kind.IsFooter() )
            // A footer that starts with its service row is added without it.
            return new McTableSectionStep( section, HasServiceRow( section, 0 ) ? rowCount - 1 : rowCount );

        // Any other section is always added without one row, the service row the library adds to it.

        if ( rowCount == 1 )

            throw new InvalidOperationException( $"{kind} section of a single row cannot be rebuilt: " + "AddSection adds a service row to it at a place the plan does not know." );

        // rowCount is at least 2 here, so the step adds at least one row. Example: a section of 4
        // rows is added with 3, and its run then holds 4 once the library adds the service row.
        return new McTableSectionStep( section, rowCount - 1 );
    }


    /// <summary>
    ///   Returns whether the given row of the section is a service row.
    /// </summary>
    /// <param name="section">     The section. </param>
    /// <param name="boundaryRow">
    ///   The index of the row of the section to check, <c>0</c> is the top row.
    /// </param>
    /// <returns>
    ///     <see langword="true" /> when the row is a service row; otherwise <see langword="false" />.
    /// </returns>

    private static bool HasServiceRow( [NotNull] McTableSectionSnapshot section, int boundaryRow )
    {
        // A section of one row has no service row, and a zero-height row that holds text is not one.

        return section.Rows.Count >= 2 && section.Rows[boundaryRow].Height == 0 && !HasTextInRow( section.Cells, boundaryRow );
    }


    /// <summary>
    ///   Determines whether the cells contain the non-empty text in the row with the given index.
    /// </summary>
    /// <param name="cells"> The cells. </param>
    /// <param name="row">   The index of the row, <c>0</c> is the top row. </param>
    /// <returns>
    ///     <see langword="true" /> when the text in the row is non-empty; otherwise <see langword="false" />.
    /// </returns>

    private static bool HasTextInRow( [NotNull] [ItemNotNull] IReadOnlyList<McTableCellSnapshot> cells, int row )
    {
        // Every cell of the section is scanned, and its Row is compared with a row index within
        // the section. Null and empty text count as no text; whitespace counts as text.
        foreach ( McTableCellSnapshot cell in cells )

            if ( cell.Row == row && !string.IsNullOrEmpty( cell.Text ) )

                return true;

        return false;
    }
}
