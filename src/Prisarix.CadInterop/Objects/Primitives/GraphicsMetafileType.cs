/*
 * Metafile levels numbered 0 to 2, from NoMetafile up to FullGraphics.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public enum GraphicsMetafileType
{
    NoMetafile,
    BoundingBox,
    FullGraphics
}
