/*
 * Exposes license initialization through a stack-only ref struct. It null-checks every argument,
 * forwards the application information and three license features unchanged to the wrapped
 * protection manager, and returns that manager's answer. Dispose does nothing.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct ProtectionManager
{
    /// <summary>
    /// The wrapped manager is checked once at construction, so InitializeLicense can call it
    /// without rechecking.
    /// </summary>
    internal ProtectionManager([NotNull] IProtectionManager protectionManager)
    {
        Guard.ThrowIf.Argument.IsNull(protectionManager);
        _protectionManager = protectionManager;
    }

    /// <summary>
    /// Any null argument throws before the wrapped manager is called.
    /// </summary>
    public bool InitializeLicense([NotNull] ApplicationInformation applicationInformation, [NotNull] LicenseFeature productFeatures, [NotNull] LicenseFeature bimFeature, [NotNull] LicenseFeature corpFeature)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);

        Guard.ThrowIf.Argument.IsNull(productFeatures);

        Guard.ThrowIf.Argument.IsNull(bimFeature);

        Guard.ThrowIf.Argument.IsNull(corpFeature);

        bool result = _protectionManager.InitializeLicense(applicationInformation, productFeatures, bimFeature, corpFeature);

        return result;
    }

    internal void Dispose()
    {
    }

    [NotNull]
    private readonly IProtectionManager _protectionManager;
}
