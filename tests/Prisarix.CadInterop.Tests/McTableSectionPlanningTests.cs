/*
 * Checks how the table section planner turns section snapshots into rebuild steps, and how the
 * placer lines those steps up with the section kinds of a real table's rows. The tests cover
 * dropped service rows, a placeholder data step and the inputs that Plan and Place refuse.
 */
using Prisarix.CadInterop.Objects.Primitives.Table;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class McTableSectionPlanningTests
{
    /// <summary>
    /// Builds a section with one row per height and no cells or merges; as the first test shows, a
    /// height of 0 marks a service row that Plan drops.
    /// </summary>
    private static McTableSectionSnapshot Section(McTableSectionType kind, params double[] heights) =>
        new(kind, heights.Select(h => new McTableRowSnapshot(h)).ToList(), Array.Empty<McTableCellSnapshot>(), Array.Empty<McTableCellRange>());

    [Fact]
    public void Plan_DropsServiceRows_AndPlacerPutsFootersAtTheBottomOfTheirRun()
    {
        var header = Section(McTableSectionType.Header, 5, 0);
        var data = Section(McTableSectionType.Data, 5, 5, 5);
        var footer = Section(McTableSectionType.Footer, 0, 5);

        var plan = McTableSectionPlanner.Plan(new[] { header, data, footer });

        Assert.Equal(3, plan.InitialDataRowCount);
        // Heights 5,0 then 5,5,5 then 0,5 leave 1, 3 and 1 rows once the zero-height rows are
        // gone.
        Assert.Equal(new[] { 1, 3, 1 }, plan.Steps.Select(s => s.RowCount));

        // The table got a service row after the header and none before the footer.
        var kinds = new[]
        {
            McTableSectionType.Header, McTableSectionType.Header,
            McTableSectionType.Data, McTableSectionType.Data, McTableSectionType.Data,
            McTableSectionType.Footer
        };
        var placed = McTableSectionPlacer.Place(plan.Steps, kinds);

        // The table's header run is two rows long, so the placed header covers both rows from
        // absolute row 0.
        Assert.Equal((0, 2, 0), (placed[0].FirstSectionRow, placed[0].RowCount, placed[0].FirstRowAbs));
        // The footer's service row 0 has no table row, so only section row 1 is placed, on the
        // last absolute row, 5.
        Assert.Equal((1, 1, 5), (placed[2].FirstSectionRow, placed[2].RowCount, placed[2].FirstRowAbs));
        Assert.Equal(5, placed[2].RowAbsOf(1));
        Assert.False(placed[2].IsPlaced(0));
    }

    [Fact]
    public void Plan_WithoutDataRows_PutsThePlaceholderBeforeTheFirstFooter()
    {
        var plan = McTableSectionPlanner.Plan(new[] { Section(McTableSectionType.Header, 5), Section(McTableSectionType.Footer, 5) });

        Assert.Equal(1, plan.InitialDataRowCount);
        // A step without a section, between header and footer, stands in for the single data row.
        Assert.Equal(new[] { false, true, false }, plan.Steps.Select(s => s.Section is null));
    }

    [Fact]
    public void Plan_RefusesSectionsItCannotRebuild()
    {
        // An empty data section and two adjacent data sections are argument errors, while a report
        // header is refused as an invalid operation.
        Assert.Throws<ArgumentException>(() => McTableSectionPlanner.Plan(new[] { Section(McTableSectionType.Data) }));
        Assert.Throws<ArgumentException>(() => McTableSectionPlanner.Plan(
            new[] { Section(McTableSectionType.Data, 5), Section(McTableSectionType.Data, 5) }));
        Assert.Throws<InvalidOperationException>(() => McTableSectionPlanner.Plan(new[] { Section(McTableSectionType.ReportHeader, 5) }));
    }

    [Fact]
    public void Place_RefusesRunsThatDoNotMatchTheSections()
    {
        var plan = McTableSectionPlanner.Plan(new[] { Section(McTableSectionType.Data, 5, 5) });

        // One data row is too few for the plan's two, and a trailing footer run has no step to
        // match.
        Assert.Throws<InvalidOperationException>(() => McTableSectionPlacer.Place(plan.Steps, new[] { McTableSectionType.Data }));
        Assert.Throws<InvalidOperationException>(() => McTableSectionPlacer.Place(
            plan.Steps, new[] { McTableSectionType.Data, McTableSectionType.Data, McTableSectionType.Footer }));
    }
}
