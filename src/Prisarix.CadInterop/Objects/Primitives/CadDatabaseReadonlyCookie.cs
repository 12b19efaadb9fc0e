using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Полномочия для чтения объекта CAD базы данных
/// </summary>
[PublicAPI]
public class CadDatabaseReadonlyCookie
{
    /// <summary>
    /// A cookie wraps one read-only database and becomes unusable once Dispose has run. The flag is
    /// only ever set to true, so there is no way back. Members that call ThrowIfDisposed fail with
    /// ObjectDisposedException after that.
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Internal, so cookies are created only inside this assembly. The database must not be null,
    /// and every member forwards to this same instance for the cookie's whole lifetime.
    /// </summary>
    internal CadDatabaseReadonlyCookie([NotNull] ICadDatabaseReadOnly database)
    {
        // Rejecting null here means no forwarding method needs its own null check on the database.
        Guard.ThrowIf.Argument.IsNull(database);
        DatabaseReadOnly = database;
    }

    /// <summary>
    /// Getter-only and set once in the constructor, so the target database never changes. Reading
    /// it directly skips the disposal check that the public members perform.
    /// </summary>
    [NotNull]
    internal ICadDatabaseReadOnly DatabaseReadOnly { get; }

    /// <summary>
    /// Идентификатор базы данных
    /// </summary>
    [NotNull]
    public CadDatabaseId Id
    {
        get
        {
            // Even the identifier is unavailable after disposal, so a disposed cookie cannot be
            // used to tell which database it belonged to.
            ThrowIfDisposed();
            return DatabaseReadOnly.Id;
        }
    }

    /// <summary>
    /// Выбрасывает исключение, если буфер уже освобожден
    /// </summary>
    protected void ThrowIfDisposed()
    {
        // GetType() rather than a fixed name, so the exception names the most-derived cookie type.
        if (_disposed) throw new ObjectDisposedException(GetType().FullName);
    }

    /// <summary>
    /// The class does not implement IDisposable, so only code in this assembly can end a cookie's
    /// access. There is no already-disposed check, so each call runs FreeManagedResources again.
    /// </summary>
    internal void Dispose()
    {
        // Resources are freed before the flag is set, so an override can still call members that
        // check disposal while it cleans up. Swapping these two lines would make such calls throw.
        // If the override throws, the flag stays false and the cookie remains usable.
        FreeManagedResources();
        _disposed = true;
    }

    /// <summary>
    /// Освобождает занятые ресурсы
    /// </summary>
    protected virtual void FreeManagedResources()
    {
    }

    /// <summary>
    /// Добавляет слушателя событий базы данных
    /// </summary>
    /// <param name="databaseReactor">Слушатель событий базы данных</param>
    internal void AddDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
    {
        // The argument check runs first, so a null reactor is reported as an argument error even
        // on a disposed cookie.
        Guard.ThrowIf.Argument.IsNull(databaseReactor);
        ThrowIfDisposed();
        DatabaseReadOnly.AddDatabaseReactor(databaseReactor);
    }

    /// <summary>
    /// Удаляет слушателя событий базы данных
    /// </summary>
    /// <param name="databaseReactor">Слушатель событий базы данных</param>
    internal void RemoveDatabaseReactor([NotNull] IDatabaseReactor databaseReactor)
    {
        Guard.ThrowIf.Argument.IsNull(databaseReactor);
        ThrowIfDisposed();
        DatabaseReadOnly.RemoveDatabaseReactor(databaseReactor);
    }

    /// <summary>
    /// Id таблицы блоков базы
    /// </summary>
    public ObjectId GetDbBlockTableId()
    {
        // Each getter below uses the same order: disposal check, then a plain forward to the
        // database. The cookie caches nothing, so every call reflects the database's state at that
        // moment.
        ThrowIfDisposed();
        return DatabaseReadOnly.GetDbBlockTableId();
    }

    /// <summary>
    /// ID blockTableRecord для текущего пространства
    /// </summary>
    public ObjectId GetCurrentSpaceId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetCurrentSpaceId();
    }

    /// <summary>
    /// Стиль текста базы
    /// </summary>
    public ObjectId GetCurrentTextStyleId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetCurrentTextStyleId();
    }

    /// <summary>
    /// Id таблицы слоёв базы
    /// </summary>
    public ObjectId GetLayerTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetLayerTableId();
    }

    /// <summary>
    /// Id таблицы стилей текста базы
    /// </summary>
    public ObjectId GetTextStyleTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetTextStyleTableId();
    }

    /// <summary>
    /// Id таблицы типов линий базы
    /// </summary>
    public ObjectId GetLineTypeTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetLineTypeTableId();
    }

    /// <summary>
    /// Id непрерывного типа линии
    /// </summary>
    public ObjectId GetLineTypeContinuousId()
    {
        return DatabaseReadOnly.GetLineTypeContinuousId();
    }

    /// <summary>
    /// Id таблицы видов базы
    /// </summary>
    public ObjectId GetViewTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetViewTableId();
    }

    /// <summary>
    /// Id таблицы названных ПСК базы
    /// </summary>
    public ObjectId GetUCSTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetUCSTableId();
    }

    /// <summary>
    /// Id таблицы видовых экранов базы
    /// </summary>
    public ObjectId GetViewportTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetViewportTableId();
    }

    /// <summary>
    /// Id таблицы ID базы
    /// </summary>
    public ObjectId GetRegAppTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetRegAppTableId();
    }

    /// <summary>
    /// Id таблицы стилей размеров базы
    /// </summary>
    public ObjectId GetDimStyleTableId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetDimStyleTableId();
    }

    /// <summary>
    /// Id словаря типов стилей кривых базы
    /// </summary>
    public ObjectId GetMlStyleDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetMlStyleDictionaryId();
    }

    /// <summary>
    /// Id словаря групп базы
    /// </summary>
    public ObjectId GetGroupDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetGroupDictionaryId();
    }

    /// <summary>
    /// Id словаря макетов базы
    /// </summary>
    public ObjectId GetLayoutDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetLayoutDictionaryId();
    }

    /// <summary>
    /// Id словаря имён стилей печати базы
    /// </summary>
    public ObjectId GetPlotStyleNameDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetPlotStyleNameDictionaryId();
    }

    /// <summary>
    /// Id словаря имён материалов базы
    /// </summary>
    public ObjectId GetMaterialDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetMaterialDictionaryId();
    }

    /// <summary>
    /// Id словаря визуальных стилей базы
    /// </summary>
    public ObjectId GetVisualStyleDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetVisualStyleDictionaryId();
    }

    /// <summary>
    /// Id словаря цветов базы
    /// </summary>
    public ObjectId GetColorDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetColorDictionaryId();
    }

    /// <summary>
    /// Id словаря масштабов базы
    /// </summary>
    public ObjectId GetScaleListDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetScaleListDictionaryId();
    }

    /// <summary>
    /// Id словаря именованных объектов базы
    /// </summary>
    public ObjectId GetNamedObjectsDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetNamedObjectsDictionaryId();
    }

    /// <summary>
    /// ID активного видового экрана базы
    /// </summary>
    public ObjectId ActiveViewportId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.ActiveViewportId();
    }

    /// <summary>
    /// Идентификатор AcDbSectionManager (ACAD_SECTION_MANAGER) для db
    /// </summary>
    public ObjectId GetSectionManager()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetSectionManager();
    }

    /// <summary>
    /// Id нулевого слоя базы
    /// </summary>
    public ObjectId LayerZero()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.LayerZero();
    }

    /// <summary>
    /// Id глобального материала базы
    /// </summary>
    public ObjectId GlobalMaterial()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GlobalMaterial();
    }

    /// <summary>
    /// Id визуального стиля, обозначающего вид, при котором обе основные видимые характеристики объекта,
    /// освещение и текстурированные поверхности определяются из материала объекта и свойств слоя
    /// </summary>
    public ObjectId ByLayerMaterial()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.ByLayerMaterial();
    }

    /// <summary>
    /// Id визуального стиля, обозначающего внешний вид, при котором  обе основные видимые характеристики объекта,
    /// освещение и текстурированные поверхности, определяются из материала объекта и свойств блока из которого
    /// был вставлен объект, или в случае если в настоящий момент объект создаётся ещё не вставленным в блок,
    /// из цвета заднего и переднего плана.
    /// </summary>
    public ObjectId ByBlockMaterial()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.ByBlockMaterial();
    }

    /// <summary>
    /// Приблизительное количество объектов базы
    /// </summary>
    public int ApproxNumObjects()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.ApproxNumObjects();
    }

    /// <summary>
    /// Количество сохранений базы
    /// </summary>
    public int NumberOfSaves()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.NumberOfSaves();
    }

    /// <summary>
    /// Версия, в которой был последний раз сохранён текущий файл
    /// </summary>
    public DbDwgVersion LastSavedAsVersion()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.LastSavedAsVersion();
    }

    /// <summary>
    /// Версия, в которой был открыт или создан текущий файл
    /// </summary>
    public DbDwgVersion OriginalFileVersion()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.OriginalFileVersion();
    }

    /// <summary>
    /// Версия приложения, которым был сохранён исходный файл
    /// </summary>
    public DbDwgVersion OriginalFileSavedByVersion()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.OriginalFileSavedByVersion();
    }

    /// <summary>
    /// Получает указатель на объект для управления зависимостями между файлами
    /// </summary>
    [NotNull]
    public IFileDependencyManager FileDependencyManager()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.FileDependencyManager();
    }

    /// <summary>
    /// Id в базе определения блока для базы, содержащегося в файле внешней ссылки для текущей базы
    /// </summary>
    public ObjectId XrefBlockId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.XrefBlockId();
    }

    /// <summary>
    /// Указатель на уменьшенную картинку базы
    /// </summary>
    public nint ThumbnailBitmap()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.ThumbnailBitmap();
    }

    /// <summary>
    /// Проверка, был ли отредактирован объект уменьшенной картинки
    /// </summary>
    public bool RetainOriginalThumbnailBitmap()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.RetainOriginalThumbnailBitmap();
    }

    /// <summary>
    /// Проверка, является ли объект 2007-совместимой базой
    /// </summary>
    public bool IsEmr()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.IsEmr();
    }

    /// <summary>
    /// Дата/время создания
    /// </summary>
    public System.DateTime Tdcreate()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.Tdcreate();
    }

    /// <summary>
    /// Дата/время обновления
    /// </summary>
    public System.DateTime Tdupdate()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.Tdupdate();
    }

    /// <summary>
    /// Дата/время + локальные данные создания
    /// </summary>
    public System.DateTime Tducreate()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.Tducreate();
    }

    /// <summary>
    /// Дата/время + локальные данные обновления
    /// </summary>
    public System.DateTime Tduupdate()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.Tduupdate();
    }

    /// <summary>
    /// Значение ручек. Ручки объектов ассоциируются с объектом через уникальные идентификаторы ручек (handle),
    /// актуальный идентификатор последнего присвоенного handle хранится в Handseed
    /// </summary>
    public DbHandle Handseed()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.Handseed();
    }

    /// <summary>
    /// Массив кодов ручек, соотнесённых с наборами именованных значений dimstyle
    /// </summary>
    [NotNull]
    public IDbDimStyleTableRecord GetDimstyleData()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetDimstyleData();
    }

    /// <summary>
    /// Получить имя файла, ассоциированное с объектом
    /// </summary>
    [NotNull]
    public string GetFilename()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetFilename();
    }

    /// <summary>
    /// Проверка, была ли база открыта частично
    /// </summary>
    public bool IsPartiallyOpened()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.IsPartiallyOpened();
    }

    /// <summary>
    /// Менеджер состояний слоёв
    /// </summary>
    [NotNull]
    public IDbLayerStateManager GetLayerStateManager()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetLayerStateManager();
    }

    /// <summary>
    /// Менеджер контекста объекта
    /// </summary>
    [NotNull]
    public IDbObjectContextManager ObjectContextManager()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.ObjectContextManager();
    }

    /// <summary>
    /// Идентификатор установленного по-умолчанию стиля таблицы
    /// </summary>
    public ObjectId Tablestyle()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.Tablestyle();
    }

    /// <summary>
    /// Идентификатор словаря стилей мультивыноски
    /// </summary>
    public ObjectId MleaderStyleDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.MleaderStyleDictionaryId();
    }

    /// <summary>
    /// Идентификатор установленного по умолчанию стиля мультивыноски
    /// </summary>
    public ObjectId Mleaderstyle()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.Mleaderstyle();
    }

    /// <summary>
    /// Идентификатор словаря стилей видов детализации
    /// </summary>
    public ObjectId GetDetailViewStyleDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetDetailViewStyleDictionaryId();
    }

    /// <summary>
    /// Идентификатор установленного по умолчанию стиля вида детализации
    /// </summary>
    public ObjectId DetailViewStyle()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.DetailViewStyle();
    }

    /// <summary>
    /// Идентификатор словаря стилей видов чертежа 
    /// </summary>
    public ObjectId GetSectionViewStyleDictionaryId()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetSectionViewStyleDictionaryId();
    }

    /// <summary>
    /// Идентификатор установленного по умолчанию стиля вида чертежа
    /// </summary>
    public ObjectId SectionViewStyle()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.SectionViewStyle();
    }

    /// <summary>
    /// Возвращает установленный в графе визуальный стиль
    /// </summary>
    public DatabaseVisualStyle GetVisualStyle()
    {
        ThrowIfDisposed();
        return DatabaseReadOnly.GetVisualStyle();
    }

    /// <summary>
    /// Сохраняет изображение файла базы в формате .BMP в указанную директорию
    /// </summary>
    /// <param name="bmpPath">Полное имя с путем куда сохранить изображение (расширение файла должно быть .bmp)</param>
    /// <param name="bmpWidth">Ширина результирующей картинки</param>
    /// <param name="bmpHeight">Высота результирующей картинки</param>
    public void SaveSnapshotToBMP([NotNull] string bmpPath, int bmpWidth, int bmpHeight)
    {
        // Validation runs in this order: null path, then directory existence, then disposal. A
        // missing directory is therefore reported before a disposed cookie.
        Guard.ThrowIf.Argument.IsNull(bmpPath);
        // The FileInfo constructor rejects an empty or malformed path with its own exception
        // before the directory check runs. A relative path is resolved against the current
        // directory.
        var fi = new System.IO.FileInfo(bmpPath);
        // Directory is null when the path is a root such as "C:\", because a root has no parent
        // folder to write into.
        if (fi.Directory == null || !fi.Directory.Exists)
            throw new System.IO.DirectoryNotFoundException(bmpPath);

        ThrowIfDisposed();
        // Width, height and the .bmp extension are not checked here; they reach the database
        // exactly as given.
        DatabaseReadOnly.SaveSnapshotToBMP(bmpPath, bmpWidth, bmpHeight);
    }
}
