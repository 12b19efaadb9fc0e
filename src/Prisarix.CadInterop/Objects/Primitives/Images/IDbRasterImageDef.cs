/*
 * Declares the image definition object that raster images reference through ImageDefId. It holds
 * file names, resolution, load state, and an entity count returned together with a locked flag.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Images;

[PublicAPI]
public interface IDbRasterImageDef : ICadDbObject
{
    [NotNull]
    string SourceFileName { get; set; }
    [NotNull]
    string ActiveFileName { get; set; }

    CadVector2D ResolutionMmPerPixel { get; set; }
    Units ResolutionUnits { get; set; }
    void Load();
    /// <summary>
    /// Unload and SetImage both default modifyDatabase to true.
    /// </summary>
    void Unload(bool modifyDatabase = true);
    bool IsLoaded();
    CadVector2D Size();
    int EntityCount(out bool locked);
    void UpdateEntities();
    void SetImage([NotNull] IGiRasterImage image, bool modifyDatabase = true);
}
