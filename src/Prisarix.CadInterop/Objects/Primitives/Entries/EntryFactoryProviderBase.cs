/*
 * Base for the entry factory providers. It holds the primitives factory that the derived Provide
 * methods pass into each new factory, and that factory must be assigned before any Provide call.
 */
using JetBrains.Annotations;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Objects.Primitives.Entries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
internal class EntryFactoryProviderBase : Disposable
{
    [CanBeNull] private ICadPrimitivesFactoryInternal? _cadPrimitivesFactoryInternal;

    [NotNull]
    internal ICadPrimitivesFactoryInternal CadPrimitivesFactoryInternal
    {
        get
        {
            ThrowIfDisposed();
            // Reading before the setter has run, or after null was assigned, throws instead of
            // returning null.
            return _cadPrimitivesFactoryInternal ?? throw new NullReferenceException(nameof(_cadPrimitivesFactoryInternal));
        }
        set
        {
            // Both accessors throw once the provider is disposed, so a disposed provider cannot be
            // given a new primitives factory.
            ThrowIfDisposed();
            _cadPrimitivesFactoryInternal = value;
        }
    }
}
