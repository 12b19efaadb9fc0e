/*
 * Adds or removes input point monitors on a given document's internal input point manager after
 * null checks on both arguments.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct InputPointMonitorRegister
{
    public void AddInputPointMonitor([NotNull] CadDocumentCookie cadDocument, [NotNull] IInputPointMonitor inputPointMonitor)
    {
        Guard.ThrowIf.Argument.IsNull(cadDocument);
        Guard.ThrowIf.Argument.IsNull(inputPointMonitor);

        cadDocument.InputPointManagerInternal.AddInputPointMonitor(inputPointMonitor);
    }

    /// <summary>
    /// Removal names the monitor instance, so the same object passed to AddInputPointMonitor must
    /// be passed here.
    /// </summary>
    public void RemoveInputPointMonitor([NotNull] CadDocumentCookie cadDocument, [NotNull] IInputPointMonitor inputPointMonitor)
    {
        Guard.ThrowIf.Argument.IsNull(cadDocument);
        Guard.ThrowIf.Argument.IsNull(inputPointMonitor);

        cadDocument.InputPointManagerInternal.RemoveInputPointMonitor(inputPointMonitor);
    }

    /// <summary>
    /// Empty body; nothing is held to release.
    /// </summary>
    internal void Dispose()
    {
    }
}
