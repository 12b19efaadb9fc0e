/*
 * Supplies placeholder instances of five CAD service types for code that must run without a
 * platform bridge. Each factory wraps a private singleton implementation of the matching interface
 * in a new instance of the public service type. Where the constructor takes it, the factory also
 * passes CadAvailability.Unavailable. Nearly every member of the singletons throws
 * InvalidOperationException with the shared ErrorMessage. As a result, the Try methods never
 * return false and never assign their out values. The only members that don't throw are
 * BeginCommandScope and EndCommandScope on the parts-manipulator stub, which return without doing
 * anything.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Logging;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.ParametricModeling;

namespace Prisarix.CadInterop.Services;

/// <summary>
/// Factory methods for non-functional CAD service instances that throw on use,
/// for when no real platform bridge is available.
/// </summary>
[PublicAPI]
public static class UnavailableCadServices
{
    /// <summary>
    /// Creates an <see cref="OpenCadObjectService"/> that throws on all operations.
    /// </summary>
    /// <returns>A non-functional <see cref="OpenCadObjectService"/> instance.</returns>
    public static OpenCadObjectService OpenCadObjectService()
    {
        // This is the only factory that also supplies a logger, passing EmptyLogger.Instance as
        // the wrapper's second argument.
        return new OpenCadObjectService(ThrowingOpenCadObjectService.Instance, EmptyLogger.Instance,
                                        CadAvailability.Unavailable);
    }

    /// <summary>
    /// Creates an <see cref="Mc3DPartsManipulator"/> that throws on all operations.
    /// </summary>
    /// <returns>A non-functional <see cref="Mc3DPartsManipulator"/> instance.</returns>
    public static Mc3DPartsManipulator Mc3DPartsManipulator()
    {
        // This wrapper gets no CadAvailability value, so the stub's exceptions are the only sign
        // of unavailability passed to it.
        return new Mc3DPartsManipulator(ThrowingMc3DPartsManipulator.Instance);
    }

    /// <summary>
    /// Creates a <see cref="CadDatabaseProvider"/> that throws on all operations.
    /// </summary>
    /// <returns>A non-functional <see cref="CadDatabaseProvider"/> instance.</returns>
    public static CadDatabaseProvider CadDatabaseProvider()
    {
        // The stub and CadAvailability.Unavailable are passed together. Every factory call shares
        // the same stub but gets its own new wrapper.
        return new CadDatabaseProvider(ThrowingCadDatabaseProviderInternal.Instance, CadAvailability.Unavailable);
    }

    /// <summary>
    /// Creates a <see cref="DocManager"/> that throws on all operations.
    /// </summary>
    /// <returns>A non-functional <see cref="DocManager"/> instance.</returns>
    public static DocManager DocManager()
    {
        // Same pattern as CadDatabaseProvider: the shared stub plus CadAvailability.Unavailable.
        return new DocManager(ThrowingDocManager.Instance, CadAvailability.Unavailable);
    }

    /// <summary>
    /// Creates an <see cref="McFlattenService"/> that throws on all operations.
    /// </summary>
    /// <returns>A non-functional <see cref="McFlattenService"/> instance.</returns>
    public static McFlattenService McFlattenService()
    {
        // Like Mc3DPartsManipulator, this wrapper receives only the stub and no availability flag.
        return new McFlattenService(ThrowingMcFlattenService.Instance);
    }

    /// <summary>
    /// A single message is shared by every throwing member of the four stubs. A failure from any of
    /// them reads the same and names UnavailableCadServices as the source.
    /// </summary>
    private const string ErrorMessage =
        "A real CAD service implementation was not provided. This instance is a non-functional stub from UnavailableCadServices.";

    /// <summary>
    /// Throws on every <see cref="IOpenCadObjectService"/> method. Used as the delegate provider for the
    /// non-functional stub instances returned by <see cref="OpenCadObjectService"/>.
    /// </summary>
    private sealed class ThrowingOpenCadObjectService : IOpenCadObjectService
    {
        /// <summary>
        /// The constructor is private, so this field holds the only instance, and each
        /// OpenCadObjectService() call wraps this same object.
        /// </summary>
        [NotNull]
        public static readonly ThrowingOpenCadObjectService Instance = new();

        private ThrowingOpenCadObjectService()
        {
        }

        /// <summary>
        /// The method throws before openedObject is assigned, so neither overload ever returns
        /// false for a missing or erased object.
        /// </summary>
        public bool TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, out T openedObject)
            where T : ICadDbObject
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TryOpen<T>(ObjectId id, OpenMode mode, out T openedObject)
            where T : ICadDbObject
        {
            throw new InvalidOperationException(ErrorMessage);
        }
    }

    /// <summary>
    /// Stub for IMc3DPartsManipulator. Its save, restore, variable, sketch, id, geometry and
    /// drawing members throw InvalidOperationException with ErrorMessage.
    /// </summary>
    private sealed class ThrowingMc3DPartsManipulator : IMc3DPartsManipulator
    {
        /// <summary>
        /// This is the only instance, since the constructor below is private.
        /// </summary>
        [NotNull]
        public static readonly ThrowingMc3DPartsManipulator Instance = new();

        private ThrowingMc3DPartsManipulator()
        {
        }

        /// <summary>
        /// None of the four out parameters is set, because the throw comes first.
        /// </summary>
        public bool Save3DPartToBytes(ObjectId entityId,
                                      out byte[] data,
                                      out Color color,
                                      out Transparency transparency,
                                      out ParametricModelingImportResult importResult)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// The restore overload that yields a new block table record id fails in the same way as
        /// the overload below, which takes an existing id.
        /// </summary>
        public bool Restore3DPartFromBytes(byte[] data,
                                           out ObjectId blockTableRecordId,
                                           out ParametricModelingImportResult importResult)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool Restore3DPartFromBytes(byte[] data,
                                           ObjectId blockTableRecordId,
                                           out ParametricModelingImportResult importResult)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// The method throws rather than returning false, so variable is never assigned.
        /// </summary>
        public bool TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable variable)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TrySetVariableExpression(ObjectId blockTableRecordId,
                                             Guid variableId,
                                             string expression)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TryGetPlanarSketch(Guid sketchId, out PlanarSketch planarSketch)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// No id is produced, not even Guid.Empty; the method throws instead.
        /// </summary>
        public Guid GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public ObjectId ConvertId(Guid partId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void RebuildContent(Guid partId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// This method and EndCommandScope are empty and return normally. A begin/end bracket
        /// around stub calls therefore does not fail by itself; the calls made inside it do.
        /// </summary>
        public void BeginCommandScope()
        {
        }

        public void EndCommandScope()
        {
        }

        /// <summary>
        /// The method throws instead of returning false, so meshes is left unassigned.
        /// </summary>
        public bool TryConvertToMeshes(Guid partId, out IReadOnlyList<Mesh> meshes)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public DbExtents GetGeomExtents(Guid partId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public CadPoint3D[] GetGripPoints(Guid partId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// None of the snap inputs is examined; the method throws whatever osnapMode or the points
        /// are.
        /// </summary>
        public CadPoint3D[] GetOsnapPoints(Guid partId,
                                           OsnapMode osnapMode,
                                           GsMarker gsSelectionMark,
                                           CadPoint3D pickPoint,
                                           CadPoint3D lastPoint,
                                           CadMatrix3D viewXform)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TryGetSurfaceArea(Guid partId, out double area)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// The method throws without calling anything on giWorldDraw.
        /// </summary>
        public void WorldDraw(IGiWorldDraw giWorldDraw, Guid partId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }
    }

    /// <summary>
    /// Stub for ICadDatabaseProviderInternal. Both lookups and registrations throw, so no database
    /// or object id can be added to it or resolved through it.
    /// </summary>
    private sealed class ThrowingCadDatabaseProviderInternal : ICadDatabaseProviderInternal
    {
        [NotNull]
        public static readonly ThrowingCadDatabaseProviderInternal Instance = new();

        private ThrowingCadDatabaseProviderInternal()
        {
        }

        /// <summary>
        /// The method throws before database is set; neither TryProvide overload reports an unknown
        /// id by returning false.
        /// </summary>
        public bool TryProvide(CadDatabaseId id, out ICadDatabase? database)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TryProvide(ObjectId id, out ICadDatabase? database)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// Adding or removing a database throws as well, so the stub holds no state at all.
        /// </summary>
        public void AddDatabase(ICadDatabase database)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void RemoveDatabase(CadDatabaseId id)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void AddObjectIdsFromDatabase(ICadDatabase database)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void AddObjectId(CadDatabaseId databaseId, ObjectId objectId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }
    }

    /// <summary>
    /// Stub for IDocManager. Every member throws, including plain queries such as DocumentCount and
    /// IsApplicationContext.
    /// </summary>
    private sealed class ThrowingDocManager : IDocManager
    {
        [NotNull]
        public static readonly ThrowingDocManager Instance = new();

        private ThrowingDocManager()
        {
        }

        public ICadDocument Document(ICadDatabase database)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public IReadOnlyList<ICadDocument> GetDocuments()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public int DocumentCount()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public ICadDocument ActiveDocument()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool IsApplicationContext()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// The delegate is never invoked, because the throw comes before it.
        /// </summary>
        public void ExecuteInApplicationContext(ApplicationContextDelegate applicationContextDelegate)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// The method throws whatever values the optional flags have.
        /// </summary>
        public void SendStringToExecute(string @string,
                                        bool activate = true,
                                        bool wrapUpInactiveDoc = false,
                                        bool echoString = true,
                                        bool setFocus = false)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void DisableDocumentActivation()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void EnableDocumentActivation()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool IsDocumentActivationEnabled()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public ICadDocument AppContextNewDocument(string templateName)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// The method throws rather than returning false, so document is never assigned.
        /// </summary>
        public bool TryAppContextOpenDocument(string drawingName, out ICadDocument? document)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void AppContextOpenDocument(IDocOpenParams? parameters)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TryOpenDatabase(string filePath, out ICadDatabase? database)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void ReleaseDatabase(ICadDatabase database)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TryNewDocument(string? filePath, string? templateName, DatabaseVisualStyle visualStyle)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void OpenDocument()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void ZoomTo(ICadDocument document, DbExtents dbExtents, double scale)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        /// <summary>
        /// No CadDatabaseId is returned from either creation method; both throw.
        /// </summary>
        public CadDatabaseId OpenOrCreateDatabase(string path)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public CadDatabaseId CreateEmptyDatabase()
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public void WriteAndReleaseDatabase(ICadDatabase database, string path)
        {
            throw new InvalidOperationException(ErrorMessage);
        }
    }

    /// <summary>
    /// Stub for IMcFlattenService. Both TryCalculateHiddenEdges overloads, the one for a single
    /// entity and the one for an array, throw before any projection is attempted.
    /// </summary>
    private sealed class ThrowingMcFlattenService : IMcFlattenService
    {
        [NotNull]
        public static readonly ThrowingMcFlattenService Instance = new();

        private ThrowingMcFlattenService()
        {
        }

        /// <summary>
        /// None of the plane or id arguments is examined before the throw.
        /// </summary>
        public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS,
                                            CadVector3D planeNormalInWCS,
                                            ObjectId entityIdForProjection,
                                            ObjectId outBlockTableRecordId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }

        public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS,
                                            CadVector3D planeNormalInWCS,
                                            ObjectId[] entitiesIdsForProjection,
                                            ObjectId outBlockTableRecordId)
        {
            throw new InvalidOperationException(ErrorMessage);
        }
    }
}
