namespace Prisarix.CadInterop.Objects.Primitives.Table;

using JetBrains.Annotations;
using Prisarix.Common.Guard;

/// <summary>
/// Создаёт снимок существующей таблицы: читает её полное состояние и
/// раскладывает строки в разделы по типу секции, считая строки и объединения раздела от его первой строки.
/// </summary>
internal static class McTableSnapshotCapturer
{
    /// <summary>
    /// Создаёт снимок таблицы вместе со стилями текста, на которые она ссылается.
    /// </summary>
    /// <param name="cadEnvironment">Корневой контекст среды CAD типизированного слоя.</param>
    /// <param name="database">База данных, из которой читаются стили текста.</param>
    /// <param name="source">Источник состояния таблицы на чтение.</param>
    /// <returns>Снимок состояния таблицы.</returns>
    [NotNull]
    internal static McTableSnapshot Capture(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database, [NotNull] IMcTable source)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(source);

        // The table colour is resolved once, and the same value bakes every relative colour in the
        // snapshot: cells, borders and the default text colour.
        Color resolvedColor = ResolveEntityColor(cadEnvironment, source.Color(), source.LayerId());
        McTableSnapshot tableSnapshot = CaptureTable(source, resolvedColor);
        // Text styles are captured from the finished table snapshot, so the record is built first
        // and then copied with TextStyles set.
        return tableSnapshot with
        {
            TextStyles = McTableTextStyleSnapshotter.Capture(cadEnvironment, database, tableSnapshot),
        };
    }

    /// <summary>
    /// Читает состояние таблицы в снимок.
    /// </summary>
    /// <param name="source">Источник на чтение.</param>
    /// <param name="resolvedColor">Разрешённый цвет таблицы для запекания относительных форм цвета.</param>
    /// <returns>Снимок состояния таблицы.</returns>
    [NotNull]
    private static McTableSnapshot CaptureTable([NotNull] IMcTable source, Color resolvedColor)
    {
        Guard.ThrowIf.Argument.IsNull(source);

        // Both counts are read once; the column count is reused for every section and cell.
        int columnCount = source.GetColumnCount();
        int rowCount = source.GetRowCount();

        System.Collections.Generic.List<McTableColumnSnapshot> columns = new(columnCount);
        for (int column = 0; column < columnCount; column++)
        {
            columns.Add(new McTableColumnSnapshot(Width: source.GetColumnWidth(column), Hidden: source.GetColumnHidden(column)));
        }

        System.Collections.Generic.List<McTableSectionSnapshot> sections = new();
        int sectionFirstRow = 0;
        // Rows are grouped into runs of one section type, so a type split by another type yields
        // two sections. Example: types Header, Data, Data, Header give sections [0,1), [1,3) and
        // [3,4). A table with no rows gives no sections.
        while (sectionFirstRow < rowCount)
        {
            McTableSectionType sectionType = source.GetSectionType(sectionFirstRow);
            // A section always has at least one row, since it starts at a row that exists.
            int endRow = sectionFirstRow + 1;
            while (endRow < rowCount && source.GetSectionType(endRow) == sectionType)
            {
                endRow++;
            }

            sections.Add(CaptureSection(source, sectionType, sectionFirstRow, endRow, columnCount, resolvedColor));
            sectionFirstRow = endRow;
        }

        McTableDefaultsSnapshot defaults = CaptureDefaults(source, resolvedColor);

        // стили текста дописывает вызывающий код
        return new McTableSnapshot(Columns: columns, Sections: sections, Defaults: defaults, TextStyles: System.Array.Empty<McTableTextStyleSnapshot>());
    }

    /// <summary>
    /// Читает раздел в снимок: строки и ячейки со строками раздела от нуля и объединениями ячеек с координатами в разделе.
    /// </summary>
    /// <param name="source">Источник на чтение.</param>
    /// <param name="kind">Тип секции для записи.</param>
    /// <param name="firstRow">Исходная абсолютная строка первой строки раздела.</param>
    /// <param name="endRow">Исходная абсолютная строка после последней строки раздела.</param>
    /// <param name="columnCount">Число столбцов таблицы.</param>
    /// <param name="resolvedColor">Разрешённый цвет таблицы для запекания относительных форм цвета.</param>
    /// <returns>Снимок состояния раздела.</returns>
    [NotNull]
    private static McTableSectionSnapshot CaptureSection([NotNull] IMcTable source, McTableSectionType kind, int firstRow, int endRow, int columnCount, Color resolvedColor)
    {
        System.Collections.Generic.List<McTableRowSnapshot> rows = new(endRow - firstRow);
        System.Collections.Generic.List<McTableCellSnapshot> cells = new((endRow - firstRow) * columnCount);
        System.Collections.Generic.List<McTableCellRange> merges = new();

        for (int absRow = firstRow; absRow < endRow; absRow++)
        {
            rows.Add(new McTableRowSnapshot(Height: source.GetRowHeight(absRow)));

            for (int column = 0; column < columnCount; column++)
            {
                // Rows are stored relative to the section: absolute row 5 in a section starting at
                // row 4 is stored as row 1.
                cells.Add(CaptureCell(source, absRow, column, sectionRow: absRow - firstRow, resolvedColor));

                // объединение берётся от верхнего левого начала и записывается только полностью внутри раздела
                McTableCellRange range = source.GetCellRange(absRow, column);
                // Example: with firstRow 4 and endRow 7, a merge over rows 5..6 and columns 1..2
                // is stored as rows 1..2. A merge over rows 6..7 is dropped, because 7 is not
                // below endRow.
                if (IsMergeOrigin(range, absRow, column) && range.LastRow < endRow)
                {
                    merges.Add(new McTableCellRange(
                        range.FirstColumn,
                        range.FirstRow - firstRow,
                        range.LastColumn,
                        range.LastRow - firstRow));
                }
            }
        }

        return new McTableSectionSnapshot(kind, rows, cells, merges);
    }

    /// <summary>
    /// Читает умолчания таблицы в снимок.
    /// </summary>
    /// <param name="source">Источник на чтение.</param>
    /// <param name="resolvedColor">Разрешённый цвет таблицы для запекания относительной формы цвета текста.</param>
    /// <returns>Снимок умолчаний таблицы.</returns>
    [NotNull]
    private static McTableDefaultsSnapshot CaptureDefaults([NotNull] IMcTable source, Color resolvedColor)
    {
        // Page length and page height are both read whatever the page mode, so the applier can
        // pick the one the mode needs.
        return new McTableDefaultsSnapshot(
            UpToDown: source.GetUpToDown(),
            HorizontalAlignment: source.GetDefaultHorizontalAlignment(),
            VerticalAlignment: source.GetDefaultVerticalAlignment(),
            HorizontalFit: source.GetDefaultHorizontalFit(),
            VerticalFit: source.GetDefaultVerticalFit(),
            TextStyle: source.GetDefaultTextStyle(),
            TextHeight: source.GetDefaultTextHeight(),
            TextColor: Bake(source.GetDefaultTextColor(), resolvedColor),
            PageMode: source.GetPageMode(),
            PageLength: source.GetPageLength(),
            PageHeight: source.GetPageHeight(),
            DecimalSeparators: source.GetDecimalSeparators());
    }

    /// <summary>
    /// Читает состояние ячейки в снимок ячейки; относительные формы цветов запекаются по цвету таблицы, заливка «Нет» сохраняется.
    /// </summary>
    /// <param name="source">Источник на чтение.</param>
    /// <param name="row">Абсолютная строка ячейки.</param>
    /// <param name="column">Столбец ячейки.</param>
    /// <param name="sectionRow">Нулевой индекс строки ячейки в снимке раздела.</param>
    /// <param name="resolvedColor">Разрешённый цвет таблицы для запекания относительных форм цвета.</param>
    /// <returns>Снимок ячейки таблицы.</returns>
    [NotNull]
    private static McTableCellSnapshot CaptureCell([NotNull] IMcTable source, int row, int column, int sectionRow, Color resolvedColor)
    {
        McTableCellBorder left = CaptureBorder(source, row, column, McTableBorderSide.Left, resolvedColor);
        McTableCellBorder top = CaptureBorder(source, row, column, McTableBorderSide.Top, resolvedColor);
        McTableCellBorder right = CaptureBorder(source, row, column, McTableBorderSide.Right, resolvedColor);
        McTableCellBorder bottom = CaptureBorder(source, row, column, McTableBorderSide.Bottom, resolvedColor);

        double scale = source.GetCellTextScale(row, column);
        double indent = source.GetCellTextIndent(row, column);
        double verticalIndent = source.GetCellTextVerticalIndent(row, column);
        double lineSpacing = source.GetCellLineSpacing(row, column);
        int weight = source.GetCellTextWeight(row, column);
        double angle = source.GetCellTextAngle(row, column);
        double oblique = source.GetCellTextOblique(row, column);
        McTableTextEffects effects = source.GetCellTextEffects(row, column);

        Color fillColor = BakeFill(source.GetCellFillColor(row, column), resolvedColor);
        bool wipeout = source.GetCellWipeout(row, column);
        bool placeBelow = source.GetCellPlaceBelow(row, column);
        bool enabled = source.GetCellEnabled(row, column);

        McTableCellValueFormat valueFormat = new(
            Type: source.GetCellValueType(row, column),
            Precision: source.GetCellPrecision(row, column),
            ShowTrailingZeros: source.GetCellShowTrailingZeros(row, column));

        return new McTableCellSnapshot(
            Row: sectionRow,
            Column: column,
            Text: source.GetCellText(row, column),
            HorizontalAlignment: source.GetCellHorizontalAlignment(row, column),
            VerticalAlignment: source.GetCellVerticalAlignment(row, column),
            HorizontalFit: source.GetCellHorizontalFit(row, column),
            VerticalFit: source.GetCellVerticalFit(row, column),
            TextStyle: source.GetCellTextStyle(row, column),
            TextHeight: source.GetCellTextHeight(row, column),
            TextColor: Bake(source.GetCellTextColor(row, column), resolvedColor),
            Left: left,
            Top: top,
            Right: right,
            Bottom: bottom,
            TextScale: scale,
            TextIndent: indent,
            TextVerticalIndent: verticalIndent,
            LineSpacing: lineSpacing,
            TextWeight: weight,
            TextAngle: angle,
            TextOblique: oblique,
            Effects: effects,
            FillColor: fillColor,
            Wipeout: wipeout,
            PlaceBelow: placeBelow,
            Enabled: enabled,
            ValueFormat: valueFormat);
    }

    /// <summary>
    /// Читает грань ячейки в снимок грани: тип грани и её цвет, запечённый по цвету таблицы.
    /// </summary>
    /// <param name="source">Источник на чтение.</param>
    /// <param name="row">Абсолютная строка ячейки.</param>
    /// <param name="column">Столбец ячейки.</param>
    /// <param name="side">Сторона ячейки.</param>
    /// <param name="resolvedColor">Разрешённый цвет таблицы для запекания относительной формы цвета грани.</param>
    /// <returns>Снимок грани.</returns>
    [NotNull]
    private static McTableCellBorder CaptureBorder([NotNull] IMcTable source, int row, int column, McTableBorderSide side, Color resolvedColor)
    {
        return new McTableCellBorder(
            Weight: source.GetCellBorder(row, column, side),
            Color: Bake(source.GetCellBorderColor(row, column, side), resolvedColor));
    }

    /// <summary>
    /// Определяет, начинает ли ячейка свою область объединения: её столбец и строка — левый верхний угол области.
    /// </summary>
    /// <param name="range">Область объединения ячейки.</param>
    /// <param name="row">Строка ячейки.</param>
    /// <param name="column">Столбец ячейки.</param>
    /// <returns>True, если <paramref name="range"/> шире одной ячейки и начинается в этой ячейке.</returns>
    private static bool IsMergeOrigin(McTableCellRange range, int row, int column)
    {
        // A single-cell range is not a merge. Example: columns 2..2 and rows 3..3 return false.
        // Columns 2..4 on row 3 return true only for the cell at row 3, column 2.
        return (range.LastColumn > range.FirstColumn || range.LastRow > range.FirstRow)
            && range.FirstColumn == column && range.FirstRow == row;
    }

    /// <summary>
    /// «Запекает» относительную форму цвета: если цвет не собственный, а цвет таблицы разрешён в собственный, возвращается цвет таблицы.
    /// Собственные цвета не изменяются.
    /// </summary>
    /// <param name="color">Цвет для запекания.</param>
    /// <param name="resolvedColor">Разрешённый цвет таблицы.</param>
    /// <returns>Запечённый цвет.</returns>
    private static Color Bake(Color color, Color resolvedColor)
    {
        // If the table colour could not be resolved to an own colour, relative colours are kept as
        // they are. Example: a ByLayer border on a table resolved to own red becomes own red.
        if (color.ColorMode != ColorMode.Own && resolvedColor.ColorMode == ColorMode.Own)
        {
            return resolvedColor;
        }

        return color;
    }

    /// <summary>
    /// «Запекает» цвет заливки: «Нет» не меняется, остальные формы запекаются.
    /// </summary>
    /// <param name="fillColor">Цвет заливки для запекания.</param>
    /// <param name="resolvedColor">Разрешённый цвет таблицы.</param>
    /// <returns>Запечённый цвет заливки.</returns>
    private static Color BakeFill(Color fillColor, Color resolvedColor)
    {
        // A None fill means no fill; baking it would turn it into the table colour.
        return fillColor.ColorMode == ColorMode.None ? fillColor : Bake(fillColor, resolvedColor);
    }

    /// <summary>
    /// Разрешает цвет таблицы: собственный цвет возвращается как есть, иначе берётся цвет слоя, если он задан в RGB.
    /// </summary>
    /// <param name="cadEnvironment">Корневой контекст среды CAD типизированного слоя.</param>
    /// <param name="entityColor">Цвет таблицы.</param>
    /// <param name="layerId">Идентификатор слоя таблицы.</param>
    /// <returns>Разрешённый цвет таблицы или исходный цвет, если разрешить его не удалось.</returns>
    private static Color ResolveEntityColor(CadEnvironment cadEnvironment, Color entityColor, ObjectId layerId)
    {
        if (entityColor.ColorMode == ColorMode.Own)
        {
            return entityColor;
        }

        // The layer is opened for reading and closed in finally, also when reading its colour
        // throws.
        if (cadEnvironment.OpenCadObjectService.TryOpen(layerId, OpenMode.ForRead, out IDbLayerTableRecord layer))
        {
            try
            {
                Color layerColor = layer.Color;
                // Only a layer colour that carries RGB replaces the table colour. It is copied as
                // an own colour so that Bake will use it.
                if (HasRgb(layerColor.ColorMode))
                {
                    return new Color(red: layerColor.Red, green: layerColor.Green, blue: layerColor.Blue, ColorMode.Own);
                }
            }
            finally
            {
                layer.Close();
            }
        }

        // This is returned when the layer cannot be opened or its colour is ByLayer, ByBlock or
        // None. The result is then not an own colour, and Bake leaves colours unchanged.
        return entityColor;
    }

    /// <summary>
    /// Определяет, несёт ли форма цвета значения RGB.
    /// </summary>
    /// <param name="mode">Форма цвета.</param>
    /// <returns>True, если форма цвета не по слою, не по блоку и не «Нет».</returns>
    private static bool HasRgb(ColorMode mode)
    {
        // Every other mode, including own, counts as carrying RGB.
        return mode != ColorMode.ByLayer && mode != ColorMode.ByBlock && mode != ColorMode.None;
    }
}
