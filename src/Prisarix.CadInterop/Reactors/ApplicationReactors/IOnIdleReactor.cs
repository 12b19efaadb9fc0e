/*
 * Idle reactor split into a NeedToReact check and an OnIdle handler that receives the CAD
 * environment.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.ApplicationReactors
{
    [PublicAPI]
    public interface IOnIdleReactor : IApplicationReactor
    {
        bool NeedToReact();

        void OnIdle(CadEnvironment environment);
    }
}
