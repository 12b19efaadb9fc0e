/*
 * Monitor that receives non-null input point parameters with the CAD environment and must return a
 * non-null result.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    [PublicAPI]
    public interface IInputPointMonitor
    {
        [NotNull]
        InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment, [NotNull] InputPointMonitorParameters inputPointMonitorParameters);
    }
}
