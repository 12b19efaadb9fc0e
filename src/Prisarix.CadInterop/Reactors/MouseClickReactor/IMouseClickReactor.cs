/*
 * Reactor called with only the CAD environment on a mouse click, with no click details.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.MouseClickReactor
{
    [PublicAPI]
    public interface IMouseClickReactor
    {
        void OnMouseClicked(CadEnvironment cadEnvironment);
    }
}
