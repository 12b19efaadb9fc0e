/*
 * Interactive placement of an entity of type T: each Acquire call shows a prompt with a chosen
 * cursor and input controls, returns a DragResult, passes the acquired angle, distance or point
 * out, and hands samples to a caller-supplied sampler along with a T. Append returns an ObjectId.
 * The non-generic IJig lets code hold jigs of any entity type, and the generic form is disposable,
 * so its holder must dispose it.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Jiging;

/// <summary>
/// Non-generic base of <see cref="IJig{T}"/>
/// </summary>
[PublicAPI]
public interface IJig
{
}

/// <summary>
/// Covariant in T, so an IJig of a derived entity type can be used as an IJig of a base entity
/// type.
/// </summary>
[PublicAPI]
public interface IJig<out T> : IJig, IDisposable
    where T : class, ICadDbEntity
{
    /// <summary>
    /// The DragResult is marked must-use; the sampler receives a T and a double, the same type as
    /// the out angle.
    /// </summary>
    [MustUseReturnValue]
    DragResult AcquireAngle(
        out double angle, CadPoint3D basePoint,
        [NotNull] DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
        [NotNull] Action<T, double> sampler);

    [MustUseReturnValue]
    DragResult AcquireDistance(
        out double distance, CadPoint3D basePoint,
        [NotNull] DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
        [NotNull] Action<T, double> sampler);

    /// <summary>
    /// The point sampler also receives MonitorData, matching the second out value.
    /// </summary>
    [MustUseReturnValue]
    DragResult AcquirePoint(
        out CadPoint3D point, out MonitorData monitorData,
        [NotNull] CadDocumentCookie document, [NotNull] DragPrompt prompt,
        JigCursorType cursorType, UserInputControls inputControls,
        [NotNull] Action<T, CadPoint3D, MonitorData> sampler);

    /// <summary>
    /// Same as the overload above, with a base point placed after the document.
    /// </summary>
    [MustUseReturnValue]
    DragResult AcquirePoint(
        out CadPoint3D point, out MonitorData monitorData,
        [NotNull] CadDocumentCookie document, CadPoint3D basePoint, [NotNull] DragPrompt prompt,
        JigCursorType cursorType, UserInputControls inputControls,
        [NotNull] Action<T, CadPoint3D, MonitorData> sampler);

    ObjectId Append();
}
