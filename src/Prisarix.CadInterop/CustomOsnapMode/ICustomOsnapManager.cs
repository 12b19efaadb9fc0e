/*
 * Internal registry of custom object snap modes, each added together with the CadObjectDescriptor
 * of an object type.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CustomOsnapMode;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ICustomOsnapManager
{
    void AddCustomOsnapMode(
        [NotNull] CadObjectDescriptor descriptor,
        [NotNull] ICustomOsnapMode customOsnapMode);

    /// <summary>
    /// Removal receives the mode alone, without the descriptor given at registration.
    /// </summary>
    void RemoveCustomOsnapMode([NotNull] ICustomOsnapMode customOsnapMode);
}
