/*
 * Sky background that refers to a sun object through an ObjectId.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Backgrounds
{
    [PublicAPI]
    public interface IDbSkyBackground : IDbBackground
    {
        ObjectId SunId { get; set; }
    }
}
