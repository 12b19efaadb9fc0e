/*
 * Runs callbacks on the dispatcher's thread, identified by ThreadId, either with default settings
 * or with a priority and a cancellation token.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop;

[PublicAPI]
public interface IPrisarixDispatcher
{
    int ThreadId { get; }

    void Execute([NotNull] Action callback);

    void Execute([NotNull] Action callback, PrisarixDispatcherPriority priority,
        CancellationToken cancellationToken);

    void Send([NotNull] Action callback, PrisarixDispatcherPriority priority,
        CancellationToken cancellationToken);
}
