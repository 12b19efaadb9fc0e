// Stand-in for the CAD program's table entity (McTable): rows of a section kind and a height, columns of a
// width, cells that keep what is set on them and follow the table's defaults until then, merges and page
// settings, kept in memory by a database object of the stand-in (HostObject) that dispatches IMcTable to it.
using System.Reflection;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace CadHost;

internal sealed class HostTable
{
    /// <summary>The height the stand-in gives a row it adds; a service row is added with none.</summary>
    private const double NewRowHeight = 8.0;

    /// <summary>The width the stand-in gives a column it adds.</summary>
    private const double NewColumnWidth = 20.0;

    /// <summary>What a cell holds before anything is set on it, beside the table's defaults and the zero values.</summary>
    private static readonly Dictionary<string, object> NewCell = new()
    {
        ["TextScale"] = 1.0,
        ["LineSpacing"] = 1.0,
        ["Enabled"] = true,
        ["Precision"] = McTableCellPrecision.Auto,
        ["FillColor"] = new Color(0, 0, 0, ColorMode.None),
    };

    private static readonly MethodInfo[] TableMethods = typeof(IMcTable).GetMethods();

    private readonly List<Row> _rows = new();
    private readonly List<Column> _columns = new();
    private readonly List<McTableCellRange> _merges = new();

    /// <summary>What the table holds as a whole, by name: defaults (DefaultTextStyle, ...), UpToDown, Scale, pages.</summary>
    private readonly Dictionary<string, object> _values = new()
    {
        ["UpToDown"] = true,
        ["Scale"] = 1.0,
        ["PageMode"] = McTablePageMode.Single,
    };

    private HostTable()
    {
    }

    /// <summary>A new table appended to the block table record of the id (CadPrimitivesFactory.AddMcTableTo).</summary>
    internal static HostObject AddTo(ObjectId blockTableRecordId)
    {
        var record = HostDatabase.Find(blockTableRecordId);
        if (!typeof(IDbBlockTableRecord).IsAssignableFrom(record.Kind))
            throw new ArgumentException($"{record} is not a block table record", nameof(blockTableRecordId));

        record.ThrowIfNotWritable();
        var table = HostObject.Create(typeof(IMcTable), new HostTable().Members());
        table.Values["Layer"] = "0";
        table.AddTo(record.Database, record.Id);
        record.Children.Add(table.Id);
        return table;
    }

    /// <summary>The members of IMcTable: the table's own ones, then Set.../Get... pairs of cells and of the table.</summary>
    private Dictionary<string, HostMember> Members()
    {
        var members = new Dictionary<string, HostMember>();
        foreach (var method in TableMethods)
        {
            var name = method.Name;
            if (name.StartsWith("SetCell", StringComparison.Ordinal))
                members[name] = Write(args => SetCell(name[7..], args));
            else if (name.StartsWith("GetCell", StringComparison.Ordinal))
                members[name] = (_, called, args) => GetCell(name[7..], called.ReturnType, args);
            else if (name.StartsWith("Set", StringComparison.Ordinal) && method.GetParameters().Length == 1 && IsTableValue(name[3..]))
                members[name] = Write(args => _values[name[3..]] = args[0] ?? throw new ArgumentNullException(method.GetParameters()[0].Name));
            else if (name.StartsWith("Get", StringComparison.Ordinal) && method.GetParameters().Length == 0 && IsTableValue(name[3..]))
                members[name] = (_, called, _) => TableValue(name[3..], called.ReturnType);
            else
                members[name] = (self, called, _) => throw self.NotServed(called);
        }

        members[nameof(IMcTable.GetRowCount)] = (_, _, _) => _rows.Count;
        members[nameof(IMcTable.GetColumnCount)] = (_, _, _) => _columns.Count;
        members[nameof(IMcTable.GetSectionType)] = (_, _, args) => RowAt((int)args[0]).Kind;
        members[nameof(IMcTable.GetRowHeight)] = (_, _, args) => RowAt((int)args[0]).Height;
        members[nameof(IMcTable.SetRowHeight)] = Write(args => RowAt((int)args[0]).Height = NotNegative((double)args[1]));
        members[nameof(IMcTable.GetColumnWidth)] = (_, _, args) => ColumnAt((int)args[0]).Width;
        members[nameof(IMcTable.SetColumnWidth)] = Write(args => ColumnAt((int)args[0]).Width = NotNegative((double)args[1]));
        members[nameof(IMcTable.GetColumnHidden)] = (_, _, args) => ColumnAt((int)args[0]).Hidden;
        members[nameof(IMcTable.SetColumnHidden)] = Write(args => ColumnAt((int)args[0]).Hidden = (bool)args[1]);
        members[nameof(IMcTable.SetColumnCount)] = Write(args => SetColumnCount((int)args[0]));
        members[nameof(IMcTable.DeleteColumn)] = Write(args => DeleteColumns((int)args[0], (int)args[1]));
        members[nameof(IMcTable.AddSection)] = Write(args => AddSection((int)args[0], (McTableSectionType)args[1], (int)args[2]));
        members[nameof(IMcTable.DeleteRow)] = Write(args => DeleteRows((int)args[0], (int)args[1]));
        members[nameof(IMcTable.Merge)] = Write(args => Merge((McTableCellRange)args[0]));
        members[nameof(IMcTable.Unmerge)] = Write(args => _merges.RemoveAll(m => Overlap(m, (McTableCellRange)args[0])));
        members[nameof(IMcTable.GetCellRange)] = (_, _, args) => CellRange((int)args[0], (int)args[1]);
        members[nameof(IMcTable.SetRowCount)] = (self, called, _) => throw self.NotServed(called);
        members[nameof(IMcTable.GetPageMode)] = (_, called, _) => TableValue("PageMode", called.ReturnType);
        members[nameof(IMcTable.SetPageSingle)] = Write(_ => _values["PageMode"] = McTablePageMode.Single);
        members[nameof(IMcTable.SetPageLength)] = Write(args => SetPages(McTablePageMode.ByRowCount, "PageLength", (int)args[0]));
        members[nameof(IMcTable.SetPageHeight)] = Write(args => SetPages(McTablePageMode.ByHeight, "PageHeight", (double)args[0]));
        return members;
    }

    /// <summary>A member that changes the table: the table must be open for write.</summary>
    private static HostMember Write(Func<object[], object> change) => (self, _, args) =>
    {
        self.ThrowIfNotWritable();
        change(args);
        return null;
    };

    /// <summary>Whether the table keeps a value of this name as a whole (a Set.../Get... pair without a row or column).</summary>
    private static bool IsTableValue(string name) =>
        TableMethods.Any(m => m.Name == "Set" + name && m.GetParameters().Length == 1) &&
        TableMethods.Any(m => m.Name == "Get" + name && m.GetParameters().Length == 0);

    private object TableValue(string name, Type type) =>
        _values.TryGetValue(name, out var value) ? value : type == typeof(string) ? string.Empty : Activator.CreateInstance(type);

    private object SetPages(McTablePageMode mode, string name, object limit)
    {
        if (Convert.ToDouble(limit) <= 0)
            throw new ArgumentOutOfRangeException(name, limit, "A page limit is positive");

        _values[name] = limit;
        return _values["PageMode"] = mode;
    }

    /// <summary>SetCellX(row, column, [side,] value): the cell keeps the value under X and the side.</summary>
    private object SetCell(string name, object[] args)
    {
        var value = args[^1] ?? throw new ArgumentNullException(name);
        Cell((int)args[0], (int)args[1])[CellKey(name, args[2..^1])] = value;
        return null;
    }

    /// <summary>GetCellX(row, column, [side]): what was set on the cell, else the table's default X, else what a new cell holds.</summary>
    private object GetCell(string name, Type type, object[] args)
    {
        var key = CellKey(name, args[2..]);
        if (Cell((int)args[0], (int)args[1]).TryGetValue(key, out var value))
            return value;
        if (IsTableValue("Default" + name))
            return TableValue("Default" + name, type);

        return NewCell.TryGetValue(key, out value) ? value : type == typeof(string) ? string.Empty : Activator.CreateInstance(type);
    }

    private static string CellKey(string name, object[] sides) => sides.Length == 0 ? name : $"{name}.{string.Join(".", sides)}";

    private Dictionary<string, object> Cell(int row, int column)
    {
        ColumnAt(column);
        return RowAt(row).Cells[column];
    }

    private Row RowAt(int row) =>
        row >= 0 && row < _rows.Count ? _rows[row] : throw new ArgumentOutOfRangeException(nameof(row), row, $"The table has {_rows.Count} rows");

    private Column ColumnAt(int column) =>
        column >= 0 && column < _columns.Count ? _columns[column] : throw new ArgumentOutOfRangeException(nameof(column), column, $"The table has {_columns.Count} columns");

    private static double NotNegative(double size) =>
        size >= 0 ? size : throw new ArgumentOutOfRangeException(nameof(size), size, "A size is not negative");

    /// <summary>
    /// Inserts the rows of a section at a row: a header or a report section gets one zero-height service row after
    /// its rows, a footer gets it before them, data rows get none.
    /// </summary>
    private object AddSection(int rowAbs, McTableSectionType kind, int rowCount)
    {
        if (rowAbs < 0 || rowAbs > _rows.Count)
            throw new ArgumentOutOfRangeException(nameof(rowAbs), rowAbs, $"The table has {_rows.Count} rows");
        if (rowCount < 1)
            throw new ArgumentOutOfRangeException(nameof(rowCount), rowCount, "A section has rows");

        var rows = Enumerable.Range(0, rowCount).Select(_ => new Row(kind, NewRowHeight, _columns.Count)).ToList();
        if (kind.IsFooter())
            rows.Insert(0, new Row(kind, 0, _columns.Count));
        else if (kind != McTableSectionType.Data)
            rows.Add(new Row(kind, 0, _columns.Count));

        _rows.InsertRange(rowAbs, rows);
        ShiftMerges(rowAbs, rows.Count, rows: true);
        return null;
    }

    /// <summary>Deletes whole rows; the merges they cut are gone, those below move up.</summary>
    private object DeleteRows(int fromAbs, int count)
    {
        CheckSpan(fromAbs, count, _rows.Count);
        _rows.RemoveRange(fromAbs, count);
        _merges.RemoveAll(m => m.LastRow >= fromAbs && m.FirstRow < fromAbs + count);
        ShiftMerges(fromAbs, -count, rows: true);
        return null;
    }

    private object SetColumnCount(int count)
    {
        if (count < 0)
            throw new ArgumentOutOfRangeException(nameof(count), count, "A column count is not negative");
        if (count < _columns.Count)
            return DeleteColumns(count, _columns.Count - count);

        while (_columns.Count < count)
        {
            _columns.Add(new Column { Width = NewColumnWidth });
            foreach (var row in _rows)
                row.Cells.Add(new Dictionary<string, object>());
        }

        return null;
    }

    /// <summary>Deletes whole columns and their cells; the merges they cut are gone, those right of them move left.</summary>
    private object DeleteColumns(int fromAbs, int count)
    {
        CheckSpan(fromAbs, count, _columns.Count);
        _columns.RemoveRange(fromAbs, count);
        foreach (var row in _rows)
            row.Cells.RemoveRange(fromAbs, count);
        _merges.RemoveAll(m => m.LastColumn >= fromAbs && m.FirstColumn < fromAbs + count);
        ShiftMerges(fromAbs, -count, rows: false);
        return null;
    }

    private static void CheckSpan(int from, int count, int total)
    {
        if (from < 0 || count < 0 || from + count > total)
            throw new ArgumentOutOfRangeException(nameof(count), $"{from}+{count} is out of the table's {total}");
    }

    /// <summary>Moves the merges at or after an inserted or deleted place; a merge across an insertion grows.</summary>
    private void ShiftMerges(int at, int by, bool rows)
    {
        for (var i = 0; i < _merges.Count; i++)
        {
            var m = _merges[i];
            if (rows)
                _merges[i] = new McTableCellRange(m.FirstColumn, m.FirstRow >= at ? m.FirstRow + by : m.FirstRow, m.LastColumn, m.LastRow >= at ? m.LastRow + by : m.LastRow);
            else
                _merges[i] = new McTableCellRange(m.FirstColumn >= at ? m.FirstColumn + by : m.FirstColumn, m.FirstRow, m.LastColumn >= at ? m.LastColumn + by : m.LastColumn, m.LastRow);
        }
    }

    private object Merge(McTableCellRange range)
    {
        if (range.FirstRow > range.LastRow || range.FirstColumn > range.LastColumn)
            throw new ArgumentException("A merge range runs from its first cell to its last", nameof(range));

        RowAt(range.FirstRow);
        RowAt(range.LastRow);
        ColumnAt(range.FirstColumn);
        ColumnAt(range.LastColumn);
        if (_merges.Any(m => Overlap(m, range)))
            throw new ArgumentException("The range overlaps a merge of the table", nameof(range));

        _merges.Add(range);
        return null;
    }

    private McTableCellRange CellRange(int row, int column)
    {
        Cell(row, column);
        return _merges.FirstOrDefault(m => Overlap(m, new McTableCellRange(column, row, column, row)), new McTableCellRange(column, row, column, row));
    }

    private static bool Overlap(McTableCellRange a, McTableCellRange b) =>
        a.FirstRow <= b.LastRow && b.FirstRow <= a.LastRow && a.FirstColumn <= b.LastColumn && b.FirstColumn <= a.LastColumn;

    private sealed class Row(McTableSectionType kind, double height, int columnCount)
    {
        internal McTableSectionType Kind { get; } = kind;

        internal double Height { get; set; } = height;

        /// <summary>What is set on each cell of the row, by property name.</summary>
        internal List<Dictionary<string, object>> Cells { get; } = Enumerable.Range(0, columnCount).Select(_ => new Dictionary<string, object>()).ToList();
    }

    private sealed class Column
    {
        internal double Width { get; set; }

        internal bool Hidden { get; set; }
    }
}
