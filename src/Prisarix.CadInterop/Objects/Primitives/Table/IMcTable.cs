/*
 * Declares a table entity as a setter group followed by a getter group. The groups cover structure
 * (counts, sizes, sections, row and column moves, merges), per-cell text and formatting,
 * table-wide defaults, paging and scale. Most cell setters have a getter with the same row and
 * column arguments. Row arguments come in two naming forms, plain row and the Abs-suffixed forms
 * used by section, row-move and paging calls. The interface ends with Update and
 * MakeOwnDocumentWorking, which returns a non-null cookie.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

[PublicAPI]
public interface IMcTable : ICadDbEntity
{
    // SetXXX APIs
    void SetColumnCount(int count);
    /// <summary>
    /// Counts are set here and read back through GetRowCount and GetColumnCount.
    /// </summary>
    void SetRowCount(int count);
    void SetColumnWidth(int column, double width);
    void SetColumnHidden(int column, bool hidden);
    void SetRowHeight(int row, double height);
    /// <summary>
    /// Takes a starting row, a section type and a row count; GetSectionType reads a type back for a
    /// single row.
    /// </summary>
    void AddSection(int rowAbs, McTableSectionType section, int rowCount);
    void DeleteRow(int fromAbs, int count);
    /// <summary>
    /// CopyRow, AppendRowCopy, AppendColumnCopy and CopyColumn share a withContent flag, while
    /// Regroup has its own copyContent flag.
    /// </summary>
    void CopyRow(int sourceAbs, int toAbs, int count, bool withContent);
    void InsertRow(int toAbs, int count);
    void AppendRow(int count);
    void AppendRowCopy(int sourceAbs, int count, bool withContent);
    /// <summary>
    /// Each row move, copy, insert or delete has a column counterpart with the same argument shape:
    /// a source or target position plus a count.
    /// </summary>
    void MoveRow(int fromAbs, int toAbs, int count);
    void UpdateSystemRows();
    void InsertColumn(int toAbs, int count);
    void AppendColumn(int count);
    void AppendColumnCopy(int sourceAbs, int count, bool withContent);
    void DeleteColumn(int fromAbs, int count);
    void MoveColumn(int fromAbs, int toAbs, int count);
    void CopyColumn(int sourceAbs, int toAbs, int count, bool withContent);
    void SetCellText(int row, int column, [NotNull] string text);
    void SetCellHorizontalAlignment(int row, int column, McTableHorizontalAlignment alignment);
    void SetCellVerticalAlignment(int row, int column, McTableVerticalAlignment alignment);
    void SetCellHorizontalFit(int row, int column, McTableHorizontalFit fit);
    void SetCellVerticalFit(int row, int column, McTableVerticalFit fit);
    void SetCellTextStyle(int row, int column, [NotNull] string style);
    void SetCellTextHeight(int row, int column, double height);
    void SetCellTextColor(int row, int column, Color color);
    /// <summary>
    /// The weight is an int per side. McTableBorderSide is a flags enum, so sides combine; for
    /// example, Left | Top is 3.
    /// </summary>
    void SetCellBorder(int row, int column, McTableBorderSide side, int weight);
    void SetCellBorderColor(int row, int column, McTableBorderSide side, Color color);
    /// <summary>
    /// Merge, Unmerge and Regroup all act on a McTableCellRange, and GetCellRange returns the range
    /// for a given cell.
    /// </summary>
    void Merge(McTableCellRange range);
    void Unmerge(McTableCellRange range);
    void Regroup(McTableCellRange range, int rows, int columns, bool copyContent);
    /// <summary>
    /// SetPageSingle, SetPageLength and SetPageHeight match by name the Single, ByRowCount and
    /// ByHeight values that GetPageMode returns.
    /// </summary>
    void SetPageSingle();
    void SetPageLength(int maxRowsPerPage);
    void SetPageHeight(double maxHeight);
    void SetPageBreak(int rowAbs);
    void DeletePageBreak(int rowAbs);
    void SetPageOrigin(int page, CadPoint3D origin);
    void SetUpToDown(bool upToDown);
    /// <summary>
    /// The default setters mirror the per-cell alignment, fit, style, height and color setters,
    /// without row and column arguments.
    /// </summary>
    void SetDefaultHorizontalAlignment(McTableHorizontalAlignment alignment);
    void SetDefaultVerticalAlignment(McTableVerticalAlignment alignment);
    void SetDefaultHorizontalFit(McTableHorizontalFit fit);
    void SetDefaultVerticalFit(McTableVerticalFit fit);
    void SetDefaultTextStyle([NotNull] string style);
    void SetDefaultTextHeight(double height);
    void SetDefaultTextColor(Color color);
    void SetScale(double scale);
    /// <summary>
    /// Separators are passed as one string, not as a single char.
    /// </summary>
    void SetDecimalSeparators([NotNull] string separators);
    void SetCellTextScale(int row, int column, double scale);
    void SetCellTextIndent(int row, int column, double indent);
    void SetCellTextVerticalIndent(int row, int column, double indent);
    void SetCellLineSpacing(int row, int column, double spacing);
    /// <summary>
    /// Text weight is an int, while scale, indents, spacing, angle and oblique are doubles.
    /// </summary>
    void SetCellTextWeight(int row, int column, int weight);
    void SetCellTextAngle(int row, int column, double angle);
    void SetCellTextOblique(int row, int column, double oblique);
    /// <summary>
    /// Effects are McTableTextEffects flags; for example, Underline plus Overline is 4 | 1024 =
    /// 1028.
    /// </summary>
    void SetCellTextEffects(int row, int column, McTableTextEffects effects);
    void SetCellFillColor(int row, int column, Color color);
    void SetCellEnabled(int row, int column, bool enabled);
    void SetCellWipeout(int row, int column, bool wipeout);
    void SetCellPlaceBelow(int row, int column, bool placeBelow);
    /// <summary>
    /// Value type and precision each take their own enum; precision uses -1 for Auto and 0 for
    /// Integer.
    /// </summary>
    void SetCellValueType(int row, int column, McTableCellValueType valueType);
    void SetCellPrecision(int row, int column, McTableCellPrecision precision);
    void SetCellShowTrailingZeros(int row, int column, bool showTrailingZeros);

    // GetXXX APIs
    int GetColumnCount();
    int GetRowCount();
    double GetColumnWidth(int column);
    bool GetColumnHidden(int column);
    double GetRowHeight(int row);
    /// <summary>
    /// A second row-height getter beside GetRowHeight; it has no matching setter.
    /// </summary>
    double GetDrawnRowHeight(int row);
    McTableSectionType GetSectionType(int rowAbs);

    [NotNull]
    string GetCellText(int row, int column);

    McTableHorizontalAlignment GetCellHorizontalAlignment(int row, int column);
    McTableVerticalAlignment GetCellVerticalAlignment(int row, int column);
    McTableHorizontalFit GetCellHorizontalFit(int row, int column);
    McTableVerticalFit GetCellVerticalFit(int row, int column);

    [NotNull]
    string GetCellTextStyle(int row, int column);

    double GetCellTextHeight(int row, int column);
    Color GetCellTextColor(int row, int column);
    int GetCellBorder(int row, int column, McTableBorderSide side);
    Color GetCellBorderColor(int row, int column, McTableBorderSide side);
    McTableCellRange GetCellRange(int row, int column);
    McTablePageMode GetPageMode();
    int GetPageLength();
    double GetPageHeight();
    int GetPageCount();
    /// <summary>
    /// Follows the Try pattern: check the bool result before using the out page value.
    /// </summary>
    bool TryGetPageOfRow(int rowAbs, out int page);
    CadPoint3D GetPageOrigin(int page);

    /// <summary>
    /// Returns a non-null DbExtents for the given page index.
    /// </summary>
    [NotNull]
    DbExtents GetPageBounds(int page);

    bool GetUpToDown();
    McTableHorizontalAlignment GetDefaultHorizontalAlignment();
    McTableVerticalAlignment GetDefaultVerticalAlignment();
    McTableHorizontalFit GetDefaultHorizontalFit();
    McTableVerticalFit GetDefaultVerticalFit();

    [NotNull]
    string GetDefaultTextStyle();

    double GetDefaultTextHeight();
    Color GetDefaultTextColor();
    double GetScale();

    [NotNull]
    string GetDecimalSeparators();

    double GetCellTextScale(int row, int column);
    double GetCellTextIndent(int row, int column);
    double GetCellTextVerticalIndent(int row, int column);
    double GetCellLineSpacing(int row, int column);
    int GetCellTextWeight(int row, int column);
    double GetCellTextAngle(int row, int column);
    double GetCellTextOblique(int row, int column);
    McTableTextEffects GetCellTextEffects(int row, int column);
    Color GetCellFillColor(int row, int column);
    bool GetCellEnabled(int row, int column);
    bool GetCellWipeout(int row, int column);
    bool GetCellPlaceBelow(int row, int column);
    McTableCellValueType GetCellValueType(int row, int column);
    McTableCellPrecision GetCellPrecision(int row, int column);
    bool GetCellShowTrailingZeros(int row, int column);

    void Update();
    [NotNull]
    IMcWorkingDocumentCookie MakeOwnDocumentWorking();
}

/// <summary>
/// Adds no members; it joins IMcTable with ICadDbObjectInternal for internal callers.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IMcTableInternal : IMcTable, ICadDbObjectInternal
{
}
