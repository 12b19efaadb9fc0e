using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Faceter settings of a mesh conversion, implemented by the plug-in and called back by the CAD
    /// </summary>
    [PublicAPI]
    public interface IFaceterSettings
    {
        /// <summary>
        /// Both values are read with the current environment on each call, not stored.
        /// </summary>
        double GetFaceterDevSurface([NotNull] CadEnvironment environment);

        double GetFaceterDevNormal([NotNull] CadEnvironment environment);
    }
}
