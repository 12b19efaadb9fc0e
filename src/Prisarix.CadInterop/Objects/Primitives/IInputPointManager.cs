/*
 * Internal registry for cursor input hooks. Input context reactors and point monitors are each
 * added and removed by instance. The point filter is set with one call and removed with a call
 * that takes no argument. GetCurrentMonitorData returns the data on entities under the cursor.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.InputContextReactors;
using Prisarix.CadInterop.Reactors.InputPointFiltering;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.Primitives;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IInputPointManager
{
    /// <summary>
    /// Add and Remove take the reactor or monitor itself, so a caller keeps its reference to pass
    /// back on removal.
    /// </summary>
    void AddInputContextReactor([NotNull] IInputContextReactor inputContextReactor);

    void RemoveInputContextReactor([NotNull] IInputContextReactor inputContextReactor);

    void AddInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor);

    void RemoveInputPointMonitor([NotNull] IInputPointMonitor inputPointMonitor);

    void SetInputPointFilter([NotNull] IInputPointFilter inputPointFilter);

    void RemoveInputPointFilter();

    EntitiesUnderCursorMonitorData GetCurrentMonitorData();
}
