/*
 * Hands a native custom object-snap request to the client's ICustomOsnapInfo and builds a new
 * CadEnvironment for each call. The native side stores its handle through the write-only
 * NativeInstance setter. GetOsnapPoints passes on the picked entity, selection marker, pick point,
 * last point and view transform, and returns the client's points.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop.CustomOsnapMode;

/// <summary>
/// This class is used internally and must not be used in an external code
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class CustomOsnapInfoInternal
{
    [NotNull] private readonly CadEnvironmentInternalProvider _environmentInternalProvider;
    [NotNull] private readonly ICustomOsnapInfo _customOsnapInfo;
    [NotNull] private readonly ILogger _logger;
    private nint _nativeInstance;

    internal CustomOsnapInfoInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ICustomOsnapInfo customOsnapInfo,
        [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(customOsnapInfo);
        Guard.ThrowIf.Argument.IsNull(logger);
        _environmentInternalProvider = environmentInternalProvider;
        _customOsnapInfo = customOsnapInfo;
        _logger = logger;
    }

    internal nint NativeInstance
    {
        set => _nativeInstance = value;
    }

    [NotNull]
    internal CadPoint3D[] GetOsnapPoints([NotNull] CadDbEntityBase pickedObject,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint,
        CadPoint3D lastPoint,
        CadMatrix3D viewXform)
    {
        Guard.ThrowIf.Argument.IsNull(pickedObject);
        try
        {
            // The environment wraps the provider's current CAD environment, and the using
            // declaration disposes it when the method exits, even if the client throws.
            using var environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            return _customOsnapInfo.GetOsnapPoints(environment, pickedObject, gsSelectionMark, pickPoint,
                lastPoint, viewXform);
        }
        catch (Exception exception)
        {
            // If OnUnhandledException returns false, the original exception is rethrown with its
            // stack trace intact; otherwise the snap offers no points.
            if (!CadApplication.OnUnhandledException(this, exception)) throw;
            return Array.Empty<CadPoint3D>();
        }
    }
}
