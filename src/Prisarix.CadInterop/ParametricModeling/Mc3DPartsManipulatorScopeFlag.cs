/*
 * A mutable holder that lets copies of a manipulator share scope state.
 */
namespace Prisarix.CadInterop.ParametricModeling;

internal sealed class Mc3DPartsManipulatorScopeFlag
{
    public bool IsOpened;
}
