/*
 * Wraps an IMc3DPartsManipulator in a stack-only handle that opens the underlying command scope
 * lazily and closes it on Dispose. Saving, both restores, setting a variable expression and
 * rebuilding content first run EnsureScopeOpened, which calls BeginCommandScope once. Every other
 * call forwards without touching the scope. The open or closed state lives in a shared
 * Mc3DPartsManipulatorScopeFlag object, so copies of the struct agree on it. Dispose, reachable
 * only from inside the assembly, calls EndCommandScope only if a scope was opened, so a Begin is
 * matched by at most one End.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

// ReSharper disable MemberCanBeInternal

namespace Prisarix.CadInterop.ParametricModeling;

/// <summary>
/// Обертка над сущностью <see cref="IMc3DPartsManipulator"/> для реализации паттерна RAII.
/// </summary>
[PublicAPI]
public readonly ref struct Mc3DPartsManipulator // класс для удобства реализован, как структура, чтобы не было лишнего выделения памяти в куче
{
    #region private members

    /// <summary>
    /// The wrapped manipulator; every public method delegates to it.
    /// </summary>
    [NotNull] private readonly IMc3DPartsManipulator _mc3DPartsManipulator;
    /// <summary>
    /// The flag is a reference type so scope state can change even though the struct is readonly. A
    /// readonly struct cannot assign its own fields after construction, and copies of this struct
    /// share the same flag object.
    /// </summary>
    [NotNull] private readonly Mc3DPartsManipulatorScopeFlag _scopeFlag;

    #endregion

    internal Mc3DPartsManipulator([NotNull] IMc3DPartsManipulator mc3DPartsManipulator)
    {
        Guard.ThrowIf.Argument.IsNull(mc3DPartsManipulator);
        _mc3DPartsManipulator = mc3DPartsManipulator;
        // Each constructed wrapper starts with its own fresh flag, false by default, so scopes are
        // not shared between separately constructed wrappers.
        _scopeFlag = new Mc3DPartsManipulatorScopeFlag();
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.Save3DPartToBytes"/>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, data : notnull; => false, data : null")]
    [ContractAnnotation("=> true, importResult : notnull; => false, importResult : null")]
    public bool Save3DPartToBytes(ObjectId entityId, out byte[] data, out Color color, out Transparency transparency, out ParametricModelingImportResult importResult)
    {
        // Saving runs inside a command scope. The first such call opens it and later calls reuse
        // it.
        EnsureScopeOpened();
        return _mc3DPartsManipulator.Save3DPartToBytes(entityId, out data, out color, out transparency, out importResult);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.Restore3DPartFromBytes(byte[],out Prisarix.CadInterop.Objects.Primitives.ObjectId,out Prisarix.CadInterop.ParametricModeling.ParametricModelingImportResult)"/>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
    public bool Restore3DPartFromBytes([NotNull] byte[] data, out ObjectId blockTableRecordId, out ParametricModelingImportResult importResult)
    {
        // The null check comes before EnsureScopeOpened, so if it fails no command scope is
        // opened.
        Guard.ThrowIf.Argument.IsNull(data);
        EnsureScopeOpened();

        return _mc3DPartsManipulator.Restore3DPartFromBytes(data, out blockTableRecordId, out importResult);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.Restore3DPartFromBytes(byte[],Prisarix.CadInterop.Objects.Primitives.ObjectId,out Prisarix.CadInterop.ParametricModeling.ParametricModelingImportResult)"/>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
    public bool Restore3DPartFromBytes([NotNull] byte[] data, ObjectId blockTableRecordId, out ParametricModelingImportResult importResult)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        EnsureScopeOpened();

        // Unlike the overload above, this one takes an existing block table record id instead of
        // returning one.
        return _mc3DPartsManipulator.Restore3DPartFromBytes(data, blockTableRecordId, out importResult);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.TryGetVariable"/>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, variable : notnull; => false, variable : null")]
    public bool TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable variable)
    {
        // This lookup does not call EnsureScopeOpened. A wrapper used only for lookups like this
        // leaves Dispose with nothing to end.
        return _mc3DPartsManipulator.TryGetVariable(blockTableRecordId, variableId, out variable);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.TrySetVariableExpression"/>
    public bool TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, [NotNull] string expression)
    {
        Guard.ThrowIf.Argument.IsNull(expression);
        EnsureScopeOpened();
        return _mc3DPartsManipulator.TrySetVariableExpression(blockTableRecordId, variableId, expression);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.TryGetPlanarSketch"/>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, planarSketch : notnull; => false, planarSketch : null")]
    public bool TryGetPlanarSketch(Guid sketchId, out PlanarSketch planarSketch)
    {
        return _mc3DPartsManipulator.TryGetPlanarSketch(sketchId, out planarSketch);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.ConvertId"/>
    [MustUseReturnValue]
    public ObjectId ConvertId(Guid partId)
    {
        return _mc3DPartsManipulator.ConvertId(partId);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.GetFirstMcPartIdInBlockTableRecord"/>
    [MustUseReturnValue]
    public Guid GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId)
    {
        return _mc3DPartsManipulator.GetFirstMcPartIdInBlockTableRecord(blockTableRecordId);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.RebuildContent"/>
    public void RebuildContent(Guid partId)
    {
        EnsureScopeOpened();
        _mc3DPartsManipulator.RebuildContent(partId);
    }

    /// <summary>
    /// Opens the command scope at most once per open and close cycle. For example,
    /// TrySetVariableExpression followed by RebuildContent calls BeginCommandScope only on the
    /// first call. After Dispose resets the flag, the next such call opens a new scope.
    /// </summary>
    private void EnsureScopeOpened()
    {
        if (_scopeFlag.IsOpened)
        {
            return;
        }
        // The flag is set only after BeginCommandScope returns, so if that call throws, the next
        // mutating call tries to open the scope again.
        _mc3DPartsManipulator.BeginCommandScope();
        _scopeFlag.IsOpened = true;
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.TryConvertToMeshes"/>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, meshes : notnull; => false, meshes : null")]
    public bool TryConvertToMeshes(Guid partId, [ItemNotNull] out IReadOnlyList<Mesh> meshes)
    {
        return _mc3DPartsManipulator.TryConvertToMeshes(partId, out meshes);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.GetGeomExtents"/>
    [MustUseReturnValue]
    [NotNull]
    public DbExtents GetGeomExtents(Guid partId)
    {
        return _mc3DPartsManipulator.GetGeomExtents(partId);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.GetGripPoints"/>
    [MustUseReturnValue]
    [NotNull]
    public CadPoint3D[] GetGripPoints(Guid partId)
    {
        return _mc3DPartsManipulator.GetGripPoints(partId);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.GetOsnapPoints"/>
    [MustUseReturnValue]
    [NotNull]
    public CadPoint3D[] GetOsnapPoints(Guid partId, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
    {
        // Only gsSelectionMark is checked; the points, the mode and the matrix are passed through
        // as given.
        Guard.ThrowIf.Argument.IsNull(gsSelectionMark);
        return _mc3DPartsManipulator.GetOsnapPoints(partId, osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.TryGetSurfaceArea"/>
    public bool TryGetSurfaceArea(Guid partId, out double area)
    {
        return _mc3DPartsManipulator.TryGetSurfaceArea(partId, out area);
    }

    /// <inheritdoc cref="IMc3DPartsManipulator.WorldDraw"/>
    public void WorldDraw([NotNull] IGiWorldDraw giWorldDraw, Guid partId)
    {
        Guard.ThrowIf.Argument.IsNull(giWorldDraw);
        _mc3DPartsManipulator.WorldDraw(giWorldDraw, partId);
    }

    /// <summary>
    /// Internal, so callers outside this assembly cannot end the scope themselves.
    /// </summary>
    internal void Dispose()
    {
        // If no scope-opening call ran there is nothing to end. Calling Dispose twice ends the
        // scope only once.
        if (!_scopeFlag.IsOpened)
        {
            return;
        }
        // The flag is cleared only after EndCommandScope returns, so if that call throws, the flag
        // stays set.
        _mc3DPartsManipulator.EndCommandScope();
        _scopeFlag.IsOpened = false;
    }
}
