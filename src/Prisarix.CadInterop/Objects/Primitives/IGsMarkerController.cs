/*
 * Declares a single call that sets a GsMarker as the selection marker, the same call that
 * IEditableGiSubEntityTraits declares.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IGsMarkerController
{
    void SetSelectionMarker(GsMarker marker);
}
