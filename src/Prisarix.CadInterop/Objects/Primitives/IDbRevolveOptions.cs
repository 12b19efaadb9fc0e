/*
 * Public interface with no members and no base interface of its own.
 */
namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public interface IDbRevolveOptions
    {
    }
}
