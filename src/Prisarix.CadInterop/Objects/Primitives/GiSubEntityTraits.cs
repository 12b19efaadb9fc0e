/*
 * Hands out GiSubEntityTraitsCookie instances over a single IEditableGiSubEntityTraits. Each
 * cookie snapshots the current traits when it is created and writes them back when it is disposed.
 * Callers can therefore change traits inside a using block and get the earlier values back
 * afterwards.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [UsedImplicitly]
    public sealed class GiSubEntityTraits: IGiSubEntityTraits
    {
        [NotNull]
        private readonly IEditableGiSubEntityTraits _editableGiSubEntityTraits;

        public GiSubEntityTraits([NotNull] IEditableGiSubEntityTraits editableGiSubEntityTraits)
        {
            ThrowIf.Argument.IsNull(editableGiSubEntityTraits, nameof (editableGiSubEntityTraits));
            
            _editableGiSubEntityTraits = editableGiSubEntityTraits;
        }
        
        public GiSubEntityTraitsCookie NewTraits()
        {
            return new GiSubEntityTraitsCookie(_editableGiSubEntityTraits);
        }
    }
}
