/*
 * Maps each Type to exactly one CadObjectDescriptor. Add refuses a second descriptor for a type
 * that already has one, Get throws for a type that has none, and GetAll returns a copy of all
 * stored descriptors. Every operation first checks that the keeper has not been disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

namespace Prisarix.CadInterop;

[UsedImplicitly (ImplicitUseTargetFlags.Default | ImplicitUseTargetFlags.WithMembers)]
internal sealed class CadObjectDescriptorKeeper : Disposable
{
    [NotNull]
    private readonly Dictionary<Type, CadObjectDescriptor> _descriptors = new();

    internal void Add ([NotNull] Type type, [NotNull] CadObjectDescriptor descriptor)
    {
        Guard
           .ThrowIf
           .Argument
           .IsNull (descriptor, nameof (descriptor));

        Guard
           .ThrowIf
           .Argument
           .IsNull (type, nameof (type));

        ThrowIfDisposed();

        // A duplicate type throws instead of replacing the existing entry. For example, adding the
        // same type twice fails on the second call, and the first descriptor stays stored.
        if (_descriptors.ContainsKey (type))
        {
            throw new Exception (string.Format ("Type {0} already have a descriptor!", type));
        }

        _descriptors.Add (type, descriptor);
    }

    [NotNull]
    internal CadObjectDescriptor Get ([NotNull] Type type)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull (type, nameof (type));

        ThrowIfDisposed();

        if (!_descriptors.TryGetValue (type, out CadObjectDescriptor found))
        {
            throw new Exception (string.Format ("Type {0} don't have a descriptor!", type));
        }

        return found;
    }

    [NotNull]
    [ItemNotNull]
    internal IReadOnlyList<CadObjectDescriptor> GetAll ()
    {
        ThrowIfDisposed();
        // ToList copies the values, so later Add calls do not change a list already returned.
        // Dictionary does not promise an enumeration order, so callers should not rely on the
        // order of the list.
        return _descriptors.Values.ToList();
    }
}
