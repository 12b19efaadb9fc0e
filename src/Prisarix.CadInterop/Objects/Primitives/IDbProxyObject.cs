/*
 * Declares a non-graphical object standing in for one whose class is not available. It exposes the
 * original names, the application description, proxy flags, the merge style for cloning and
 * referenced ids, all read-only.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IDbProxyObject : ICadDbObject
{
    int ProxyFlags { get; }

    [NotNull]
    string OriginalClassName { get; }

    [NotNull]
    string OriginalDxfName { get; }

    [NotNull]
    string ApplicationDescription { get; }

    DuplicateRecordCloning MergeStyle { get; }

    [NotNull]
    ObjectId[] GetReferences();
}
