using System;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Exceptions;
using Prisarix.CadInterop.Jiging.Internal;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Jiging;

/// <summary>
/// Provides API for the <see href="http://help.autodesk.com/view/OARX/2017/ENU/?guid=OREF-GS_PROMPTING_USING_JIGS_PROMPTING_FOR_A_3D_DISTANCE" > jundamental functionality
/// of the AutoCAD engine </see>.<br/>
/// The <see cref="AcquireDistance"/>, <see cref="AcquirePoint(out Prisarix.CadInterop.Objects.Primitives.CadPoint3D,out Prisarix.CadInterop.Services.MonitorData,Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie,Prisarix.CadInterop.Jiging.DragPrompt,JigCursorType,UserInputControls,System.Action{T,Prisarix.CadInterop.Objects.Primitives.CadPoint3D,Prisarix.CadInterop.Services.MonitorData})"/> and <see cref="AcquirePoint(out Prisarix.CadInterop.Objects.Primitives.CadPoint3D,out Prisarix.CadInterop.Services.MonitorData,Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie,Prisarix.CadInterop.Objects.Primitives.CadPoint3D,Prisarix.CadInterop.Jiging.DragPrompt,JigCursorType,UserInputControls,System.Action{T,Prisarix.CadInterop.Objects.Primitives.CadPoint3D,Prisarix.CadInterop.Services.MonitorData})"/> methods help to get
/// the user input, and the <see cref="Append"/> method must be used to show an underlying object.<br/>
/// The typical use of this interface is the following:
/// <code>
/// T entity = new T();
/// double acquiredValue = double.NaN;
/// using (IJig jig = jigFactory.Create(entity))
/// {
///     DragResult dragResult = jig.AcquireDistance(out acquiredValue, 
///                                              new CadPoint(double.NaN, double.NaN, double.NaN), 
///                                              new DragStringPrompt("Please, enter distance"),
///                                              JigCursorType.MoveCursorOnDirection,
///                                              null,
///                                              (e, value) =&gt; 
///                                              {
///                                                 // Code that changes 'entity' depending on new value.
///                                              });
///     if(dragResult == DragResult.Normal)
///     {
///         jig.Append();
///     }
/// }
/// </code>
/// <remarks>
/// <para/>
/// It is necessary to dispose every object implementing <see cref="IJig"/> interface after user input acquisition - in other words,
/// every instance of type <see cref="IJig"/> acquired from <see cref="IJigFactory"/> must be disposed.
/// You can use the <see langword="using"/> statement to make IDisposable instance disposed automatically.
/// <code>
/// using (IJig jig = jigFactory.Create(entity))
/// {
///     // Code that obtains the user input
///     // jigController.AcquirePoint(...);
/// }
/// </code>
/// <para/>
/// Avoid call to <see cref="AcquirePoint(out Prisarix.CadInterop.Objects.Primitives.CadPoint3D,out Prisarix.CadInterop.Services.MonitorData,Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie,Prisarix.CadInterop.Jiging.DragPrompt,JigCursorType,UserInputControls,System.Action{T,Prisarix.CadInterop.Objects.Primitives.CadPoint3D,Prisarix.CadInterop.Services.MonitorData})"/> and other methods of this interfaces repeatedly from the same instance of IJig.
/// <code>
///     jigController.AcquirePoint(...);
///     jigController.AcquirePoint(...); // Doesn't work
/// </code>
/// This will cause unpredictable behavior of program and AutoCAD request hanging.
/// <para/>
/// You can change underlying entity and show new state of it by calling <see cref="IJig.AcquirePoint(out Prisarix.CadInterop.Objects.Primitives.CadPoint3D,out Prisarix.CadInterop.Services.MonitorData,Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie,Prisarix.CadInterop.Jiging.DragPrompt,JigCursorType,UserInputControls,System.Action{T,Prisarix.CadInterop.Objects.Primitives.CadPoint3D,Prisarix.CadInterop.Services.MonitorData})"/> or another method that shows the dragging.
/// <code>
/// using(IJig jig = jigFactory.Create(entity))
/// {
///     jig.AcquireXXXX(... , (selectedEntity, value) =>
///     {
///         // selectedEntity = entity
///         selectedEntity.YYYYY = value;
///     });
/// }
/// </code>
/// <para/>
/// Avoid asynchronous call to one instance of IJig as well.
/// <code>
/// var jig = jigFactory.Create(entity);
/// 
/// Task.Factory.StartNew(() =>
/// {
///     // Some code ...
///     jig.AcquireDistance(...);
/// });
/// 
/// Task.Factory.StartNew(() =>
/// {
///     // Some code ...
///     jig.AcquirePoint(...);
/// });
/// // (!) This code will be executed before getting user input,
/// // but IJig instance will be disposed after getting it.
/// 
/// Task.Factory.StartNew(() =>
/// {
///     // Some code ...
///     jig.Dispose();
/// });
/// </code>
/// </remarks>
[PublicAPI]
public sealed class Jig<T> : Disposable, IJig<T> where T : class, ICadDbEntity
{
    /// <summary>
    /// Matches the controller's AcquireAngle and AcquireDistance, so AcquireInternal runs either
    /// one through the same drag loop.
    /// </summary>
    private delegate DragStatus AcquireFunc(out double result, CadPoint3D basePoint);

    [NotNull] private readonly DeleteJigDelegate _deleteJigDelegate;
    [CanBeNull] private IJigController _jigController;
    private bool _isAppended;
    private nint _nativeInstance;

    internal Jig([NotNull] DeleteJigDelegate deleteJigDelegate,
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(deleteJigDelegate);
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        _deleteJigDelegate = deleteJigDelegate;
        Entity = CreateEntity(cadPrimitivesFactoryInternal);
        var entityImp = (ICadDbObjectInternal) Entity;
        // Marks the new entity as opened. FreeUnmanagedResources closes it only if Append was
        // called.
        entityImp.WasOpened();
    }

    internal nint NativeInstance
    {
        set => _nativeInstance = value;
    }

    /// <summary>
    /// Must be set after construction; reading it earlier throws NullReferenceException.
    /// </summary>
    [NotNull]
    internal IJigController JigController
    {
        private get => _jigController ?? throw new NullReferenceException(nameof(_jigController));
        set => _jigController = value;
    }

    [NotNull] internal T Entity { get; }

    protected override void FreeUnmanagedResources()
    {
        // The native jig is deleted first. The entity is closed only when Append ran, and an
        // entity that was never appended is not closed here.
        _deleteJigDelegate.Invoke(_nativeInstance);
        if (_isAppended) Entity.Close();
    }

    /// <inheritdoc />
    public DragResult AcquireAngle(out double angle,
        CadPoint3D basePoint,
        DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        Action<T, double> sampler)
    {
        Guard.ThrowIf.Argument.IsNull(sampler);
        Guard.ThrowIf.Argument.IsNull(prompt);
        return AcquireInternal(out angle, basePoint, prompt, cursorType, inputControls, sampler,
            JigController.AcquireAngle);
    }

    /// <inheritdoc />
    public DragResult AcquireDistance(out double distance,
        CadPoint3D basePoint,
        DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        Action<T, double> sampler)
    {
        Guard.ThrowIf.Argument.IsNull(sampler);
        Guard.ThrowIf.Argument.IsNull(prompt);
        return AcquireInternal(out distance, basePoint, prompt, cursorType, inputControls, sampler,
            JigController.AcquireDistance);
    }

    /// <inheritdoc />
    public DragResult AcquirePoint(out CadPoint3D point,
        out MonitorData monitorData,
        CadDocumentCookie document,
        DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        Action<T, CadPoint3D, MonitorData> sampler)
    {
        Guard.ThrowIf.Argument.IsNull(sampler);
        Guard.ThrowIf.Argument.IsNull(prompt);

        var result = new CadPoint3D(double.NaN, double.NaN, double.NaN);
        var previousResult = result;
        var monitorDataResult = default(MonitorData);

        DragResult dragResult;

        // The whole drag counts as a wait for user input. The scope ends when Drag returns or
        // throws.
        using (ClientCodeObservation.WaitForUserInput())
        {
            dragResult = JigController.Drag(prompt, cursorType, inputControls,
                DecorateSamplerWithTryCatch(() =>
                {
                    var status = JigController.AcquirePoint(out result, out monitorDataResult, document);
                    // A Normal sample equal to the last accepted one becomes NoChange and skips
                    // the sampler, so the entity changes only when the input moves. Non-Normal
                    // statuses always reach the sampler.
                    if (status == DragStatus.Normal && previousResult.Equals(result)) return DragStatus.NoChange;
                    // The sampler is client code, reported to the observer as running inside the
                    // input wait.
                    using (ClientCodeObservation.EnterClientCode())
                        sampler(Entity, result, monitorDataResult);

                    // Updated only after the sampler returns, so a sampler that throws leaves the
                    // previous value in place.
                    previousResult = result;
                    return status;
                }));
        }

        // These are the last values the controller produced, whatever the drag result. They stay
        // NaN and default if no sample ran.
        point = result;
        monitorData = monitorDataResult;

        return dragResult;
    }

    /// <inheritdoc />
    public DragResult AcquirePoint(out CadPoint3D point,
        out MonitorData monitorData,
        CadDocumentCookie document,
        CadPoint3D basePoint,
        DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        Action<T, CadPoint3D, MonitorData> sampler)
    {
        Guard.ThrowIf.Argument.IsNull(sampler);
        Guard.ThrowIf.Argument.IsNull(prompt);

        var result = new CadPoint3D(double.NaN, double.NaN, double.NaN);
        var previousResult = result;
        var monitorDataResult = default(MonitorData);

        DragResult dragResult;

        using (ClientCodeObservation.WaitForUserInput())
        {
            dragResult = JigController.Drag(prompt, cursorType, inputControls,
                DecorateSamplerWithTryCatch(() =>
                {
                    var status = JigController.AcquirePoint(out result, out monitorDataResult, basePoint, document);
                    if (status == DragStatus.Normal && previousResult.Equals(result)) return DragStatus.NoChange;
                    using (ClientCodeObservation.EnterClientCode())
                        sampler(Entity, result, monitorDataResult);

                    previousResult = result;
                    return status;
                }));
        }

        point = result;
        monitorData = monitorDataResult;

        return dragResult;
    }

    /// <inheritdoc />
    public ObjectId Append()
    {
        // Set before the call, so the entity is closed on dispose even if the controller's Append
        // throws.
        _isAppended = true;
        return JigController.Append();
    }

    private DragResult AcquireInternal(out double value,
        CadPoint3D basePoint,
        [NotNull] DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        [NotNull] Action<T, double> sampler,
        [NotNull] AcquireFunc acquireFunc)
    {
        // NaN until the first sample. double.Equals treats NaN as equal to NaN, so a Normal NaN
        // sample on the first call already counts as NoChange.
        var result = double.NaN;
        var previousResult = result;

        DragResult dragResult;

        using (ClientCodeObservation.WaitForUserInput())
        {
            dragResult = JigController.Drag(prompt, cursorType, inputControls,
                DecorateSamplerWithTryCatch(() =>
                {
                    var status = acquireFunc(out result, basePoint);
                    if (status == DragStatus.Normal && previousResult.Equals(result)) return DragStatus.NoChange;
                    using (ClientCodeObservation.EnterClientCode()) sampler(Entity, result);

                    previousResult = result;
                    return status;
                }));
        }

        value = result;

        return dragResult;
    }

    [NotNull]
    [Pure]
    private static T CreateEntity([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        // ReSharper disable once ConvertConditionalExpressionToNullCoalescingExpression
        if (typeof(CadDbEntityBase).IsAssignableFrom(typeof(T)))
            return (T)(object) cadPrimitivesFactoryInternal.CreateEntity(typeof(T));

        var factoryInstanceType = cadPrimitivesFactoryInternal.GetType();
        // If no method matches, the explicit Exception is thrown. If more than one matches,
        // SingleOrDefault throws InvalidOperationException instead.
        var createEntityMethod = factoryInstanceType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                                     .SingleOrDefault(m => typeof(T).IsAssignableFrom(m.ReturnType)
                                         && m.GetParameters().IsEmpty())
                                 ?? throw new Exception(
                                     $"Failed to find {factoryInstanceType} method with " +
                                     $"return type {typeof(T)} and empty argument list!");

        object[] emptyParameters = Array.Empty<object>();
        var entity = (T) createEntityMethod.Invoke(cadPrimitivesFactoryInternal, emptyParameters);
        // Rejects a factory method that returned null.
        Guard.ThrowIf.Argument.IsNull(entity);
        return entity;
    }

    /// <summary>
    /// Wraps every sample, so an exception thrown while sampling is handled per sample instead of
    /// escaping Drag.
    /// </summary>
    [NotNull]
    [Pure]
    private static SamplerDelegate DecorateSamplerWithTryCatch(
        [NotNull] SamplerDelegate samplerDelegate)
        => () => CallSamplerWithTryCatch(samplerDelegate);

    [Pure]
    private static DragStatus CallSamplerWithTryCatch([NotNull]
        SamplerDelegate samplerDelegate)
    {
        try
        {
            return samplerDelegate();
        }
        catch (Exception exception)
        {
            // If the application handler accepts the exception, the drag ends as Cancel. Otherwise
            // it is rethrown unchanged.
            if (!CadApplication.OnUnhandledException(samplerDelegate, exception)) throw;
            return DragStatus.Cancel;
        }
    }
}
