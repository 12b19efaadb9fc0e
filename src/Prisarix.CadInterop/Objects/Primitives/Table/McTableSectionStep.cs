namespace Prisarix.CadInterop.Objects.Primitives.Table;

using JetBrains.Annotations;

/// <summary>Один шаг плана секций для записи.</summary>
internal sealed record McTableSectionStep
{
    private readonly McTableSectionSnapshot? _section;
    private readonly int _rowCount;

    /// <summary>
    /// Инициализирует значение шага плана секции.
    /// </summary>
    /// <param name="Section">Раздел для записи в таблицу MC; <c>null</c> только у шага строки-заглушки пустой таблицы MC.</param>
    /// <param name="RowCount">Число строк секции.</param>
    public McTableSectionStep([CanBeNull] McTableSectionSnapshot? Section, int RowCount)
    {
        // RowCount is stored independently of Section and is never compared with
        // Section.Rows.Count here.
        _section = Section;
        _rowCount = RowCount;
    }

    private System.Type EqualityContract
    {
        get => typeof(McTableSectionStep);
    }

    /// <summary>Возвращает раздел для записи в таблицу MC; <c>null</c> только у шага строки-заглушки пустой таблицы MC.</summary>
    public McTableSectionSnapshot? Section
    {
        get => _section;
        init => _section = value;
    }

    /// <summary>Возвращает число строк секции.</summary>
    public int RowCount
    {
        get => _rowCount;
        init => _rowCount = value;
    }

    /// <summary>
    /// Шаг строки-заглушки пустой таблицы MC: её единственная строка существует до любого применения снимка.
    /// </summary>
    [NotNull]
    public static McTableSectionStep Placeholder { get; } = new McTableSectionStep(Section: null, 1);

    /// <summary>
    /// Возвращает текстовое представление шага.
    /// </summary>
    /// <returns>Текстовое представление шага.</returns>
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("McTableSectionStep");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(" ");
        }

        builder.Append("}");
        return builder.ToString();
    }

    /// <summary>
    /// A null Section appends nothing, so the placeholder prints as "McTableSectionStep { Section =
    /// , RowCount = 1 }".
    /// </summary>
    private bool PrintMembers(System.Text.StringBuilder builder)
    {
        builder.Append("Section");
        builder.Append(" = ");
        builder.Append(Section);
        builder.Append(", ");
        builder.Append("RowCount");
        builder.Append(" = ");
        builder.Append(RowCount.ToString());
        return true;
    }

    /// <summary>
    /// Возвращает хеш-код шага.
    /// </summary>
    /// <returns>Хеш-код.</returns>
    public override int GetHashCode()
    {
        // Uses the same field order as Equals. A null Section hashes to 0 through the default
        // comparer.
        return (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<McTableSectionSnapshot?>.Default.GetHashCode(_section)) * -1521134295 + System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(_rowCount);
    }

    /// <summary>
    /// Указывает, равен ли этот шаг шагу <paramref name="other"/>.
    /// </summary>
    /// <param name="other">Шаг для сравнения.</param>
    /// <returns>True, если <paramref name="other"/> и этот экземпляр представляют один и тот же шаг; в противном случае false.</returns>
    public bool Equals(McTableSectionStep? other)
    {
        // Section is compared through the section snapshot's own Equals, so steps match only when
        // their sections share list instances. The shared Placeholder equals any step with a null
        // Section and RowCount 1.
        return ((object)this == other) || (other is not null && EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<McTableSectionSnapshot?>.Default.Equals(_section, other._section) && System.Collections.Generic.EqualityComparer<int>.Default.Equals(_rowCount, other._rowCount));
    }

    /// <summary>
    /// A shallow copy used by with expressions: the section instance is shared, not duplicated.
    /// </summary>
    private McTableSectionStep(McTableSectionStep original)
    {
        _section = original._section;
        _rowCount = original._rowCount;
    }

    /// <summary>
    /// Выполняет распаковку значений в параметры.
    /// </summary>
    /// <param name="Section">Раздел для записи в таблицу MC; <c>null</c> только у шага строки-заглушки пустой таблицы MC.</param>
    /// <param name="RowCount">Число строк секции.</param>
    public void Deconstruct(out McTableSectionSnapshot? Section, out int RowCount)
    {
        Section = this.Section;
        RowCount = this.RowCount;
    }
}
