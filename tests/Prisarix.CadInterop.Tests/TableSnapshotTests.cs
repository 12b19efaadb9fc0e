/*
 * Checks that a table snapshot captured from one table rebuilds an equal table in another
 * database, and that Apply refuses snapshots it cannot rebuild without changing the target.
 * TablePlugin's first command builds a table with header, data and footer sections, a hidden
 * column, a merge, a custom text style, a colour, an alignment and a border. It captures the
 * table, applies the snapshot to a fresh table in a new empty database and captures that copy. Its
 * second command feeds three bad snapshots to Apply and records how each is refused.
 */
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class TableSnapshotTests
{
    public sealed class TablePlugin
    {
        /// <summary>
        /// Captured from the table TABLECOPY builds; Copy is captured from the table rebuilt from
        /// it.
        /// </summary>
        public McTableSnapshot Source;
        public McTableSnapshot Copy;
        /// <summary>
        /// One entry per bad snapshot: the exception type and the target's row count after it, or
        /// "applied" when Apply did not throw.
        /// </summary>
        public readonly List<string> Refusals = new();

        public void Init(InitParameters parameters)
        {
            var commands = parameters.CadEnvironment.CadCommandManager;
            commands.AddCadCommand(new ModalCadCommand("T", "TABLECOPY", "", ModalCadCommandType.Modal, CopyTable));
            commands.AddCadCommand(new ModalCadCommand("T", "TABLEREFUSE", "", ModalCadCommandType.Modal, Refuse));
        }

        private void CopyTable(CadEnvironment env, CadDocumentCookie document)
        {
            var source = document.Database;
            AddStyle(env, source);
            var table = AddTable(env, source);
            table.SetColumnCount(3);
            table.SetColumnWidth(1, 70);
            table.SetColumnHidden(2, true);
            // The data section goes in first and the header is inserted above it at row 0, while
            // the footer goes at the current row count, the end. The test then expects header rows
            // 0-1, data rows 2-4 and footer rows 5-6.
            table.AddSection(0, McTableSectionType.Data, 3);
            table.AddSection(0, McTableSectionType.Header, 1);
            table.AddSection(table.GetRowCount(), McTableSectionType.Footer, 1);
            table.SetDefaultTextHeight(2.5);
            table.SetDefaultHorizontalAlignment(McTableHorizontalAlignment.Center);
            table.Merge(new McTableCellRange(0, 0, 2, 0));
            table.SetCellText(0, 0, "Specification");
            table.SetCellTextStyle(0, 0, "Stamp");
            // Fills column 1 of the three data rows: row 2 gets Bolt M8, row 3 Bolt M12 and row 4
            // Bolt M16.
            for (var row = 2; row < 5; row++)
                table.SetCellText(row, 1, $"Bolt M{row * 4}");
            table.SetRowHeight(3, 15);
            table.SetCellTextColor(2, 1, new Color(255, 0, 0, ColorMode.Own));
            table.SetCellHorizontalAlignment(3, 1, McTableHorizontalAlignment.Left);
            table.SetCellBorder(4, 0, McTableBorderSide.Bottom, 2);
            // Row 6 is the last footer row.
            table.SetCellText(6, 0, "Total");
            table.SetPageLength(20);
            table.Close();
            // The table is closed before Capture opens it again for read.
            Source = Capture(env, source, table.ObjectId);

            // The copy lives in a new empty database, yet the test expects its captured text
            // styles to equal the source's.
            Assert.True(env.CadDatabaseProvider.TryProvide(env.DocManager.CreateEmptyDatabase(), out var target));
            var copy = AddTable(env, target);
            McTableSnapshotter.Apply(env, target, copy, Source);
            copy.Close();
            Copy = Capture(env, target, copy.ObjectId);
        }

        private void Refuse(CadEnvironment env, CadDocumentCookie document)
        {
            var table = AddTable(env, document.Database);
            table.SetColumnCount(2);
            table.AddSection(0, McTableSectionType.Data, 2);
            table.AddSection(0, McTableSectionType.ReportHeader, 1);
            table.DeleteRow(1, 1);
            table.Close();
            var snapshot = Capture(env, document.Database, table.ObjectId);
            // Index 1 is the data section, after the report header inserted at row 0.
            var data = snapshot.Sections[1];
            var target = AddTable(env, document.Database);
            // The three bad inputs are the captured table itself with its one-row report header, a
            // data section stripped of rows and cells, and two data sections in a row.
            foreach (var wrong in new[]
                     {
                         snapshot,
                         snapshot with { Sections = [data with { Rows = [], Cells = [] }] },
                         snapshot with { Sections = [data, data] },
                     })
            {
                try
                {
                    McTableSnapshotter.Apply(env, document.Database, target, wrong);
                    Refusals.Add("applied");
                }
                catch (Exception e)
                {
                    // Each refusal is expected to leave the row count at 0, showing Apply throws
                    // before it changes the target.
                    Refusals.Add($"{e.GetType().Name} {target.GetRowCount()}");
                }
            }

            target.Close();
        }

        private static void AddStyle(CadEnvironment env, CadDatabaseCookie database)
        {
            Assert.True(env.OpenCadObjectService.TryOpen(database.GetTextStyleTableId(), OpenMode.ForWrite, out IDbTextStyleTable styles));
            var style = CadPrimitivesFactory.CreateTextStyleTableRecord(styles.NewSymbolTableEntry<IDbTextStyleTableRecord>(), "Stamp").Append();
            style.FileName = "isocpeur.ttf";
            style.BigFontFileName = string.Empty;
            style.TextSize = 3.5;
            style.XScale = 0.8;
            style.SetFont("ISOCPEUR", false, true, 204, 34);
            style.Close();
            styles.Close();
        }

        /// <summary>
        /// Returns the table still open, and every caller closes it.
        /// </summary>
        private static IMcTable AddTable(CadEnvironment env, CadDatabaseCookie database)
        {
            Assert.True(env.OpenCadObjectService.TryOpen(database.GetCurrentSpaceId(), OpenMode.ForWrite, out IDbBlockTableRecord space));
            var table = space.NewEntry<IMcTable>().AddMcTableTo(space.ObjectId);
            space.Close();
            return table;
        }

        /// <summary>
        /// Keeps the table open for read only while the snapshot is taken.
        /// </summary>
        private static McTableSnapshot Capture(CadEnvironment env, CadDatabaseCookie database, ObjectId id)
        {
            Assert.True(env.OpenCadObjectService.TryOpen(id, OpenMode.ForRead, out IMcTable table));
            var snapshot = McTableSnapshotter.Capture(env, database, table);
            table.Close();
            return snapshot;
        }
    }

    [Fact]
    public void Snapshot_CapturedFromOneTable_AppliesToATableOfAnotherDatabase_WhichReadsBackTheSame()
    {
        var plugin = new TablePlugin();

        // No "failed" in the output means TABLECOPY ran to its end without an error.
        Assert.DoesNotContain("failed", Host.Run("TABLECOPY\n", plugin));

        var source = plugin.Source;
        Assert.Equal(new[] { (McTableSectionType.Header, 2), (McTableSectionType.Data, 3), (McTableSectionType.Footer, 2) },
            source.Sections.Select(s => (s.Kind, s.Rows.Count)));
        Assert.Equal(new McTableCellRange(0, 0, 2, 0), Assert.Single(source.Sections[0].Merges));
        Assert.Equal(("ISOCPEUR", 0.8), (Assert.Single(source.TextStyles).Typeface, source.TextStyles[0].XScale));

        var copy = plugin.Copy;
        // Columns, defaults, text styles and, per section, kind, rows, cells and merges must all
        // read back unchanged.
        Assert.Equal(source.Columns, copy.Columns);
        Assert.Equal(source.Defaults, copy.Defaults);
        Assert.Equal(source.TextStyles, copy.TextStyles);
        Assert.Equal(source.Sections.Count, copy.Sections.Count);
        foreach (var (expected, actual) in source.Sections.Zip(copy.Sections))
        {
            Assert.Equal(expected.Kind, actual.Kind);
            Assert.Equal(expected.Rows, actual.Rows);
            Assert.Equal(expected.Cells, actual.Cells);
            Assert.Equal(expected.Merges, actual.Merges);
        }
    }

    [Fact]
    public void Apply_RefusesAOneRowReportSection_AnEmptySection_AndAdjacentSectionsOfOneKind_BeforeTouchingTheTable()
    {
        var plugin = new TablePlugin();

        var output = Host.Run("TABLEREFUSE\n", plugin);

        Assert.DoesNotContain("failed", output);
        // In order: InvalidOperationException, then ArgumentException twice, each with the target
        // still at 0 rows, matching what the planner tests expect for the same inputs.
        Assert.Equal(new[] { "InvalidOperationException 0", "ArgumentException 0", "ArgumentException 0" }, plugin.Refusals);
    }
}
