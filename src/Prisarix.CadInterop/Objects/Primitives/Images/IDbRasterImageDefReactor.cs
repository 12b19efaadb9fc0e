/*
 * Declares reactor callbacks for erase, modify and image deletion; OnDeleteImage is told whether
 * cancelling is allowed and returns a bool.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public interface IDbRasterImageDefReactor : ICadDbObject
{
    void Erased([NotNull] ICadDbObject dbObj, bool erasing = true);
    void Modified([NotNull] ICadDbObject dbObj);
    bool OnDeleteImage([NotNull] IDbRasterImageDef imageDef, DeleteImageEvent @event, bool cancelAllowed);
}
