/*
 * Opens CAD database objects through an IOpenCadObjectService, logging each attempt and its
 * outcome, and remembers every object it has opened together with its OpenCount at the first
 * successful open. When availability is Available or Restricted the record is a dictionary rented
 * from a pool; when it is Unavailable it is a shared static dictionary. Dispose then checks that
 * each remembered object's OpenCount has dropped by exactly one, throwing if not, and returns the
 * rented dictionary to the pool.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Logging;
using JetBrains.Annotations;
using Prisarix.CadInterop.CadInteropPools;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services;

/// <summary>
///     Allows open <inheritdoc cref="ICadDbObject" />
/// </summary>
[PublicAPI]
public readonly ref struct OpenCadObjectService
{
    /// <summary>
    /// Shared by every Unavailable instance; it is never rented from or returned to the pool.
    /// </summary>
    [NotNull]
    private static readonly Dictionary<ICadDbObjectInternal, int> StubOpenObjects = new();

    [NotNull]
    private readonly IOpenCadObjectService _openCadObjectService;

    [NotNull]
    private readonly Dictionary<ICadDbObjectInternal, int> _openObjects;

    [NotNull]
    private readonly ILogger _logger;

    /// <summary>
    /// Chooses the dictionary in the constructor and whether Dispose checks anything.
    /// </summary>
    private readonly CadAvailability _availability;

    internal OpenCadObjectService([NotNull] IOpenCadObjectService openCadObjectService, [NotNull] ILogger logger, CadAvailability availability = CadAvailability.Available)
    {
        Guard.ThrowIf.Argument.IsNull(openCadObjectService);
        Guard.ThrowIf.Argument.IsNull(logger);

        _openCadObjectService = openCadObjectService;
        _logger = logger;
        _availability = availability;

        // Any value other than the three named ones throws ArgumentOutOfRangeException.
        _openObjects = availability switch
        {
             CadAvailability.Available   => CadInteropDictionaryPool<ICadDbObjectInternal, int>.Instance.Get(),
            CadAvailability.Restricted => CadInteropDictionaryPool<ICadDbObjectInternal, int>.Instance.Get(),
            CadAvailability.Unavailable => StubOpenObjects,
            _ => throw new ArgumentOutOfRangeException(nameof(availability), availability, null)
        };
    }

    private void AddToCache([NotNull] ICadDbObject cadDbObject)
    {
        // The opened object must also implement ICadDbObjectInternal, or this cast throws.
        var item = (ICadDbObjectInternal)cadDbObject;
        // TryAdd keeps the count from the first open: reopening the same object leaves the stored
        // value unchanged.
        _openObjects.TryAdd(item, item.OpenCount);
    }

    /// <summary>
    ///     Attempts to open the entity for read or write
    /// </summary>
    /// <param name="id">Entity id</param>
    /// <param name="mode">Open mode</param>
    /// <param name="openErasedOne">Specifies whether an object marked for deletion should be opened</param>
    /// <param name="openedObject">Opened object</param>
    /// <typeparam name="T"><inheritdoc cref="ICadDbObject" /></typeparam>
    /// <returns>Returns true, if an entity was opened successfully; otherwise false</returns>
    [ContractAnnotation("=> false; => true, openedObject:notnull")]
    [MustUseReturnValue]
    public bool TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, [CanBeNull] out T openedObject) where T : ICadDbObject
    {
        _logger.Verbose("Try open object by {Id}, {Mode}, {OpenErasedOne}", id, mode, openErasedOne);

        // The object is recorded only when the underlying open succeeds; a failed open leaves the
        // dictionary untouched.
        bool result = _openCadObjectService.TryOpen(id, mode, openErasedOne, out openedObject);

        if (result)
        {
            AddToCache(openedObject);
            _logger.Verbose("Successfully open object by {Id}, {Mode}, {OpenErasedOne}", id, mode, openErasedOne);
        }
        else
        {
            _logger.Verbose("Failed to open object by {Id}, {Mode}, {OpenErasedOne}", id, mode, openErasedOne);
        }

        return result;
    }

    /// <inheritdoc cref="TryOpen{T}(Prisarix.CadInterop.Objects.Primitives.ObjectId,Prisarix.CadInterop.Objects.Primitives.OpenMode,bool,out T)" />
    [ContractAnnotation("=> false; => true, openedObject:notnull")]
    [MustUseReturnValue]
    public bool TryOpen<T>(ObjectId id, OpenMode mode, [CanBeNull] out T openedObject) where T : ICadDbObject
    {
        _logger.Verbose("Try open object by {Id}, {Mode}", id, mode);

        bool result = _openCadObjectService.TryOpen(id, mode, out openedObject);

        if (result)
        {
            AddToCache(openedObject);
            _logger.Verbose("Successfully open object by {Id}, {Mode}", id, mode);
        }
        else
        {
            _logger.Verbose("Failed to open object by {Id}, {Mode}", id, mode);
        }

        return result;
    }

    internal void Dispose()
    {
        if (_availability == CadAvailability.Unavailable)
        {
            return;
        }

        foreach (var (dbObject, openCount) in _openObjects)
        {
            // For example, an object recorded with OpenCount 2 passes only if it now reports 1;
            // any other count logs the object's id and throws, stopping the loop.
            if (dbObject.OpenCount != openCount - 1)
            {
                _logger.Error("Object with {Id} isn't close ", ((ICadDbObject)dbObject).ObjectId);
                throw new InvalidOperationException("Some object isn't close");
            }
        }

        // Reached only when every entry passes the check.
        CadInteropDictionaryPool<ICadDbObjectInternal, int>.Instance.Return(_openObjects);
    }
}
