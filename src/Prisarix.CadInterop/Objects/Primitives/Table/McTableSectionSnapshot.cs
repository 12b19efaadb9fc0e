namespace Prisarix.CadInterop.Objects.Primitives.Table;

using JetBrains.Annotations;

/// <summary>
/// Единый неизменяемый срез содержательной части одного раздела таблицы.
/// Содержит все строки и ячейки раздела независимо от их секционного типа:
/// применитель раскладывает раздел в таблицу и размещает его по своим правилам.
/// </summary>
[PublicAPI]
public sealed record McTableSectionSnapshot
{
    /// <summary>
    /// These four fields hold all of the record's state. Equals, GetHashCode, PrintMembers, the
    /// copy constructor and Deconstruct each list them, so a new field must be added to every one.
    /// </summary>
    private readonly McTableSectionType _kind;
    private readonly System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> _rows;
    private readonly System.Collections.Generic.IReadOnlyList<McTableCellSnapshot> _cells;
    private readonly System.Collections.Generic.IReadOnlyList<McTableCellRange> _merges;

    /// <summary>
    /// Инициализирует значение <see cref="McTableSectionSnapshot"/>.
    /// </summary>
    /// <param name="Kind">Тип раздела в секционной модели таблицы.</param>
    /// <param name="Rows">Строки раздела в порядке сверху вниз.</param>
    /// <param name="Cells">Ячейки раздела в порядке строка за строкой, столбец за столбцом.</param>
    /// <param name="Merges">Объединения ячеек раздела; координаты соответствуют раскладке раздела.</param>
    public McTableSectionSnapshot(McTableSectionType Kind, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> Rows, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableCellSnapshot> Cells, [NotNull] System.Collections.Generic.IReadOnlyList<McTableCellRange> Merges)
    {
        // The lists are stored as given, not copied, so later changes made through the caller's
        // list show up in the snapshot.
        _kind = Kind;
        _rows = Rows;
        _cells = Cells;
        _merges = Merges;
    }

    /// <summary>
    /// The record is sealed, so for any non-null other the contract check in Equals always passes.
    /// </summary>
    private System.Type EqualityContract => typeof(McTableSectionSnapshot);

    /// <summary>Возвращает тип раздела в секционной модели таблицы.</summary>
    public McTableSectionType Kind
    {
        get => _kind;
        init => _kind = value;
    }

    /// <summary>Возвращает строки раздела в порядке сверху вниз.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> Rows
    {
        get => _rows;
        init => _rows = value;
    }

    /// <summary>Возвращает ячейки раздела в порядке строка за строкой, столбец за столбцом.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableCellSnapshot> Cells
    {
        get => _cells;
        init => _cells = value;
    }

    /// <summary>Возвращает объединения ячеек раздела; координаты соответствуют раскладке раздела.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableCellRange> Merges
    {
        get => _merges;
        init => _merges = value;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("McTableSectionSnapshot");
        builder.Append(" { ");
        // PrintMembers always returns true, so the output is always like "McTableSectionSnapshot {
        // Kind = X, Rows = ..., Cells = ..., Merges = ... }" with a space before the brace.
        if (PrintMembers(builder))
        {
            builder.Append(" ");
        }

        builder.Append("}");
        return builder.ToString();
    }

    private bool PrintMembers(System.Text.StringBuilder builder)
    {
        builder.Append("Kind");
        builder.Append(" = ");
        builder.Append(Kind.ToString());
        builder.Append(", ");
        builder.Append("Rows");
        builder.Append(" = ");
        // Lists are appended through their own ToString, so the text shows the list type rather
        // than its items unless that type overrides ToString.
        builder.Append(Rows);
        builder.Append(", ");
        builder.Append("Cells");
        builder.Append(" = ");
        builder.Append(Cells);
        builder.Append(", ");
        builder.Append("Merges");
        builder.Append(" = ");
        builder.Append(Merges);
        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Fields are combined in the same order Equals checks them, using the multiplier
        // -1521134295; in an unchecked context, overflow wraps. A list hashes by reference unless
        // its type overrides GetHashCode.
        return (((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295) + System.Collections.Generic.EqualityComparer<McTableSectionType>.Default.GetHashCode(_kind)) * -1521134295) + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableRowSnapshot>>.Default.GetHashCode(_rows)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellSnapshot>>.Default.GetHashCode(_cells)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellRange>>.Default.GetHashCode(_merges);
    }

    /// <inheritdoc />
    public bool Equals(McTableSectionSnapshot? other)
    {
        // Lists go through the default comparer, so two snapshots holding equal rows in different
        // list instances are unequal unless the list type overrides Equals.
        return ((object)this == other) || (!(other is null) && EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<McTableSectionType>.Default.Equals(_kind, other._kind) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableRowSnapshot>>.Default.Equals(_rows, other._rows) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellSnapshot>>.Default.Equals(_cells, other._cells) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellRange>>.Default.Equals(_merges, other._merges));
    }

    /// <summary>
    /// A shallow copy used by with expressions: the copy shares the same list instances as the
    /// original.
    /// </summary>
    private McTableSectionSnapshot(McTableSectionSnapshot original)
    {
        _kind = original._kind;
        _rows = original._rows;
        _cells = original._cells;
        _merges = original._merges;
    }

    /// <summary>
    /// Выполняет распаковку записи (деконструкцию) в переданные переменные.
    /// </summary>
    /// <param name="Kind">Тип раздела в секционной модели таблицы.</param>
    /// <param name="Rows">Строки раздела в порядке сверху вниз.</param>
    /// <param name="Cells">Ячейки раздела в порядке строка за строкой, столбец за столбцом.</param>
    /// <param name="Merges">Объединения ячеек раздела; координаты соответствуют раскладке раздела.</param>
    public void Deconstruct(out McTableSectionType Kind, out System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> Rows, out System.Collections.Generic.IReadOnlyList<McTableCellSnapshot> Cells, out System.Collections.Generic.IReadOnlyList<McTableCellRange> Merges)
    {
        Kind = this.Kind;
        Rows = this.Rows;
        Cells = this.Cells;
        Merges = this.Merges;
    }
}
