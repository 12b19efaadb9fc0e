namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>Дополнения типа McTableSectionType, обобщающие заголовочные и нижние разделы, чтобы не повторять длинное перечисление.</summary>
internal static class McTableSectionTypeExtensions
{
    /// <summary>Разделы только в строках заголовка: общий, первый, средний и последний.</summary>
    internal static bool IsHeader(this McTableSectionType section)
    {
        // Any value not listed returns false, so a header variant added to McTableSectionType must
        // also be added here.
        return section is McTableSectionType.Header or McTableSectionType.HeaderFirst or McTableSectionType.HeaderMiddle or McTableSectionType.HeaderLast;
    }

    /// <summary>Разделы только в строках нижних колонтитулов: общий, первый, средний и последний.</summary>
    internal static bool IsFooter(this McTableSectionType section)
    {
        // Footer and header checks are separate, so one section value could match both only if it
        // were listed in both patterns.
        return section is McTableSectionType.Footer or McTableSectionType.FooterFirst or McTableSectionType.FooterMiddle or McTableSectionType.FooterLast;
    }
}
