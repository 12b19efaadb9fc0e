/*
 * Sets or removes the input point filter on a given document's internal input point manager,
 * checking the arguments for null first.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputPointFiltering;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct InputPointFilterRegister
{
    public void SetInputPointFilter([NotNull] CadDocumentCookie cadDocument, [NotNull] IInputPointFilter inputPointMonitor)
    {
        Guard.ThrowIf.Argument.IsNull(cadDocument);
        Guard.ThrowIf.Argument.IsNull(inputPointMonitor);

        cadDocument.InputPointManagerInternal.SetInputPointFilter(inputPointMonitor);
    }

    /// <summary>
    /// Takes no filter argument, so removal applies to whatever filter the document's manager
    /// holds.
    /// </summary>
    public void RemoveInputPointFilter([NotNull] CadDocumentCookie cadDocument)
    {
        Guard.ThrowIf.Argument.IsNull(cadDocument);

        cadDocument.InputPointManagerInternal.RemoveInputPointFilter();
    }

    /// <summary>
    /// Empty body; nothing is held to release.
    /// </summary>
    internal void Dispose()
    {
    }
}
