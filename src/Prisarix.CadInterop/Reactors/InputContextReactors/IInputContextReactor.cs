/*
 * Reactor told, with the CAD environment, when a quiescent state begins and when it ends.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.InputContextReactors
{
    [PublicAPI]
    public interface IInputContextReactor
    {
        void BeginQuiescentState(CadEnvironment cadEnvironment);
        
        void EndQuiescentState(CadEnvironment cadEnvironment);
    }
}
