/*
 * Internal entry point for selection. It reads and replaces the current selection set, prompts for
 * one or many objects, selects by box, window, polygon, fence or crossing region, and adds or
 * removes selection set reactors. Each selecting method returns a bool and hands its result
 * through an out parameter, and MustUseReturnValue flags callers that ignore the bool before using
 * that value.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.SelectionSetReactor;

namespace Prisarix.CadInterop.Objects.Primitives;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ISelectionSetManager
{
    void GetSelectionSet(out SelectionSet selectionSet);

    void SetSelectionSet(SelectionSet selectionSet);

    /// <summary>
    /// allowSubentities appears only on SelectOne and SelectMany, and isCadContext on every
    /// selecting method.
    /// </summary>
    [MustUseReturnValue]
    bool SelectOne([NotNull] string prompt, bool isCadContext, bool allowSubentities, out SelectionItem selectionItem);

    /// <summary>
    /// allowEmpty is offered only here and on InBoxSelection. The region-based selections below
    /// have no such switch.
    /// </summary>
    [MustUseReturnValue]
    bool SelectMany([NotNull] string prompt, bool allowEmpty, bool isCadContext, bool allowSubentities, out SelectionSet selectionSet);

    [MustUseReturnValue]
    bool InBoxSelection([NotNull] string prompt, bool allowEmpty, bool isCadContext, out SelectionSet selectionSet);

    /// <summary>
    /// Window and crossing selections take two corner points, min and max. Their polygon and fence
    /// variants take NotNull point arrays instead.
    /// </summary>
    [MustUseReturnValue]
    bool InWindowSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet);

    [MustUseReturnValue]
    bool InWindowPolygonSelection([NotNull] CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet);

    [MustUseReturnValue]
    bool InFenceSelection([NotNull] CadPoint3D[] fence, bool isCadContext, out SelectionSet selectionSet);

    [MustUseReturnValue]
    bool CrossingSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet);

    [MustUseReturnValue]
    bool CrossingPolygonSelection([NotNull] CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet);

    void AddReactor([NotNull] ISelectionSetReactor selectionSetReactor);

    void RemoveReactor([NotNull] ISelectionSetReactor selectionSetReactor);
}
