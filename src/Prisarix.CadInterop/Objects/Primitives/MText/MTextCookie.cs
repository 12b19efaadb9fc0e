/*
 * Handle to a created multiline text object that forwards width, height and bounding-point queries
 * to the internal object until disposed. After that, every public query throws
 * ObjectDisposedException. Dispose is internal, so only assembly code ends the handle's life.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[PublicAPI]
public sealed class MTextCookie
{
    private bool _disposed;

    internal MTextCookie([NotNull] IMTextInternal mTextInternal)
    {
        ThrowIf.Argument.IsNull(mTextInternal);
        MTextInternal = mTextInternal;
    }

    [NotNull]
    internal IMTextInternal MTextInternal { get; }

    private void ThrowIfDisposed()
    {
        if (_disposed)
            throw new ObjectDisposedException(GetType().FullName);
    }

    public double ActualWidth()
    {
        ThrowIfDisposed();
        return MTextInternal.ActualWidth();
    }

    public double ActualHeight()
    {
        ThrowIfDisposed();
        return MTextInternal.ActualHeight();
    }

    [NotNull]
    public IReadOnlyList<CadPoint3D> GetBoundingPoints()
    {
        ThrowIfDisposed();
        return MTextInternal.GetBoundingPoints();
    }

    internal void Dispose()
    {
        // The flag is raised before the internal object is disposed, so queries fail even if that
        // disposal throws.
        _disposed = true;
        MTextInternal.Dispose();
    }
}
