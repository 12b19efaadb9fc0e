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
    private readonly McTableSectionType eg;
    private readonly System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> eh;
    private readonly System.Collections.Generic.IReadOnlyList<McTableCellSnapshot> ei;
    private readonly System.Collections.Generic.IReadOnlyList<McTableCellRange> ej;

    /// <summary>
    /// Инициализирует значение <see cref="McTableSectionSnapshot"/>.
    /// </summary>
    /// <param name="Kind">Тип раздела в секционной модели таблицы.</param>
    /// <param name="Rows">Строки раздела в порядке сверху вниз.</param>
    /// <param name="Cells">Ячейки раздела в порядке строка за строкой, столбец за столбцом.</param>
    /// <param name="Merges">Объединения ячеек раздела; координаты соответствуют раскладке раздела.</param>
    public McTableSectionSnapshot(McTableSectionType Kind, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> Rows, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableCellSnapshot> Cells, [NotNull] System.Collections.Generic.IReadOnlyList<McTableCellRange> Merges)
    {
        eg = Kind;
        eh = Rows;
        ei = Cells;
        ej = Merges;
    }

    private System.Type EqualityContract => typeof(McTableSectionSnapshot);

    /// <summary>Возвращает тип раздела в секционной модели таблицы.</summary>
    public McTableSectionType Kind
    {
        get => eg;
        init => eg = value;
    }

    /// <summary>Возвращает строки раздела в порядке сверху вниз.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> Rows
    {
        get => eh;
        init => eh = value;
    }

    /// <summary>Возвращает ячейки раздела в порядке строка за строкой, столбец за столбцом.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableCellSnapshot> Cells
    {
        get => ei;
        init => ei = value;
    }

    /// <summary>Возвращает объединения ячеек раздела; координаты соответствуют раскладке раздела.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableCellRange> Merges
    {
        get => ej;
        init => ej = value;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("McTableSectionSnapshot");
        builder.Append(" { ");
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
        builder.Append((object?)Rows);
        builder.Append(", ");
        builder.Append("Cells");
        builder.Append(" = ");
        builder.Append((object?)Cells);
        builder.Append(", ");
        builder.Append("Merges");
        builder.Append(" = ");
        builder.Append((object?)Merges);
        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return (((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295) + System.Collections.Generic.EqualityComparer<McTableSectionType>.Default.GetHashCode(eg)) * -1521134295) + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableRowSnapshot>>.Default.GetHashCode(eh)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellSnapshot>>.Default.GetHashCode(ei)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellRange>>.Default.GetHashCode(ej);
    }

    /// <inheritdoc />
    public bool Equals(McTableSectionSnapshot? other)
    {
        return ((object)this == other) || (!(other is null) && EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<McTableSectionType>.Default.Equals(eg, other.eg) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableRowSnapshot>>.Default.Equals(eh, other.eh) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellSnapshot>>.Default.Equals(ei, other.ei) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableCellRange>>.Default.Equals(ej, other.ej));
    }

    private McTableSectionSnapshot(McTableSectionSnapshot original)
    {
        eg = original.eg;
        eh = original.eh;
        ei = original.ei;
        ej = original.ej;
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
