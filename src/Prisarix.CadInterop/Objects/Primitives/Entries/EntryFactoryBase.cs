/*
 * Base for entry factories: a subclass turns a TIn argument into an entry for objects of a type
 * derived from TOut. This class keeps a record of every entry it hands out. Disposing the factory
 * closes each recorded entry, so no entry outlives its factory unclosed.
 */
using JetBrains.Annotations;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop.Objects.Primitives.Entries;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers | ImplicitUseTargetFlags.WithInheritors)]
internal abstract class EntryFactoryBase<TIn, TOut> : Disposable
    where TOut : class, ICadDbObject
{
    [NotNull] private readonly ICadPrimitivesFactoryInternal _cadPrimitivesFactoryInternal;

    protected EntryFactoryBase([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);

        _cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    /// <summary>
    /// Grows with each public Create call and is only ever added to, so disposal closes every entry
    /// this factory made, including ones already appended.
    /// </summary>
    [ItemNotNull] [NotNull] private readonly List<ICadDbEntry> _entries = new();

    [NotNull]
    protected abstract CadDbEntryBase<T> Create<T>([NotNull] ICadPrimitivesFactoryInternal factory, [NotNull] TIn argument) where T : class, TOut, ICadDbObject;

    /// <summary>
    /// Checks disposal and the argument, delegates to the subclass with the stored primitives
    /// factory, then records the result before returning it.
    /// </summary>
    public CadDbEntryBase<T> Create<T>([NotNull] TIn arg) where T : class, TOut, ICadDbObject
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(arg);

        var entry = Create<T>(_cadPrimitivesFactoryInternal, arg);
        _entries.Add(entry);

        return entry;
    }

    /// <summary>
    /// Calls CloseAndVerifyObjectIsClosed on each entry in the order the entries were created.
    /// </summary>
    protected override void FreeUnmanagedResources()
    {
        foreach (var entry in _entries)
        {
            entry.CloseAndVerifyObjectIsClosed();
        }
    }
}
