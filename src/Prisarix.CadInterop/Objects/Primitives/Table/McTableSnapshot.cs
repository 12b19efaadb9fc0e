namespace Prisarix.CadInterop.Objects.Primitives.Table;

using JetBrains.Annotations;

/// <summary>
/// Неизменяемый срез состояния таблицы MC для чтения и записи между разными таблицами в пределах одного процесса.
/// Строки сгруппированы в разделы по типу секции; строки и объединения ячеек раздела нумеруются от его первой строки,
/// поэтому снимок не зависит от того, где раздел окажется в таблице.
/// Относительные формы цвета (по слою, по блоку) при чтении запекаются в разрешённый цвет таблицы, если он собственный;
/// заливка «Нет» сохраняется как есть.
/// </summary>
[PublicAPI]
public sealed record McTableSnapshot
{
    /// <summary>
    /// These four fields hold all of the record's state. Equals, GetHashCode, PrintMembers, the
    /// copy constructor and Deconstruct each list them, so a new field must be added to every one.
    /// </summary>
    private readonly System.Collections.Generic.IReadOnlyList<McTableColumnSnapshot> _columns;
    private readonly System.Collections.Generic.IReadOnlyList<McTableSectionSnapshot> _sections;
    private readonly McTableDefaultsSnapshot _defaults;
    private readonly System.Collections.Generic.IReadOnlyList<McTableTextStyleSnapshot> _textStyles;

    /// <summary>
    /// Инициализирует значение состояния таблицы MC.
    /// </summary>
    /// <param name="Columns">Столбцы таблицы слева направо.</param>
    /// <param name="Sections">Секции таблицы по порядку строк сверху вниз, не пустые.</param>
    /// <param name="Defaults">Умолчания таблицы.</param>
    /// <param name="TextStyles">Стили текста, на которые ссылается таблица; записываются до таблицы.</param>
    public McTableSnapshot([NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableColumnSnapshot> Columns, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableSectionSnapshot> Sections, [NotNull] McTableDefaultsSnapshot Defaults, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableTextStyleSnapshot> TextStyles)
    {
        // Nothing is checked or copied here. The "not empty" rule for Sections and the
        // write-styles-first order from the summary are not enforced by this constructor.
        _columns = Columns;
        _sections = Sections;
        _defaults = Defaults;
        _textStyles = TextStyles;
    }

    /// <summary>
    /// The record is sealed, so for any non-null other the contract check in Equals always passes.
    /// </summary>
    private System.Type EqualityContract => typeof(McTableSnapshot);

    /// <summary>Возвращает столбцы таблицы слева направо.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableColumnSnapshot> Columns
    {
        get => _columns;
        init => _columns = value;
    }

    /// <summary>Возвращает секции таблицы по порядку строк сверху вниз, не пустые.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableSectionSnapshot> Sections
    {
        get => _sections;
        init => _sections = value;
    }

    /// <summary>Возвращает умолчания таблицы.</summary>
    public McTableDefaultsSnapshot Defaults
    {
        get => _defaults;
        init => _defaults = value;
    }

    /// <summary>Возвращает стили текста, на которые ссылается таблица; записываются до таблицы.</summary>
    public System.Collections.Generic.IReadOnlyList<McTableTextStyleSnapshot> TextStyles
    {
        get => _textStyles;
        init => _textStyles = value;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("McTableSnapshot");
        builder.Append(" { ");
        // PrintMembers always returns true, giving "McTableSnapshot { Columns = ..., Sections =
        // ..., Defaults = ..., TextStyles = ... }".
        if (PrintMembers(builder))
        {
            builder.Append(" ");
        }

        builder.Append("}");
        return builder.ToString();
    }

    private bool PrintMembers(System.Text.StringBuilder builder)
    {
        builder.Append("Columns");
        builder.Append(" = ");
        // Lists print through their own ToString, which shows the list type rather than its items
        // unless that type overrides it.
        builder.Append(Columns);
        builder.Append(", ");
        builder.Append("Sections");
        builder.Append(" = ");
        builder.Append(Sections);
        builder.Append(", ");
        builder.Append("Defaults");
        builder.Append(" = ");
        builder.Append(Defaults);
        builder.Append(", ");
        builder.Append("TextStyles");
        builder.Append(" = ");
        builder.Append(TextStyles);
        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Fields are combined in the same order Equals checks them, using the multiplier
        // -1521134295; in an unchecked context, overflow wraps. The lists contribute
        // reference-based hashes unless their type overrides GetHashCode.
        return (((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295) + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableColumnSnapshot>>.Default.GetHashCode(_columns)) * -1521134295) + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableSectionSnapshot>>.Default.GetHashCode(_sections)) * -1521134295 + System.Collections.Generic.EqualityComparer<McTableDefaultsSnapshot>.Default.GetHashCode(_defaults)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableTextStyleSnapshot>>.Default.GetHashCode(_textStyles);
    }

    /// <inheritdoc />
    public bool Equals(McTableSnapshot? other)
    {
        // The three lists compare by reference unless their type overrides Equals, and Defaults
        // compares with its own type's equality. Two snapshots built from separate but equal lists
        // are therefore unequal.
        return ((object)this == other) || (!(other is null) && EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableColumnSnapshot>>.Default.Equals(_columns, other._columns) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableSectionSnapshot>>.Default.Equals(_sections, other._sections) && System.Collections.Generic.EqualityComparer<McTableDefaultsSnapshot>.Default.Equals(_defaults, other._defaults) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IReadOnlyList<McTableTextStyleSnapshot>>.Default.Equals(_textStyles, other._textStyles));
    }

    /// <summary>
    /// A shallow copy used by with expressions: columns, sections, defaults and text styles are
    /// shared with the original.
    /// </summary>
    private McTableSnapshot(McTableSnapshot original)
    {
        _columns = original._columns;
        _sections = original._sections;
        _defaults = original._defaults;
        _textStyles = original._textStyles;
    }

    /// <summary>
    /// Выполняет распаковку записи (деконструкцию) в переданные переменные.
    /// </summary>
    /// <param name="Columns">Столбцы таблицы слева направо.</param>
    /// <param name="Sections">Секции таблицы по порядку строк сверху вниз, не пустые.</param>
    /// <param name="Defaults">Умолчания таблицы.</param>
    /// <param name="TextStyles">Стили текста, на которые ссылается таблица; записываются до таблицы.</param>
    public void Deconstruct(out System.Collections.Generic.IReadOnlyList<McTableColumnSnapshot> Columns, out System.Collections.Generic.IReadOnlyList<McTableSectionSnapshot> Sections, out McTableDefaultsSnapshot Defaults, out System.Collections.Generic.IReadOnlyList<McTableTextStyleSnapshot> TextStyles)
    {
        Columns = this.Columns;
        Sections = this.Sections;
        Defaults = this.Defaults;
        TextStyles = this.TextStyles;
    }
}
