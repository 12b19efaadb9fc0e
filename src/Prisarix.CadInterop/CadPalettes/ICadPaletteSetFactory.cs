/*
 * Builds a palette set from a GUID, a name, and size and button parameters.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.CadPalettes;

internal interface ICadPaletteSetFactory
{
    [MustUseReturnValue, NotNull]
    ICadPaletteSet CreatePaletteSet(Guid guid, [NotNull] string name, [NotNull] CadPaletteSetParameters parameters);
}
