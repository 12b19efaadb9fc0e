/*
 * Copies the text styles a table snapshot uses out of the database's text style table, and writes
 * such styles back in. Capture opens the table for read, collects style names from every cell of
 * every section and from the table defaults, and reads font and metrics of each matching record.
 * WriteStyles opens the table for write and, for each named snapshot, overwrites the record of
 * that name or creates one. The table and each record opened here are closed in finally blocks, so
 * an exception does not leave them open.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

internal static class McTableTextStyleSnapshotter
{
    [NotNull, ItemNotNull]
    internal static IReadOnlyList<McTableTextStyleSnapshot> Capture(
        CadEnvironment cadEnvironment,
        [NotNull] CadDatabaseCookie database,
        [NotNull] McTableSnapshot tableSnapshot)
    {
        ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(tableSnapshot);

        // Opening the table itself must succeed, because OpenStyleTable throws otherwise; this
        // differs from the per-record skips in CaptureUsedStyles.
        IDbTextStyleTable styleTable = OpenStyleTable(cadEnvironment, database, OpenMode.ForRead);

        try
        {
            return CaptureUsedStyles(cadEnvironment, styleTable, tableSnapshot);
        }
        finally
        {
            styleTable.Close();
        }
    }

    internal static void WriteStyles(
        CadEnvironment cadEnvironment,
        [NotNull] CadDatabaseCookie database,
        [NotNull, ItemNotNull] IReadOnlyList<McTableTextStyleSnapshot> textStyles)
    {
        ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(textStyles);

        // An empty list returns before the table is opened for write.
        if (textStyles.Count == 0)
        {
            return;
        }

        IDbTextStyleTable styleTable = OpenStyleTable(cadEnvironment, database, OpenMode.ForWrite);

        try
        {
            foreach (McTableTextStyleSnapshot style in textStyles)
            {
                // Snapshots without a name cannot be looked up or created, so they are skipped
                // silently.
                if (string.IsNullOrEmpty(style.Name))
                {
                    continue;
                }

                // An existing record keeps its identity and only has its definition rewritten;
                // otherwise a new record is appended.
                if (styleTable.Has(style.Name))
                {
                    OverwriteStyle(cadEnvironment, styleTable, style);
                    continue;
                }

                CreateStyle(styleTable, style);
            }
        }
        finally
        {
            styleTable.Close();
        }
    }

    [NotNull]
    private static IDbTextStyleTable OpenStyleTable(
        CadEnvironment cadEnvironment,
        [NotNull] CadDatabaseCookie database,
        OpenMode mode)
    {
        ObjectId tableId = database.GetTextStyleTableId();
        // The result of TryOpen is checked as a postcondition, so a failure to open throws with
        // the table id in the message.
        ThrowIf.Postcondition.Failed(
            cadEnvironment.OpenCadObjectService.TryOpen(tableId, mode, out IDbTextStyleTable styleTable),
            $"Text style table expected to be opened by id {tableId}");

        return styleTable;
    }

    [NotNull, ItemNotNull]
    private static IReadOnlyList<McTableTextStyleSnapshot> CaptureUsedStyles(
        CadEnvironment cadEnvironment,
        [NotNull] IDbTextStyleTable styleTable,
        [NotNull] McTableSnapshot table)
    {
        // Example: cells styled Standard, Header, Standard and an empty name, plus a default of
        // Standard, give the set {Standard, Header}.
        IReadOnlyCollection<string> usedNames = CollectUsedStyleNames(table);
        // Capacity is the name count, but names absent from the table and records that fail to
        // open are skipped, so the result can be shorter. Order follows HashSet enumeration, not
        // cell order.
        List<McTableTextStyleSnapshot> styles = new(usedNames.Count);

        foreach (string name in usedNames)
        {
            if (!styleTable.Has(name))
            {
                continue;
            }

            if (!cadEnvironment.OpenCadObjectService.TryOpen(
                    styleTable.GetAt(name, false),
                    OpenMode.ForRead,
                    out IDbTextStyleTableRecord record))
            {
                continue;
            }

            try
            {
                // Typeface, bold, italic, charset and pitch come from one Font call, while file
                // names and metrics are read as properties.
                record.Font(
                    out string typeface,
                    out bool bold,
                    out bool italic,
                    out int charset,
                    out int pitchAndFamily);

                styles.Add(
                    new McTableTextStyleSnapshot(
                        name,
                        record.FileName,
                        record.BigFontFileName,
                        record.TextSize,
                        record.XScale,
                        record.ObliquingAngle,
                        typeface,
                        bold,
                        italic,
                        charset,
                        pitchAndFamily));
            }
            finally
            {
                record.Close();
            }
        }

        return styles;
    }

    private static void OverwriteStyle(
        CadEnvironment cadEnvironment,
        [NotNull] IDbTextStyleTable styleTable,
        [NotNull] McTableTextStyleSnapshot style)
    {
        // Unlike capture, a record that cannot be opened for write throws instead of being
        // skipped.
        ObjectId recordId = styleTable.GetAt(style.Name, false);
        ThrowIf.Postcondition.Failed(
            cadEnvironment.OpenCadObjectService.TryOpen(recordId, OpenMode.ForWrite, out IDbTextStyleTableRecord record),
            $"Text style record expected to be opened by id {recordId}");

        try
        {
            WriteDefinition(record, style);
        }
        finally
        {
            record.Close();
        }
    }

    private static void CreateStyle(
        [NotNull] IDbTextStyleTable styleTable,
        [NotNull] McTableTextStyleSnapshot style)
    {
        // The new entry is created through the primitives factory and appended to the table before
        // its definition is written.
        IDbTextStyleTableRecord record = CadPrimitivesFactory
           .CreateTextStyleTableRecord(styleTable.NewSymbolTableEntry<IDbTextStyleTableRecord>(), style.Name).Append();

        try
        {
            WriteDefinition(record, style);
        }
        finally
        {
            record.Close();
        }
    }

    private static void WriteDefinition(
        [NotNull] IDbTextStyleTableRecord record,
        [NotNull] McTableTextStyleSnapshot style)
    {
        // With no typeface, SetFont runs first with an empty name and the font files and metrics
        // follow. With a typeface, files and metrics are written first and SetFont runs last.
        // Bold, italic, charset and pitch are passed on both paths.
        if (string.IsNullOrEmpty(style.Typeface))
        {
            record.SetFont(string.Empty, style.Bold, style.Italic, style.Charset, style.PitchAndFamily);
            WriteFontFilesAndMetrics(record, style);
            return;
        }

        WriteFontFilesAndMetrics(record, style);

        record.SetFont(style.Typeface, style.Bold, style.Italic, style.Charset, style.PitchAndFamily);
    }

    private static void WriteFontFilesAndMetrics(
        [NotNull] IDbTextStyleTableRecord record,
        [NotNull] McTableTextStyleSnapshot style)
    {
        record.FileName = style.FileName;
        record.BigFontFileName = style.BigFontFileName;
        record.TextSize = style.TextSize;
        record.XScale = style.XScale;
        record.ObliquingAngle = style.ObliquingAngle;
    }

    [NotNull, ItemNotNull]
    private static IReadOnlyCollection<string> CollectUsedStyleNames([NotNull] McTableSnapshot table)
    {
        // Ordinal comparison treats names that differ only in case as distinct entries.
        HashSet<string> names = new(System.StringComparer.Ordinal);

        foreach (McTableSectionSnapshot section in table.Sections)
        {
            foreach (McTableCellSnapshot cell in section.Cells)
            {
                AddUsedName(names, cell.TextStyle);
            }
        }

        // Defaults are added after the cells, and the set drops duplicates, so each style is read
        // once.
        AddUsedName(names, table.Defaults.TextStyle);
        return names;
    }

    private static void AddUsedName([NotNull] HashSet<string> names, [CanBeNull] string name)
    {
        // Null or empty names mean no style and are ignored.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        names.Add(name);
    }
}
