/*
 * Base for an entry that wraps one database object of a given type. A derived class builds the
 * object in Append, assembly code hands it over once through SetObject, and closing the entry
 * checks that the object was closed again. The set-once flag, the closed flag and one object held
 * under two views (the public type and the internal interface) form the shared state. Calls are
 * expected in this order: construction, one SetObject, use guarded by ThrowIfClosed, then
 * CloseAndVerifyObjectIsClosed.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.Entries;

public abstract class CadDbEntryBase<TObjectType> : ICadDbEntry
    where TObjectType : class, ICadDbObject
{
    private bool _isClosed;
    private bool _objectIsSet;
    [CanBeNull]
    private TObjectType _object;
    [CanBeNull]
    private ICadDbObjectInternal _internalObject;

    [PublicAPI, NotNull]
    public abstract TObjectType Append();

    internal CadDbEntryBase(
        [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
    {
        ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal);
        CadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }

    [NotNull]
    internal ICadPrimitivesFactoryInternal CadPrimitivesFactoryInternal { get; }

    [NotNull]
    protected TObjectType Object
    {
        // Reading before SetObject throws NullReferenceException naming the field instead of
        // returning null.
        get => _object ?? throw new NullReferenceException($"{nameof(_object)}");
        private set => _object = value;
    }

    [NotNull]
    private ICadDbObjectInternal InternalObject
    {
        get => _internalObject ?? throw new NullReferenceException($"{nameof(_internalObject)}");
        set => _internalObject = value;
    }

    internal void SetObject<TInternalObjectType>([NotNull] TInternalObjectType @object)
        where TInternalObjectType : class, TObjectType, ICadDbObjectInternal
    {
        ThrowIf.Argument.IsNull(@object);

        if (_objectIsSet)
            throw new InvalidOperationException("Object is already set");

        _objectIsSet = true;
        Object = @object;
        InternalObject = @object;
        // Both views hold the same instance, and WasOpened is reported on this single permitted
        // assignment.
        InternalObject.WasOpened();
    }

    protected void ThrowIfClosed()
    {
        ThrowIf.Invariant.Failed(!_isClosed, "Entry is closed");
    }

    void ICadDbEntry.CloseAndVerifyObjectIsClosed()
    {
        if (_isClosed)
            return;

        // The flag is set before the check, so an exception below still leaves the entry closed
        // and a repeat call returns at once.
        _isClosed = true;

        // An entry whose object was never set closes without any check.
        if (!_objectIsSet) return;

        if (InternalObject.IsOpen)
            throw new InvalidOperationException(
                $"Object isn't close in blocl {GetType()}. " +
                $"{nameof(TObjectType)}: {typeof(TObjectType)}; " +
                $"{nameof(InternalObject)}: {InternalObject.GetType()}; " +
                $"{nameof(Object)}: {Object.GetType()}");
    }
}
