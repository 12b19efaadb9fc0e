/*
 * Wraps an inner command-line manager so that each string sent to the CAD command line is preceded
 * by interrupt sends, and offers an asynchronous interrupt aimed at the document of a given
 * database. TryInterruptAsync finds and, if needed, activates that document on the dispatcher. It
 * then sends the interrupt, waits for the CAD to process the input, and switches back to the
 * document that was active before. Every public member throws once the object is disposed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Services;

[UsedImplicitly]
internal sealed class CadCommandLineManager : Disposable, ICadCommandLineManager
{
    /// <summary>
    /// Number of times the interrupt string is sent in a row; the result of each send is ignored.
    /// </summary>
    private const int RetryCount = 2;

    /// <summary>
    /// Control character U+0003 (Ctrl+C), sent as a command string to cancel whatever command is
    /// pending.
    /// </summary>
    private const string InterruptCommand = "\u0003";

    [NotNull]
    private readonly ICadCommandLineManagerInternal _cadCommandLineManager;

    [NotNull]
    private readonly ICadDatabaseProviderInternal _databaseProvider;

    [NotNull]
    private readonly IDocManager _docManager;

    [NotNull]
    private readonly IPrisarixDispatcher _dispatcher;

    public CadCommandLineManager(
        [NotNull] IPrisarixDispatcher dispatcher,
        [NotNull] ICadDatabaseProviderInternal databaseProvider,
        [NotNull] IDocManager docManager,
        [NotNull] ICadCommandLineManagerInternal commandLineManager)
    {
        Argument.IsNull(dispatcher);
        Argument.IsNull(docManager);
        Argument.IsNull(databaseProvider);
        Argument.IsNull(commandLineManager);

        _databaseProvider = databaseProvider;
        _docManager = docManager;
        _dispatcher = dispatcher;
        _cadCommandLineManager = commandLineManager;
    }

    public bool TrySendStringToExecute(string @string, bool activate = true, bool wrapUpInactiveDoc = false,
        bool echoString = true)
    {
        Argument.IsNull(@string);
        ThrowIfDisposed();

        // Interrupts use the caller's activate and wrap flags but never echo, and only the result
        // of the final send is returned.
        SendStringToInterrupt(activate, wrapUpInactiveDoc);
        return _cadCommandLineManager.TrySendStringToExecute(@string, activate, wrapUpInactiveDoc, echoString);
    }

    public bool CanSendStringToExecute()
    {
        ThrowIfDisposed();

        return _cadCommandLineManager.CanSendStringToExecute();
    }

    public async Task TryInterruptAsync(CadDatabaseId databaseId)
    {
        ThrowIfDisposed();
        Argument.IsNull(databaseId);

        // Both locals are written inside the dispatcher delegate and read after Execute returns.
        CadDatabaseId? initialActiveDocumentDatabaseId = null;
        bool success = false;
        _dispatcher.Execute(() =>
        {
            initialActiveDocumentDatabaseId = _docManager.ActiveDocument()?.Database.Id;

            // When there is no active document, the Equals check fails, so activation is
            // attempted; if activation fails, nothing is sent and success stays false.
            if (!databaseId.Equals(initialActiveDocumentDatabaseId) &&
                !TryActivateDocument(databaseId))
            {
                return;
            }

            success = true;
            SendStringToInterrupt();
        });

        if (!success)
        {
            return;
        }

        // Waits before restoring the old document, so the interrupt is handled in the target
        // document rather than after the switch back.
        await LetCadProcessTheInputAsync();

        // Restores only when a switch actually happened and some document was active at the start;
        // the result of reactivation is ignored.
        if (!databaseId.Equals(initialActiveDocumentDatabaseId) &&
            initialActiveDocumentDatabaseId != null)
        {
            _dispatcher.Execute(() => { TryActivateDocument(initialActiveDocumentDatabaseId); });
        }
    }

    private void SendStringToInterrupt(bool activate = true, bool wrapUpInactiveDoc = false)
    {
        for (int i = 0; i < RetryCount; i++)
        {
            _cadCommandLineManager.TrySendStringToExecute(InterruptCommand, activate, wrapUpInactiveDoc, false);
        }
    }

    private bool TryActivateDocument([NotNull] CadDatabaseId databaseId)
    {
        if (!_databaseProvider.TryProvide(databaseId, out ICadDatabase db))
        {
            return false;
        }

        ICadDocument? document = _docManager.Document(db);
        if (document == null)
        {
            return false;
        }

        document.Activate();
        return true;
    }

    private async Task LetCadProcessTheInputAsync()
    {
        // On the dispatcher's own thread it only yields; elsewhere the empty delegate at
        // ApplicationIdle priority serves as a wait until the dispatcher goes idle.
        if (_dispatcher.ThreadId == Environment.CurrentManagedThreadId)
        {
            await Task.Yield();
            return;
        }

        _dispatcher.Execute(() => { }, PrisarixDispatcherPriority.ApplicationIdle, CancellationToken.None);
    }
}
