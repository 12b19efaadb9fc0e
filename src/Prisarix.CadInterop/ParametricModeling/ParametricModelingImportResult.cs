/*
 * An immutable result of a part import that bundles the part's name and Guid with its variables
 * and planar sketches. The constructor checks the name and both lists; PartId is a value type and
 * is not checked.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class ParametricModelingImportResult
{
    public ParametricModelingImportResult([NotNull] string partName, System.Guid partId, [NotNull] [ItemNotNull] IReadOnlyList<Variable> variables, [NotNull] [ItemNotNull] IReadOnlyList<PlanarSketch> planarSketches)
    {
        Guard.ThrowIf.Argument.IsNull(partName);
        Guard.ThrowIf.Argument.IsNull(variables);
        Guard.ThrowIf.Argument.IsNull(planarSketches);
        PartName = partName;
        PartId = partId;
        // The lists are stored by reference, not copied, so later changes made through whoever
        // owns the underlying collections show through here.
        Variables = variables;
        PlanarSketches = planarSketches;
    }

    [NotNull]
    public string PartName { get; }
    public System.Guid PartId { get; }
    [NotNull]
    [ItemNotNull]
    public IReadOnlyList<Variable> Variables { get; }
    [ItemNotNull]
    [NotNull]
    public IReadOnlyList<PlanarSketch> PlanarSketches { get; }
}
