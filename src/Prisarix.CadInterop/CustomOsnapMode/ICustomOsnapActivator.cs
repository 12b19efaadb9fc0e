/*
 * Internal switch that turns custom object snap modes on and off, each named only by a non-null
 * mode string.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CustomOsnapMode;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ICustomOsnapActivator
{
    void ActivateOsnapMode([NotNull] string mode);
    void DeactivateOsnapMode([NotNull] string mode);
}
