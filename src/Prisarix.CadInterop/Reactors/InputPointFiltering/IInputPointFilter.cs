/*
 * Filter called with the CAD environment and non-null input point parameters, and it must return a
 * non-null result.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    [PublicAPI]
    public interface IInputPointFilter
    {
        [NotNull]
        InputPointFilterResult ProcessInputPoint(CadEnvironment cadEnvironment, [NotNull] InputPointFilterParameters inputPointMonitorParameters);
    }
}
