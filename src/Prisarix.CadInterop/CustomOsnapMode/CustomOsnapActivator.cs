using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;

namespace Prisarix.CadInterop.CustomOsnapMode;

/// <summary>
/// Provides an API to activate and deactivate custom OSNAP modes.
/// </summary>
[PublicAPI]
public readonly ref struct CustomOsnapActivator
{
    [NotNull] private readonly ICustomOsnapActivator _customOsnapActivator;

    /// <summary>
    /// Internal, so callers receive activators from this library and never build them. As a ref
    /// struct, an activator cannot be stored on the heap or captured by a lambda.
    /// </summary>
    internal CustomOsnapActivator([NotNull] ICustomOsnapActivator customOsnapActivator)
    {
        Guard.ThrowIf.Argument.IsNull(customOsnapActivator);
        _customOsnapActivator = customOsnapActivator;
    }

    /// <summary>
    /// Activates an OSNAP custom mode.
    /// </summary>
    /// <param name="mode">OSNAP mode name.</param>
    public void ActivateOsnapMode([NotNull] string mode)
    {
        Guard.ThrowIf.Argument.IsNull(mode);
        _customOsnapActivator.ActivateOsnapMode(mode);
    }

    /// <summary>
    /// Deactivates an OSNAP custom mode.
    /// </summary>
    /// <param name="mode">OSNAP mode name.</param>
    public void DeactivateOsnapMode([NotNull] string mode)
    {
        Guard.ThrowIf.Argument.IsNull(mode);
        _customOsnapActivator.DeactivateOsnapMode(mode);
    }

    /// <summary>
    /// Internal and empty: only this assembly ends the activator's scope, and nothing is released
    /// here.
    /// </summary>
    internal void Dispose()
    {
    }
}
