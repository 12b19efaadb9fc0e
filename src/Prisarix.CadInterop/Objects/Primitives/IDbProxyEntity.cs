/*
 * Declares an entity standing in for one whose class is not available. It exposes the original
 * class and DXF names, the application description, proxy flags, the graphics metafile kind and
 * referenced object ids, all read-only.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbProxyEntity : ICadDbEntity
{
    int ProxyFlags { get; }

    [NotNull]
    string OriginalClassName { get; }

    [NotNull]
    string OriginalDxfName { get; }

    [NotNull]
    string ApplicationDescription { get; }

    GraphicsMetafileType GraphicsMetafileType { get; }

    [NotNull]
    ObjectId[] GetReferences();
}
