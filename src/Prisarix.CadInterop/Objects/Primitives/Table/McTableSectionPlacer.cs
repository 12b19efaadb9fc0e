using JetBrains.Annotations;

using System.Text;

using Guard;


namespace Prisarix.CadInterop.Objects.Primitives.Table;


/// <summary>
///   Works out which rows of the new table every section of the snapshot is rebuilt into.
/// </summary>
/// <remarks>
///   <para>
///     Every step that carries a section takes the next run of adjacent rows of one kind of the table, in order.
///   </para>
///   <para>
///     A run of a section other than the data rows may hold one row more than the section was added with: the service row.
///   </para>
/// </remarks>

internal static class McTableSectionPlacer
{
    /// <summary>
    ///   Works out the rows every section of the snapshot is rebuilt into.
    /// </summary>
    /// <param name="steps">     The steps the table is built by. </param>
    /// <param name="rowKinds">  The types of the rows the table holds, <c>0</c> is the top row. </param>
    /// <returns>
    ///   The rows every section of the snapshot is rebuilt into, in the order of the sections.
    /// </returns>
    /// <exception cref="System.InvalidOperationException"> When the sections of the snapshot do not match the runs of the rows of the table. </exception>

    [NotNull]
    [ItemNotNull]
    internal static IReadOnlyList<McTablePlacedSection> Place( [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionStep> steps
                                                             , [NotNull] IReadOnlyList<McTableSectionType> rowKinds )
    {
        ThrowIf.Argument.IsNull( steps );
        ThrowIf.Argument.IsNull( rowKinds );

        // Runs come from the rows the table actually holds, so a service row the library added
        // shows up as one more row in its run.
        IReadOnlyList<Run> runs = RunsOf( rowKinds );
        List<McTablePlacedSection> placed = new List<McTablePlacedSection>( runs.Count );

        foreach ( McTableSectionStep step in steps )

            if ( step.Section is { } section )
            {
                // Every placed section took exactly one run, so the number placed so far is the
                // index of the next free run. Steps without a section, the placeholder, take no
                // run.
                int runIndex = placed.Count;

                // The count is checked first so that more sections than runs throws the mismatch
                // rather than an index out of range.
                if ( runIndex == runs.Count || !RunFitsStep( runs[runIndex], section.Kind, step.RowCount ) )

                    throw MismatchException( steps, runs );

                placed.Add( PlaceInRun( section, runs[runIndex] ) );
            }

        // Fewer sections than runs is a mismatch too: a run left over holds rows that no section
        // is rebuilt into.
        if ( placed.Count != runs.Count )

            throw MismatchException( steps, runs );

        return placed;
    }


    /// <summary>
    ///   Works out the runs of adjacent rows of one kind the rows of the table consist of.
    /// </summary>
    /// <param name="rowKinds"> The types of the rows, <c>0</c> is the top row. </param>
    /// <returns>
    ///   The runs, from the top row of the table to the bottom one, empty when there are no rows.
    /// </returns>

    [NotNull]
    private static IReadOnlyList<Run> RunsOf( [NotNull] IReadOnlyList<McTableSectionType> rowKinds )
    {
        List<Run> runs = new List<Run>();
        int firstRow = 0;

        // The loop goes one past the last row to close the final run, and with no rows it never
        // reads rowKinds. Example: a row of another kind followed by two data rows gives the runs
        // (kind, 0, 1) and (Data, 1, 2).
        for ( int row = 1; row <= rowKinds.Count; row++ )

            if ( row == rowKinds.Count || rowKinds[row] != rowKinds[firstRow] )
            {
                runs.Add( new Run( rowKinds[firstRow], firstRow, row - firstRow ) );
                firstRow = row;
            }

        return runs;
    }


    /// <summary>
    ///   Determines whether this run can take a section of this kind that is added with this number of rows.
    /// </summary>
    /// <param name="run">           The run of the table. </param>
    /// <param name="kind">          The type of the rows of the section. </param>
    /// <param name="rowCountToAdd"> The number of rows the section is added with. </param>
    /// <returns>
    ///     <see langword="true" /> when the kinds match and the run holds the number of rows the section is added with or, for a section other than the data rows, one row more; otherwise
    ///     <see langword="false" />.
    /// </returns>

    private static bool RunFitsStep( Run run, McTableSectionType kind, int rowCountToAdd )
    {
        if ( run.Kind != kind )

            return false;

        // A section other than the data rows may have got a service row added to its run.

        return kind == McTableSectionType.Data ? run.RowCount == rowCountToAdd : run.RowCount == rowCountToAdd || run.RowCount == rowCountToAdd + 1;
    }


    /// <summary>
    ///   Places the rows of this section in this run of its rows in the new table.
    /// </summary>
    /// <param name="section"> The section to place. </param>
    /// <param name="run">     The run of rows of the new table the section is placed in. </param>
    /// <returns>
    ///   The section together with the span of the rows of the new table its contents is rebuilt into.
    /// </returns>

    [NotNull]
    private static McTablePlacedSection PlaceInRun( [NotNull] McTableSectionSnapshot section, Run run )
    {
        int rowCount = section.Rows.Count;
        // A run can be one row shorter than the section when its service row was left out of the
        // step and not added back. Example: a footer of 3 rows in a run of 2 keeps section rows 1
        // and 2 (FirstSectionRow 1) from the run's first row; in a run of 3 it keeps all rows.
        int placedRows = Math.Min( rowCount, run.RowCount );

        // A footer is aligned to the bottom of its run and keeps its last rows, any other section is aligned to the top and keeps its first rows.

        return section.Kind.IsFooter()

                   ? new McTablePlacedSection( section, rowCount - placedRows, placedRows, run.FirstRowAbs + run.RowCount - placedRows )

                   : new McTablePlacedSection( section, 0, placedRows, run.FirstRowAbs );
    }


    /// <summary>
    ///   Creates the exception that reports that the sections of the snapshot do not match the runs of the rows of the table.
    /// </summary>
    /// <param name="steps"> The steps the table is built by. </param>
    /// <param name="runs">  The runs of rows of the table. </param>
    /// <returns>
    ///   The exception.
    /// </returns>

    [NotNull]
    private static InvalidOperationException MismatchException( [NotNull] [ItemNotNull] IReadOnlyList<McTableSectionStep> steps, [NotNull] IReadOnlyList<Run> runs )
    {
        // Only steps with a section are listed, the same ones matched against runs, so the
        // placeholder never appears in the message.
        StringBuilder sections = new StringBuilder();

        foreach ( McTableSectionStep step in steps )

            if ( step.Section is not null )

                sections.Append( sections.Length == 0 ? string.Empty : ", " ).Append( step.Section.Kind ).Append( " x" ).Append( step.RowCount );

        StringBuilder rows = new StringBuilder();

        for ( int index = 0; index < runs.Count; index++ )
        {
            Run run = runs[index];

            rows.Append( rows.Length == 0 ? string.Empty : ", " ).Append( run.Kind ).Append( " x" ).Append( run.RowCount );
        }

        return new InvalidOperationException( $"Sections of the snapshot ({sections}) do not match runs of the table ({rows}): " + "a section is given with the rows to add, a run with the rows added." );
    }


    /// <summary>
    ///   Describes a run of adjacent rows of one kind of the new table. A section is placed into one of them.
    /// </summary>

    private readonly struct Run
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="Run" /> structure.
        /// </summary>
        /// <param name="kind">       The type of the rows of the run. </param>
        /// <param name="firstRowAbs"> The index of the first row of the run, <c>0</c> is the top row. </param>
        /// <param name="rowCount">    The number of rows of the run. </param>

        public Run( McTableSectionType kind, int firstRowAbs, int rowCount )
        {
            Kind        = kind;
            FirstRowAbs = firstRowAbs;
            RowCount    = rowCount;
        }


        /// <summary>
        ///   Gets the type of the rows of the run.
        /// </summary>

        public McTableSectionType Kind { get; }


        /// <summary>
        ///   Gets the index of the first row of the run, <c>0</c> is the top row.
        /// </summary>

        public int FirstRowAbs { get; }


        /// <summary>
        ///   Gets the number of rows of the run.
        /// </summary>

        public int RowCount { get; }
    }
}
