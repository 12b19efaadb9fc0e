/*
 * Starts licensing from application information and product, bim and corp features, returning a
 * bool.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services
{
    interface IProtectionManager
    {
        bool InitializeLicense([NotNull] ApplicationInformation applicationInformation, [NotNull] LicenseFeature productFeatures,
            [NotNull] LicenseFeature bimFeature, [NotNull] LicenseFeature corpFeature);
    }
}
