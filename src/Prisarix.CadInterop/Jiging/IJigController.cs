/*
 * Internal drag engine: Drag runs a prompt with a SamplerDelegate that unmanaged code calls with
 * the cdecl convention, and the Acquire methods report raw DragStatus values instead of
 * DragResult.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Jiging;

internal interface IJigController
{
    DragResult Drag(
        [NotNull] DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        [NotNull] SamplerDelegate sampler);

    DragStatus AcquireAngle(out double angle, CadPoint3D basePoint);
    DragStatus AcquireDistance(out double distance, CadPoint3D basePoint);

    DragStatus
        AcquirePoint(out CadPoint3D point3D, out MonitorData monitorData,
            [NotNull] CadDocumentCookie document);

    /// <summary>
    /// Unlike IJig.AcquirePoint, the base point comes before the document here, so arguments must
    /// be reordered when forwarding.
    /// </summary>
    DragStatus AcquirePoint(out CadPoint3D point3D, out MonitorData monitorData,
        CadPoint3D basePoint, [NotNull] CadDocumentCookie document);

    ObjectId Append();
}

/// <summary>
/// Takes no arguments and returns a DragStatus as its integer value; an instance handed to native
/// code must stay referenced on the managed side while native code can still call it.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate DragStatus SamplerDelegate();
