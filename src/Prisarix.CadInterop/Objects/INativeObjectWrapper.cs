/*
 * An empty internal interface, the type INativeObjectHolder.NativeObject is declared with.
 */
namespace Prisarix.CadInterop.Objects;

internal interface INativeObjectWrapper
{
}
