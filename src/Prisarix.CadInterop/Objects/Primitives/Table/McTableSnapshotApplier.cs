namespace Prisarix.CadInterop.Objects.Primitives.Table;

using JetBrains.Annotations;
using Prisarix.Common.Guard;

/// <summary>
/// Записывает снимок таблицы в целевую таблицу в порядке, подчиняющемся зависимостям модели:
/// описания стилей до таблицы, удаление лишнего до добавления нового, умолчания до их применения,
/// слияния после содержимого, страницы после структуры.
/// </summary>
/// <remarks>
/// Удаление строк через <c>McTable::deleteRows</c> удаляет только содержимое ячеек, но не сами строки:
/// заполненная таблица после удаления остаётся со строками. Для очистки используется
/// <c>McTable::deleteRow</c>, удаляющий полную высоту строки. Аналогично для колонок.
/// </remarks>
internal static class McTableSnapshotApplier
{
    /// <summary>
    /// Записывает снимок в целевую таблицу.
    /// </summary>
    /// <param name="cadEnvironment">Корневой контекст среды CAD.</param>
    /// <param name="database">База данных, в которую записываются стили текста снимка.</param>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="snapshot">Снимок состояния таблицы для раскладки в цель.</param>
    internal static void Apply(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database, [NotNull] IMcTable target, [NotNull] McTableSnapshot snapshot)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized);
        Guard.ThrowIf.Argument.IsNull(database);
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(snapshot);

        // Text styles go into the database before the table is touched, so styles named by the
        // table defaults and cells already exist when they are set.
        McTableTextStyleSnapshotter.WriteStyles(cadEnvironment, database, snapshot.TextStyles);
        ApplyTable(target, snapshot);
    }

    /// <summary>
    /// Перезаписывает состояние таблицы по данным снимка.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="snapshot">Источник состояния таблицы.</param>
    private static void ApplyTable([NotNull] IMcTable target, [NotNull] McTableSnapshot snapshot)
    {
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(snapshot);

        // The plan is built from the snapshot alone, before any change, so if planning throws the
        // target is left as it was.
        McTableSectionPlan plan = McTableSectionPlanner.Plan(snapshot.Sections);

        // Сначала снимаются объединения, затем удаляются строки: разделы раскладываются заново
        UnmergeAll(target);
        DeleteAllRows(target);
        EnsureColumnCount(target, snapshot.Columns.Count);
        ExecuteSectionPlan(target, plan);

        // Row kinds are read back from the target after the plan ran, so placement works from the
        // rows the table really holds, not from the counts the plan asked for.
        System.Collections.Generic.IReadOnlyList<McTablePlacedSection> placedSections = McTableSectionPlacer.Place(plan.Steps, RowKindsOf(target));

        ApplyColumns(target, snapshot.Columns);
        ApplyRowHeights(target, placedSections);
        // Defaults are written before the cells, which are written against the same defaults.
        // Merges follow the cell content, and page mode comes last, after the structure is final.
        ApplyDefaults(target, snapshot.Defaults);
        ApplyCells(target, placedSections, snapshot.Defaults);
        ApplyMerges(target, placedSections);
        // A Direct page mode throws here, after rows, columns, cells and merges have already been
        // written to the target.
        ApplyPageMode(target, snapshot.Defaults);
    }

    /// <summary>
    /// Приводит целевую таблицу к <paramref name="columnCount"/> столбцам: при нуле требуемых столбцов
    /// <c>setColumnCount</c> молча ничего не делает, поэтому удаление выполняется вручную.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="columnCount">Требуемое число столбцов.</param>
    private static void EnsureColumnCount([NotNull] IMcTable target, int columnCount)
    {
        if (columnCount == 0)
        {
            DeleteAllColumns(target);
        }
        else
        {
            target.SetColumnCount(columnCount);
        }
    }

    /// <summary>
    /// Удаляет все столбцы целевой таблицы: <c>setColumnCount(0)</c> и <c>deleteColumns(0, n)</c> в этой
    /// версии молча ничего не делают, а <c>deleteColumn(0, n)</c> удаляет столбцы полной шириной.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    private static void DeleteAllColumns([NotNull] IMcTable target)
    {
        int existing = target.GetColumnCount();
        // The call is skipped on a table with no columns; otherwise one call removes columns 0 to
        // existing - 1.
        if (existing > 0)
        {
            target.DeleteColumn(fromAbs: 0, count: existing);
        }
    }

    /// <summary>
    /// Сбрасывает все объединения ячеек целевой таблицы.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    private static void UnmergeAll([NotNull] IMcTable target)
    {
        int rowCount = target.GetRowCount();
        int columnCount = target.GetColumnCount();
        // An empty dimension would give a last index of -1, so no range is built. Example: 3 rows
        // and 4 columns give columns 0..3 and rows 0..2.
        if (rowCount > 0 && columnCount > 0)
        {
            target.Unmerge(new McTableCellRange(firstColumn: 0, firstRow: 0, lastColumn: columnCount - 1, lastRow: rowCount - 1));
        }
    }

    /// <summary>
    /// Полностью удаляет строки целевой таблицы: <c>deleteRows</c> на этой версии очищает их, не удаляя,
    /// а <c>setRowCount(0)</c> молча ничего не делает — оба равно не дают пустой таблицы.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    private static void DeleteAllRows([NotNull] IMcTable target)
    {
        int rowCount = target.GetRowCount();
        // One call removes rows 0 to rowCount - 1; nothing is called on a table without rows.
        if (rowCount > 0)
        {
            target.DeleteRow(fromAbs: 0, count: rowCount);
        }
    }

    /// <summary>
    /// Выполняет план секций: добавляет начальные строки данных и остальные разделы, затем удаляет строку-заглушку.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="plan">План секций из снимка.</param>
    private static void ExecuteSectionPlan([NotNull] IMcTable target, [NotNull] McTableSectionPlan plan)
    {
        // All data rows are added at row 0 in one call, before the other sections; data steps in
        // the loop below only move the position past them.
        if (plan.InitialDataRowCount > 0)
        {
            target.AddSection(rowAbs: 0, McTableSectionType.Data, plan.InitialDataRowCount);
        }

        // This is the absolute row in the target where the current step's rows begin.
        int rowPosition = 0;
        int? placeholderRow = null;
        foreach (McTableSectionStep step in plan.Steps)
        {
            McTableSectionSnapshot? section = step.Section;
            if (section is null)
            {
                // шаг-заглушка соответствует строке, которую хранит пустая таблица; она удаляется после раскладки
                placeholderRow = rowPosition;
                rowPosition++;
            }
            else if (section.Kind == McTableSectionType.Data)
            {
                // строки данных уже добавлены в начале плана
                rowPosition += step.RowCount;
            }
            else
            {
                int rowsBefore = target.GetRowCount();
                target.AddSection(rowPosition, section.Kind, step.RowCount);
                // The position advances by how much the table actually grew, not by step.RowCount,
                // so later sections land after what AddSection really added. Example: if the table
                // grows from 5 to 8 rows for a request of 2, the position moves by 3.
                rowPosition += target.GetRowCount() - rowsBefore;
            }
        }

        // The placeholder row is deleted only after every section is added, so the positions
        // counted in the loop stay valid while it runs.
        if (placeholderRow is { } rowIndex)
        {
            target.DeleteRow(rowIndex, count: 1);
        }
    }

    /// <summary>
    /// Возвращает типы секций всех строк целевой таблицы в порядке сверху вниз.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <returns>Типы секций строк сверху вниз.</returns>
    [NotNull]
    private static System.Collections.Generic.IReadOnlyList<McTableSectionType> RowKindsOf([NotNull] IMcTable target)
    {
        // The array is sized from the row count at call time, after the placeholder row has been
        // removed.
        McTableSectionType[] kinds = new McTableSectionType[target.GetRowCount()];
        for (int row = 0; row < kinds.Length; row++)
        {
            kinds[row] = target.GetSectionType(row);
        }

        return kinds;
    }

    /// <summary>
    /// Записывает ширину и признак скрытия каждого столбца.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="columns">Столбцы снимка.</param>
    private static void ApplyColumns([NotNull] IMcTable target, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTableColumnSnapshot> columns)
    {
        // Only the snapshot's columns are written; EnsureColumnCount has already set the target to
        // that count.
        for (int column = 0; column < columns.Count; column++)
        {
            target.SetColumnWidth(column, columns[column].Width);
            target.SetColumnHidden(column, columns[column].Hidden);
        }
    }

    /// <summary>
    /// Записывает высоты строк размещённых секций.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="placedSections">Размещённые секции.</param>
    private static void ApplyRowHeights([NotNull] IMcTable target, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTablePlacedSection> placedSections)
    {
        foreach (McTablePlacedSection placed in placedSections)
        {
            System.Collections.Generic.IReadOnlyList<McTableRowSnapshot> rows = placed.Section.Rows;
            // Only the placed rows of a section are written. Example: FirstSectionRow 2 and
            // RowCount 3 write section rows 2, 3 and 4 at the absolute rows given by RowAbsOf.
            for (int sectionRow = placed.FirstSectionRow; sectionRow < placed.FirstSectionRow + placed.RowCount; sectionRow++)
            {
                target.SetRowHeight(placed.RowAbsOf(sectionRow), rows[sectionRow].Height);
            }
        }
    }

    /// <summary>
    /// Записывает умолчания таблицы. Стиль текста по умолчанию и десятичные разделители записываются, только если заданы.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="defaults">Умолчания снимка.</param>
    private static void ApplyDefaults([NotNull] IMcTable target, [NotNull] McTableDefaultsSnapshot defaults)
    {
        target.SetUpToDown(defaults.UpToDown);
        target.SetDefaultHorizontalAlignment(defaults.HorizontalAlignment);
        target.SetDefaultVerticalAlignment(defaults.VerticalAlignment);
        target.SetDefaultHorizontalFit(defaults.HorizontalFit);
        target.SetDefaultVerticalFit(defaults.VerticalFit);
        if (!string.IsNullOrEmpty(defaults.TextStyle))
        {
            // записывается только именованный стиль
            target.SetDefaultTextStyle(defaults.TextStyle);
        }

        target.SetDefaultTextHeight(defaults.TextHeight);
        target.SetDefaultTextColor(defaults.TextColor);

        // A null or empty string leaves the target's separators unchanged.
        if (!string.IsNullOrEmpty(defaults.DecimalSeparators))
        {
            target.SetDecimalSeparators(defaults.DecimalSeparators);
        }
    }

    /// <summary>
    /// Записывает содержимое и оформление ячеек размещённых секций.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="placedSections">Размещённые секции.</param>
    /// <param name="defaults">Умолчания снимка как контекст записи ячейки.</param>
    private static void ApplyCells([NotNull] IMcTable target, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTablePlacedSection> placedSections, [NotNull] McTableDefaultsSnapshot defaults)
    {
        foreach (McTablePlacedSection placed in placedSections)
        {
            foreach (McTableCellSnapshot cell in placed.Section.Cells)
            {
                // Cells of section rows that were not placed are skipped.
                if (placed.IsPlaced(cell.Row))
                {
                    McTableCellApplier.Apply(target, placed.RowAbsOf(cell.Row), cell, defaults);
                }
            }
        }
    }

    /// <summary>
    /// Записывает объединения ячеек размещённых секций.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="placedSections">Размещённые секции.</param>
    private static void ApplyMerges([NotNull] IMcTable target, [NotNull, ItemNotNull] System.Collections.Generic.IReadOnlyList<McTablePlacedSection> placedSections)
    {
        foreach (McTablePlacedSection placed in placedSections)
        {
            foreach (McTableCellRange merge in placed.Section.Merges)
            {
                // A merge is written only if both its first and last rows were placed; its columns
                // are used unchanged.
                if (placed.IsPlaced(merge.FirstRow) && placed.IsPlaced(merge.LastRow))
                {
                    target.Merge(new McTableCellRange(
                        merge.FirstColumn,
                        placed.RowAbsOf(merge.FirstRow),
                        merge.LastColumn,
                        placed.RowAbsOf(merge.LastRow)));
                }
            }
        }
    }

    /// <summary>
    /// Записывает режим страниц таблицы. Режим ручных разрывов страниц снимком не поддерживается.
    /// </summary>
    /// <param name="target">Целевой табличный объект.</param>
    /// <param name="defaults">Умолчания снимка.</param>
    private static void ApplyPageMode([NotNull] IMcTable target, [NotNull] McTableDefaultsSnapshot defaults)
    {
        switch (defaults.PageMode)
        {
            case McTablePageMode.ByRowCount:
                target.SetPageLength(defaults.PageLength);
                break;
            case McTablePageMode.ByHeight:
                target.SetPageHeight(defaults.PageHeight);
                break;
            case McTablePageMode.Single:
                target.SetPageSingle();
                break;
            case McTablePageMode.Direct:
                throw new System.NotImplementedException("snapshot does not support pages split by manual page breaks");
            default:
                throw new System.ArgumentOutOfRangeException(nameof(defaults), defaults.PageMode, null);
        }
    }
}
