/*
 * Contract for an open document: its file name, title, read-only and quiescent state, its
 * database, its input and selection managers, and locking. Lock defaults to a Write lock with no
 * command name and prompting on, and Unlock is its counterpart.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

interface ICadDocument
{
    void WasClosed();

    [NotNull]
    string FileName { get; }

    DocLockMode MyLockMode { get; }

    [NotNull]
    string DocTitle { get; set; }

    bool IsReadOnly { get; }

    bool IsQuiescent { get; }

    [NotNull]
    ICadDatabase Database { get; }

    [NotNull]
    IInputPointManager InputPointManager { get; }

    [NotNull]
    ISelectionSetManager SelectionSetManager { get; }

    void Lock(
        DocLockMode docLockMode = DocLockMode.Write,
        [CanBeNull] string commandName = null,
        bool prompt = true);

    void Unlock();

    void Close();

    void Activate();

    /// <summary>
    /// Unlike MyLockMode, this takes includeMyLocks, which is false by default.
    /// </summary>
    DocLockMode LockMode(bool includeMyLocks = false);

    void FlushGraphics();
}
