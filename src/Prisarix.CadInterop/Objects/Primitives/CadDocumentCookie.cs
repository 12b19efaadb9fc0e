using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Полномочия для взаимодействия с графой
/// </summary>
[PublicAPI]
public sealed class CadDocumentCookie
{
    /// <summary>
    /// Passed through only to SelectionSetManagerCookie.
    /// </summary>
    private readonly bool _isCadContext;
    private bool _disposed;
    /// <summary>
    /// Child cookies are created on first access and cached, so later reads return the same
    /// instance. Dispose touches only the ones already created.
    /// </summary>
    [CanBeNull] private CadDatabaseCookie _databaseCookie;
    [CanBeNull] private SelectionSetManagerCookie _selectionSetManagerCookie;
    [CanBeNull] private InputPointManagerCookie _inputPointManagerCookie;

    /// <summary>
    /// Every public member checks disposal first; after Dispose each one throws
    /// ObjectDisposedException.
    /// </summary>
    internal CadDocumentCookie([NotNull] ICadDocument document, bool isCadContext = true)
    {
        Guard.ThrowIf.Argument.IsNull(document);
        _isCadContext = isCadContext;
        Document  = document;
    }

    [NotNull]
    internal ICadDocument Document { get; }

    [NotNull]
    internal IInputPointManager InputPointManagerInternal
    {
        get
        {
            ThrowIfDisposed();
            return Document.InputPointManager;
        }
    }

    /// <summary>
    /// Имя файла, из которого база была загружена
    /// </summary>
    [NotNull]
    public string FileName
    {
        get
        {
            ThrowIfDisposed();
            return Document.FileName;
        }
    }

    /// <summary>
    /// Максимальный режим блокировки, установленный в данной графе
    /// </summary>
    public DocLockMode MyLockMode
    {
        get
        {
            ThrowIfDisposed();
            return Document.MyLockMode;
        }
    }

    /// <summary>
    /// Заголовок
    /// </summary>
    public string DocTitle
    {
        get
        {
            ThrowIfDisposed();
            return Document.DocTitle;
        }
        set
        {
            ThrowIfDisposed();
            // A null title is rejected before it reaches the document.
            Guard.ThrowIf.Argument.IsNull(value);
            Document.DocTitle = value;
        }
    }

    /// <summary>
    /// Признак, указывающий, было ли абстрактное представление объекта графы ICadDocument открыто для чтения
    /// </summary>
    public bool IsReadOnly
    {
        get
        {
            ThrowIfDisposed();
            return Document.IsReadOnly;
        }
    }

    /// <summary>
    /// Признак спокойствия или бездействия графы
    /// </summary>
    public bool IsQuiescent
    {
        get
        {
            ThrowIfDisposed();
            return Document.IsQuiescent;
        }
    }

    /// <summary>
    /// База графы
    /// </summary>
    [NotNull]
    public CadDatabaseCookie Database
    {
        get
        {
            ThrowIfDisposed();
            return _databaseCookie ?? (_databaseCookie = new CadDatabaseCookie(Document.Database));
        }
    }

    /// <summary>
    /// Менеджер именованных наборов графы
    /// </summary>
    [NotNull]
    public SelectionSetManagerCookie SelectionSetManager
    {
        get
        {
            ThrowIfDisposed();
            return _selectionSetManagerCookie ?? (_selectionSetManagerCookie = new SelectionSetManagerCookie(Document.SelectionSetManager, _isCadContext));
        }
    }

    /// <summary>
    /// Менеджер ввода точек графы
    /// </summary>
    [NotNull]
    public InputPointManagerCookie InputPointManager
    {
        get
        {
            ThrowIfDisposed();
            // Goes through InputPointManagerInternal, which repeats the disposal check.
            return _inputPointManagerCookie ?? (_inputPointManagerCookie = new InputPointManagerCookie(InputPointManagerInternal));
        }
    }

    private void ThrowIfDisposed()
    {
        if (_disposed) throw new ObjectDisposedException(GetType().FullName);
    }

    internal void Dispose()
    {
        // The flag is set before the children are disposed, so any access from that point on
        // throws.
        _disposed = true;
        _databaseCookie?.Dispose();
        _selectionSetManagerCookie?.Dispose();
        _inputPointManagerCookie?.Dispose();
    }

    /// <summary>
    /// Устанавливает режим блокировки графы
    /// </summary>
    /// <param name="docLockMode">Режим блокировки</param>
    /// <param name="commandName">Имя команды, которая является причиной блокировки графы</param>
    /// <param name="prompt">Показывать запрос о ходе блокировки документа в командной строке</param>
    public void Lock(DocLockMode docLockMode = DocLockMode.Write, [CanBeNull] string commandName = null, bool prompt = true)
    {
        ThrowIfDisposed();
        Document.Lock(docLockMode, commandName, prompt);
    }

    /// <summary>
    /// Снимает блокировку  графы
    /// </summary>
    public void Unlock()
    {
        ThrowIfDisposed();
        Document.Unlock();
    }

    /// <summary>
    /// Устанавливает фокус на данную графу
    /// </summary>
    public void Activate()
    {
        ThrowIfDisposed();
        Document.Activate();
    }

    /// <summary>
    /// Возвращает максимальный режим блокировки графы
    /// </summary>
    /// <param name="bIncludeMyLocks">Если значение истинно, то метод возвращает максимальный режим блокировки, установленный в данной графе,
    /// а если ложно значение - максимальный режим блокировки, установленный во всех запущенных графах</param>
    /// <returns>Метод возвращает максимальный режим блокировки</returns>
    public DocLockMode LockMode(bool bIncludeMyLocks = false)
    {
        ThrowIfDisposed();
        return Document.LockMode(bIncludeMyLocks);
    }

    /// <summary>
    /// Используется при работе с транзакциями для вывода на экран текущего состояния графической базы данных
    /// </summary>
    public void FlushGraphics()
    {
        ThrowIfDisposed();
        Document.FlushGraphics();
    }
}
