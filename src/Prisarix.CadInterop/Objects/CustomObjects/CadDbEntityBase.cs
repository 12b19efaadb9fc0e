/*
 * Connects a managed custom CAD entity to a native controller. Most of the public object and
 * entity API is forwarded one-to-one to the wrapper held in DbEntityController, which must be
 * assigned before any of those members are used. Most internal entry points follow the same steps.
 * Each one opens a client-code observation scope and checks its arguments. It then runs the
 * subclass's invalidation check through DoNeedInvalidateGraphicParts and InvalidateGraphicParts,
 * and calls the matching abstract override. A failure goes to CadApplication.OnUnhandledException,
 * and a neutral default is returned when that call reports it handled. For each call that needs
 * them, the stack-only CadServiceController wraps the services taken from CadContext into a
 * GraphicController and disposes those wrappers when the call ends.
 */
using System;
using JetBrains.Annotations;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Logging;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// Represents a custom entity object.
    /// </summary>
    [PublicAPI]
    public abstract partial class CadDbEntityBase : ICustomDbEntity, ICadDbEntity, ICadDbObject, ICadDbObjectReadOnly, IGiDrawable, INativeObjectHolder, ICadDbObjectInternal
    {
        /// <summary>
        /// The native wrapper behind every forwarded member. It stays null until assigned through
        /// DbEntityController, and reading it through that property before then throws.
        /// </summary>
        [CanBeNull] private IDbEntityController _dbEntityController;
        /// <summary>
        /// Receives this entity after each DwgInFields or DxfInFields read that completes without
        /// throwing.
        /// </summary>
        [NotNull] private readonly IDbObjectDeserializationNotifier _deserializationNotifier;
        /// <summary>
        /// Passed into every GraphicController built for a call. DisposeInternal disposes each
        /// cookie listed in its Cookies.
        /// </summary>
        [NotNull] private readonly MTextCreator _mTextCreator;
        /// <summary>
        /// These raw services are not called directly by the entity. CreateServiceController wraps
        /// them into a fresh GraphicController each time a call needs one.
        /// </summary>
        [NotNull] private readonly IDocManager _docManager;
        [NotNull] private readonly ICadDatabaseProviderInternal _databaseProvider;
        [NotNull] private readonly IOpenCadObjectService _openCadObjectService;
        [NotNull] private readonly IMc3DPartsManipulator _partsManipulator;
        [NotNull] private readonly IMcFlattenService _flattenService;
        /// <summary>
        /// Set by the first DisposeInternal call, so later calls return without disposing the MText
        /// cookies again.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="CadDbEntityBase"/> class.
        /// </summary>
        /// <param name="context">The entity context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="context"/> is <see langword="null"/>.</exception>
        protected CadDbEntityBase([NotNull] ICadContext context)
        {
            // The null check runs before ThrowIfMismatchContext, so a null context fails with
            // ArgumentNullException before any context type check.
            Guard.ThrowIf.Argument.IsNull(context);
            // The context has to resolve to the internal CadContext. Its seven services are copied
            // into fields, and the entity keeps no reference to the context object itself.
            var cadContext = context.ThrowIfMismatchContext<CadContext>();
            _deserializationNotifier = cadContext.DeserializationNotifier;
            _mTextCreator = cadContext.MTextCreator;
            _docManager = cadContext.DocManager;
            _partsManipulator = cadContext.PartsManipulator;
            _databaseProvider = cadContext.DatabaseProvider;
            _openCadObjectService = cadContext.OpenCadObjectService;
            _flattenService = cadContext.FlattenService;
        }

        /// <summary>
        /// This explicit implementation hands out the controller's native wrapper, so it throws the
        /// same way DbEntityController does when no controller has been assigned.
        /// </summary>
        INativeObjectWrapper INativeObjectHolder.NativeObject => DbEntityController.NativeObject;

        /// <summary>
        /// Gets a wrapper with a pointer to a native <see cref="IDbEntityController"/>.
        /// </summary>
        [NotNull]
        internal IDbEntityController DbEntityController
        {
            // A missing controller surfaces as a NullReferenceException naming the field rather
            // than as a null return. The NotNull contract on the property depends on this throw.
            get => _dbEntityController ?? throw new NullReferenceException(nameof(_dbEntityController));
            // The setter accepts any value, including null, and null puts the entity back into the
            // unassigned state where the getter throws.
            set => _dbEntityController = value;
        }

        /// <summary>
        /// Open state and open count live in the controller. These explicit ICadDbObjectInternal
        /// members only read or report them, and nothing is cached in the entity.
        /// </summary>
        bool ICadDbObjectInternal.IsOpen => DbEntityController.IsOpen;

        int ICadDbObjectInternal.OpenCount => DbEntityController.OpenCount;

        void ICadDbObjectInternal.WasOpened() => DbEntityController.WasOpened();

        /// <summary>
        /// From here on, most public members are plain delegation. Each passes its arguments,
        /// including the doSubentities and other defaults declared here, unchanged to the
        /// same-named controller member, so results and errors come from the controller.
        /// </summary>
        public void Close() => DbEntityController.Close();

        public void Erase(bool erasing = true) => DbEntityController.Erase(erasing);

        public ObjectId BlockId() => DbEntityController.BlockId();
        public Color Color() => DbEntityController.Color();
        public void SetColor(Color color) => DbEntityController.SetColor(color);
        public void SetTransparency(Transparency transparency) => DbEntityController.SetTransparency(transparency);
        public string Layer() => DbEntityController.Layer();
        public ObjectId LayerId() => DbEntityController.LayerId();
        /// <summary>
        /// The two SetLayer overloads choose the layer by name or by ObjectId, and both forward the
        /// subentity and hidden-layer flags as given. In this class the OnSetLayer hook is reached
        /// only through OnSetLayerInternal.
        /// </summary>
        public void SetLayer(string newVal, bool doSubentities = true, bool allowHiddenLayer = false) => DbEntityController.SetLayer(newVal, doSubentities, allowHiddenLayer);
        public void SetLayer(ObjectId layerId, bool doSubEntities = true, bool allowHiddenLayer = false) => DbEntityController.SetLayer(layerId, doSubEntities, allowHiddenLayer);
        public LineWeight LineWeight() => DbEntityController.LineWeight();
        public void SetLineWeight(LineWeight newVal, bool doSubentities = true) => DbEntityController.SetLineWeight(newVal, doSubentities);
        /// <summary>
        /// In this class, the public GetGeomExtents and GetGripPoints call the controller. The
        /// subclass overrides SubGetGeomExtents and SubGetGripPoints are called from the Internal
        /// methods further down.
        /// </summary>
        public DbExtents GetGeomExtents() => DbEntityController.GetGeomExtents();
        public CadPoint3D[] GetGripPoints() => DbEntityController.GetGripPoints();

        public CadPoint3D[] GetOsnapPoints(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) => DbEntityController.GetOsnapPoints(osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);

        /// <summary>
        /// Unlike the neighbouring forwards, this method rejects a null indices array itself before
        /// the controller sees it.
        /// </summary>
        public void MoveGripPointsAt(int[] indices, CadVector3D offset)
        {
            Guard.ThrowIf.Argument.IsNull(indices);
            DbEntityController.MoveGripPointsAt(indices, offset);
        }

        public void RecordGraphicsModified(bool graphicsModified = true) => DbEntityController.RecordGraphicsModified(graphicsModified);

        public Transparency Transparency() => DbEntityController.Transparency();
        public string PlotStyleName() => DbEntityController.PlotStyleName();
        public PlotStyleNameType GetPlotStyleNameId(ObjectId id) => DbEntityController.GetPlotStyleNameId(id);
        public void SetPlotStyleName(string newName, bool doSubentities = true) => DbEntityController.SetPlotStyleName(newName, doSubentities);
        public void SetPlotStyleName(PlotStyleNameType type, ObjectId newId, bool doSubentities = true) => DbEntityController.SetPlotStyleName(type, newId, doSubentities);
        public string LineType() => DbEntityController.LineType();
        public ObjectId LineTypeId() => DbEntityController.LineTypeId();
        public void SetLineType(string newVal, bool doSubentities = true) => DbEntityController.SetLineType(newVal, doSubentities);
        public void SetLineType(ObjectId newVal, bool doSubentities = true) => DbEntityController.SetLineType(newVal, doSubentities);
        public string Material() => DbEntityController.Material();
        public ObjectId MaterialId() => DbEntityController.MaterialId();
        public void SetMaterial(string newVal, bool doSubentities = true) => DbEntityController.SetMaterial(newVal, doSubentities);
        public void SetMaterial(ObjectId newVal, bool doSubentities = true) => DbEntityController.SetMaterial(newVal, doSubentities);
        public void SetVisualStyle(ObjectId visualStyleId, VisualStyleType vsType = VisualStyleType.Full, bool doSubentities = true) => DbEntityController.SetVisualStyle(visualStyleId, vsType, doSubentities);
        public ObjectId VisualStyleId(VisualStyleType vsType = VisualStyleType.Full) => DbEntityController.VisualStyleId(vsType);
        public IGiMapper GetMaterialMapper() => DbEntityController.GetMaterialMapper();
        public void SetMaterialMapper(IGiMapper mapper, bool doSubentities = true) => DbEntityController.SetMaterialMapper(mapper, doSubentities);
        public double LineTypeScale() => DbEntityController.LineTypeScale();
        public void SetLineTypeScale(double newValue, bool doSubentities = true) => DbEntityController.SetLineTypeScale(newValue, doSubentities);
        public Visibility Visibility() => DbEntityController.Visibility();
        public void SetVisibility(Visibility newVal, bool doSubentities = true) => DbEntityController.SetVisibility(newVal, doSubentities);
        public CollisionType CollisionType() => DbEntityController.CollisionType();
        public bool CastShadows() => DbEntityController.CastShadows();
        public void SetCastShadows(bool newVal) => DbEntityController.SetCastShadows(newVal);
        public bool ReceiveShadows() => DbEntityController.ReceiveShadows();
        public void SetReceiveShadows(bool newVal) => DbEntityController.SetReceiveShadows(newVal);
        public void SetPropertiesFrom(ICadDbEntity entity, bool doSubentities = true) => DbEntityController.SetPropertiesFrom(entity, doSubentities);
        public bool IsPlanar() => DbEntityController.IsPlanar();
        public void GetPlane(CadPlane plane, Planarity planarity) => DbEntityController.GetPlane(plane, planarity);
        public void SetDatabaseDefaults() => DbEntityController.SetDatabaseDefaults();
        public void SetDatabaseDefaults(CadDatabaseCookie database) => DbEntityController.SetDatabaseDefaults(database);

        /// <summary>
        /// ObjectId is a property but forwards the same way, reading the controller on every
        /// access.
        /// </summary>
        public ObjectId ObjectId => DbEntityController.ObjectId;

        public ObjectId OwnerId() => DbEntityController.OwnerId();

        public CadDatabaseCookie GetDatabase() => DbEntityController.GetDatabase();

        public bool IsErased() => DbEntityController.IsErased();

        public bool IsAProxy() => DbEntityController.IsAProxy();

        public void AssertReadEnabled() => DbEntityController.AssertReadEnabled();

        public void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true) => DbEntityController.AssertWriteEnabled(autoUndo, recordModified);

        /// <summary>
        /// Instead of forwarding a call, this creates a new UndoRecordingCookie over the
        /// controller. What the cookie changes and for how long is defined by that type.
        /// </summary>
        public UndoRecordingCookie DisableUndoRecording() => new UndoRecordingCookie(DbEntityController);

        public DbHandle Handle() => DbEntityController.Handle();

        public ObjectId ExtensionDictionary() => DbEntityController.ExtensionDictionary();

        public bool IsEraseStatusToggled() => DbEntityController.IsEraseStatusToggled();

        public bool IsReadEnabled() => DbEntityController.IsReadEnabled();

        public bool IsWriteEnabled() => DbEntityController.IsWriteEnabled();

        public bool IsNotifyEnabled() => DbEntityController.IsNotifyEnabled();

        public bool IsModified() => DbEntityController.IsModified();

        public bool IsModifiedXData() => DbEntityController.IsModifiedXData();

        public bool IsModifiedGraphics() => DbEntityController.IsModifiedGraphics();

        public bool IsNewObject() => DbEntityController.IsNewObject();

        public bool IsNotifying() => DbEntityController.IsNotifying();

        public bool IsUndoing() => DbEntityController.IsUndoing();

        public bool IsCanceling() => DbEntityController.IsCanceling();

        public bool IsReallyClosing() => DbEntityController.IsReallyClosing();

        public bool IsTransactionResident() => DbEntityController.IsTransactionResident();

        public void AssertNotifyEnabled() => DbEntityController.AssertNotifyEnabled();

        public bool HasPersistentReactor(ObjectId objId) => DbEntityController.HasPersistentReactor(objId);

        public IDbObjectReactor[] Reactors() => DbEntityController.Reactors();

        public bool IsAcDbObjectIdsInFlux() => DbEntityController.IsAcDbObjectIdsInFlux();

        public void SetOwnerId(ObjectId objId) => DbEntityController.SetOwnerId(objId);

        public void CreateExtensionDictionary() => DbEntityController.CreateExtensionDictionary();

        public void ReleaseExtensionDictionary() => DbEntityController.ReleaseExtensionDictionary();

        public void UpgradeOpen() => DbEntityController.UpgradeOpen();

        public void DowngradeOpen() => DbEntityController.DowngradeOpen();

        public void HandOverTo(ICadDbObject newObject, bool keepXData = true, bool keepExtDict = true) => DbEntityController.HandOverTo(newObject, keepXData, keepExtDict);

        public void SwapIdWith(ObjectId otherId, bool swapXData = false, bool swapExtDict = false) => DbEntityController.SwapIdWith(otherId, swapXData, swapExtDict);

        public IDbFiler UndoFiler() => DbEntityController.UndoFiler();

        public void SetOdDbObjectIdsInFlux() => DbEntityController.SetOdDbObjectIdsInFlux();

        public bool HasSaveVersionOverride() => DbEntityController.HasSaveVersionOverride();

        public void SetHasSaveVersionOverride(bool bSetIt) => DbEntityController.SetHasSaveVersionOverride(bSetIt);

        /// <summary>
        /// Read from the controller on every access, like the other forwarded properties.
        /// </summary>
        public bool IsPersistent => DbEntityController.IsPersistent;

        public DrawableType DrawableType => DbEntityController.DrawableType;

        /// <summary>
        /// GsNode is the one read-write forwarded property. Both accessors go straight to the
        /// controller, so no value is stored in the entity.
        /// </summary>
        public IGsNode GsNode
        {
            get => DbEntityController.GsNode;
            set => DbEntityController.GsNode = value;
        }

        /// <summary>
        /// This public SetAttributes forwards to the controller. In this class, the subclass hook
        /// SubSetAttributes is called from SubSetAttributesInternal.
        /// </summary>
        public int SetAttributes(IGiDrawableTraits traits) => DbEntityController.SetAttributes(traits);

        public ushort ViewportDrawLogicalFlags(IGiViewportDraw viewportDraw) => DbEntityController.ViewportDrawLogicalFlags(viewportDraw);

        /// <summary>
        /// A stack-only holder for one call's GraphicController. As a ref struct it cannot be
        /// boxed, stored in a field or captured by a lambda, so its wrappers stay inside the method
        /// that built it. Its public Dispose method is what lets `using var` release them at the
        /// end of that method.
        /// </summary>
        private ref struct CadServiceController
        {
            /// <summary>
            /// Built once in the constructor and returned unchanged by GetGraphicController.
            /// </summary>
            [NotNull]
            private readonly GraphicController _graphicController;

            public CadServiceController([NotNull] IMTextCreator mTextCreator,
                [NotNull] IDocManager docManager,
                [NotNull] ICadDatabaseProviderInternal databaseProvider,
                [NotNull] IOpenCadObjectService openCadObjectService,
                [NotNull] IMc3DPartsManipulator partsManipulator,
                [NotNull] IMcFlattenService flattenService)
            {
                // Every service is checked before any wrapper is constructed, so a null argument
                // fails with ArgumentNullException and leaves no partly built controller behind.
                Guard.ThrowIf.Argument.IsNull(mTextCreator);
                Guard.ThrowIf.Argument.IsNull(flattenService);
                Guard.ThrowIf.Argument.IsNull(partsManipulator);
                Guard.ThrowIf.Argument.IsNull(openCadObjectService);
                Guard.ThrowIf.Argument.IsNull(databaseProvider);
                Guard.ThrowIf.Argument.IsNull(docManager);
                // Each raw service is wrapped afresh. The document manager, database provider and
                // open-object service wrappers are marked CadAvailability.Available, and the
                // open-object wrapper also receives EmptyLogger.Instance. The MText creator is
                // passed through without a wrapper.
                _graphicController = new GraphicController(mTextCreator,
                    new DocManager(docManager, CadAvailability.Available),
                    new CadDatabaseProvider(databaseProvider, CadAvailability.Available),
                    new OpenCadObjectService(openCadObjectService, EmptyLogger.Instance, CadAvailability.Available),
                    new Mc3DPartsManipulator(partsManipulator),
                    new McFlattenService(flattenService));
            }

            /// <summary>
            /// Returns the same controller on every call, so within one Internal method the
            /// invalidation step and the subclass override share one set of wrappers.
            /// </summary>
            public GraphicController GetGraphicController() => _graphicController;

            /// <summary>
            /// Disposes the controller's database provider, open-object service, flatten service,
            /// parts manipulator and database opener, in that order. The MText cookies are disposed
            /// separately by DisposeInternal.
            /// </summary>
            public void Dispose()
            {
                _graphicController.DatabaseProvider.Dispose();
                _graphicController.OpenCadObjectService.Dispose();
                _graphicController.FlattenService.Dispose();
                _graphicController.PartsManipulator.Dispose();
                _graphicController.DatabaseOpener.Dispose();
            }
        }

        /// <summary>
        /// Shared invalidation step: asks DoNeedInvalidateGraphicParts first and calls
        /// InvalidateGraphicParts with the given controller only when it returns true.
        /// </summary>
        private void InvalidateGraphicPartsIfNeed(GraphicController graphicController)
        {
            if (DoNeedInvalidateGraphicParts())
            {
                InvalidateGraphicParts(graphicController);
            }
        }

        /// <summary>
        /// Overload for hooks whose override takes no GraphicController. It builds a temporary
        /// controller before the check and disposes it on return, so the services are wrapped and
        /// released on every call even when nothing needs invalidating.
        /// </summary>
        private void InvalidateGraphicPartsIfNeed()
        {
            using var controller = CreateServiceController();
            InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
        }

        /// <summary>
        /// Creates a new CadServiceController from the stored fields on each call; nothing is
        /// reused between calls.
        /// </summary>
        private CadServiceController CreateServiceController() => new CadServiceController(_mTextCreator, _docManager, _databaseProvider, _openCadObjectService, _partsManipulator, _flattenService);

        /// <summary>
        /// Checks, is it <see cref="InvalidateGraphicParts"/> needed.
        /// </summary>
        /// <returns>Returns <see langword="true"/> if you want call <see cref="InvalidateGraphicParts"/>.</returns>
        protected abstract bool DoNeedInvalidateGraphicParts();

        /// <summary>
        /// Implement it for invoke <see cref="GraphicController.InvalidateGraphicBegin"/> and <see cref="GraphicController.InvalidateGraphicEnd"/>.
        /// </summary>
        protected abstract void InvalidateGraphicParts(GraphicController graphicController);

        /// <summary>
        /// The pattern used by the entry points below. The observation scope is entered first and
        /// released last. Argument checks sit outside the try, so their ArgumentNullException
        /// reaches the caller directly. Anything thrown by invalidation or the override goes to
        /// CadApplication.OnUnhandledException. When that is not handled, `throw;` rethrows with
        /// the original stack; otherwise execution falls through to a fallback value.
        /// </summary>
        internal DrawableAttributes SubSetAttributesInternal()
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubSetAttributes();
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            // Reached only after a handled exception; DrawableNone stands in for the attributes
            // the override would have returned.
            return DrawableAttributes.DrawableNone;
        }

        /// <summary>
        /// <inheritdoc cref="IGiDrawable.SetAttributes"/>
        /// </summary>
        /// <returns>
        /// <inheritdoc cref="IGiDrawable.SetAttributes"/>
        /// </returns>
        protected abstract DrawableAttributes SubSetAttributes();

        /// <summary>
        /// One controller serves both invalidation and SubWorldDraw, so the override draws with the
        /// same wrappers the invalidation used. A handled failure returns false.
        /// </summary>
        internal bool SubWorldDrawInternal([NotNull] IGiWorldDraw giWorldDraw)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(giWorldDraw);
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                return SubWorldDraw(giWorldDraw, controller.GetGraphicController());
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return false;
        }

        /// <summary>
        /// <inheritdoc cref="IGiDrawable.WorldDraw"/>
        /// </summary>
        /// <returns>
        /// <inheritdoc cref="IGiDrawable.WorldDraw"/>
        /// </returns>
        protected abstract bool SubWorldDraw([NotNull] IGiWorldDraw giWorldDraw, GraphicController graphicController);

        /// <summary>
        /// The selection-marker hooks take no GraphicController, so invalidation runs with its own
        /// short-lived controller before the override is called.
        /// </summary>
        internal void SubSetSelectionMarkersToWorldInternal([NotNull] IGsMarkerController gsMarkerController)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(gsMarkerController);
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubSetSelectionMarkersToWorld(gsMarkerController);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="IGiDrawable.SetSelectionMarkersToWorld"/>
        /// </summary>
        protected abstract void SubSetSelectionMarkersToWorld([NotNull] IGsMarkerController gsMarkerController);

        /// <summary>
        /// Same flow as SubWorldDrawInternal, but it has no result, so a handled failure simply
        /// ends the call. viewProps is passed through without a check.
        /// </summary>
        internal void SubViewportDrawInternal([NotNull] IGiViewportDraw giViewportDraw, ViewProps viewProps)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(giViewportDraw);
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                SubViewportDraw(giViewportDraw, viewProps, controller.GetGraphicController());
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="IGiDrawable.ViewportDraw"/>
        /// </summary>
        protected abstract void SubViewportDraw([NotNull] IGiViewportDraw giViewportDraw, ViewProps viewProps, GraphicController graphicController);

        /// <summary>
        /// Viewport counterpart of SubSetSelectionMarkersToWorldInternal, with the same
        /// temporary-controller invalidation and error routing.
        /// </summary>
        internal void SubSetSelectionMarkersToViewportInternal([NotNull] IGsMarkerController gsMarkerController)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(gsMarkerController);
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubSetSelectionMarkersToViewport(gsMarkerController);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="IGiDrawable.SetSelectionMarkersToViewport"/>
        /// </summary>
        protected abstract void SubSetSelectionMarkersToViewport([NotNull] IGsMarkerController gsMarkerController);

        /// <summary>
        /// Order matters here: invalidation runs, then the subclass reads its fields, then the
        /// notifier is called. If DwgInFields throws, NotifyDeserialized is skipped even when the
        /// exception is handled, so the notifier only hears about reads that completed.
        /// </summary>
        internal void DwgInFieldsInternal([NotNull] IDbFiler filer)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(filer);
            try
            {
                InvalidateGraphicPartsIfNeed();
                DwgInFields(filer);
                _deserializationNotifier.NotifyDeserialized(this);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbObject.DwgInFields"/>
        /// </summary>
        protected abstract void DwgInFields([NotNull] IDbFiler filer);

        /// <summary>
        /// Writing calls no notifier; only the two In methods report to the deserialization
        /// notifier.
        /// </summary>
        internal void DwgOutFieldsInternal([NotNull] IDbFiler filer)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(filer);
            try
            {
                InvalidateGraphicPartsIfNeed();
                DwgOutFields(filer);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbObject.DwgOutFields"/>
        /// </summary>
        protected abstract void DwgOutFields([NotNull] IDbFiler filer);

        /// <summary>
        /// The DXF read path mirrors DwgInFieldsInternal, including the notification that runs only
        /// after DxfInFields returns normally.
        /// </summary>
        internal void DxfInFieldsInternal([NotNull] IDbFiler filer)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(filer);
            try
            {
                InvalidateGraphicPartsIfNeed();
                DxfInFields(filer);
                _deserializationNotifier.NotifyDeserialized(this);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbObject.DxfInFields"/>
        /// </summary>
        protected abstract void DxfInFields([NotNull] IDbFiler filer);

        /// <summary>
        /// The DXF write path mirrors DwgOutFieldsInternal: invalidation, then DxfOutFields, with
        /// no notification.
        /// </summary>
        internal void DxfOutFieldsInternal([NotNull] IDbFiler filer)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(filer);
            try
            {
                InvalidateGraphicPartsIfNeed();
                DxfOutFields(filer);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbObject.DxfOutFields"/>
        /// </summary>
        protected abstract void DxfOutFields([NotNull] IDbFiler filer);

        /// <summary>
        /// Invalidation runs before SubErase for either value of erasing, which is passed on
        /// unchanged.
        /// </summary>
        internal void SubEraseInternal(bool erasing)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubErase(erasing);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbObject.SubErase"/>
        /// </summary>
        protected abstract void SubErase(bool erasing);

        /// <summary>
        /// A handled failure returns false. What false means to the caller of PreErase is set by
        /// ICadDbObject.PreErase, not here.
        /// </summary>
        internal bool PreEraseInternal(bool erasing)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                InvalidateGraphicPartsIfNeed();
                return PreErase(erasing);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return false;
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbObject.PreErase"/>
        /// </summary>
        protected abstract bool PreErase(bool erasing);

        /// <summary>
        /// Runs the invalidation check on this entity and then on the source before CopyFrom, so
        /// each side's InvalidateGraphicParts has run if it was needed. The source must be a
        /// CadDbEntityBase; otherwise the cast throws InvalidCastException inside the try, and that
        /// exception is routed to OnUnhandledException like any other failure.
        /// </summary>
        internal void CopyFromInternal([NotNull] ICadDbObject obj)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(obj);
            try
            {
                InvalidateGraphicPartsIfNeed();
                ((CadDbEntityBase)obj).InvalidateGraphicPartsIfNeed();
                CopyFrom(obj);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbObject.CopyFrom"/>
        /// </summary>
        public abstract void CopyFrom([NotNull] ICadDbObject obj);

        /// <summary>
        /// viewXform goes to SubTransformBy unchecked, after invalidation with a temporary
        /// controller.
        /// </summary>
        internal void SubTransformByInternal(CadMatrix3D viewXform)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubTransformBy(viewXform);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.SubTransformBy"/>
        /// </summary>
        protected abstract void SubTransformBy(CadMatrix3D viewXform);

        /// <summary>
        /// Grip points come from the override using the shared controller. A handled failure yields
        /// an empty array rather than null, which keeps the NotNull contract.
        /// </summary>
        [NotNull]
        internal CadPoint3D[] SubGetGripPointsInternal()
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                return SubGetGripPoints(controller.GetGraphicController());
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return Array.Empty<CadPoint3D>();
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.GetGripPoints"/>
        /// </summary>
        [NotNull]
        protected abstract CadPoint3D[] SubGetGripPoints(GraphicController graphicController);

        /// <summary>
        /// Same flow as SubGetGripPointsInternal. The view unit size, grip size, view direction and
        /// flags are forwarded unchanged, and a handled failure gives an empty ICustomGripData
        /// array.
        /// </summary>
        [NotNull, ItemNotNull]
        internal ICustomGripData[] SubGetCustomGripPointsInternal(double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                return SubGetCustomGripPoints(controller.GetGraphicController(), viewUnitSize, gripSize, viewDirection, bitFlags);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return Array.Empty<ICustomGripData>();
        }

        /// <summary>
        /// <inheritdoc cref="ICustomDbEntity.SubGetCustomGripPoints"/>
        /// </summary>
        [NotNull, ItemNotNull]
        protected abstract ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags);

        /// <summary>
        /// Of the two SubMoveGripPointsAtInternal overloads, this one works on custom grip data and
        /// passes the shared controller to the override. Only the array itself is checked for null.
        /// </summary>
        internal void SubMoveGripPointsAtInternal([NotNull, ItemNotNull] ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(gripAppData);
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                SubMoveGripPointsAt(controller.GetGraphicController(), gripAppData, offset, bitFlags);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="M:Prisarix.CadInterop.Objects.CustomEntityBase.SubMoveGripPointsAt(ICustomGripData[], Vector3d, int)"/>
        /// </summary>
        /// <param name="graphicController"><inheritdoc cref="GraphicController"/></param>
        /// <param name="gripAppData"><inheritdoc cref="M:Prisarix.CadInterop.Objects.CustomEntityBase.SubMoveGripPointsAt(ICustomGripData[], Vector3d, int)"/></param>
        /// <param name="offset"><inheritdoc cref="M:Prisarix.CadInterop.Objects.CustomEntityBase.SubMoveGripPointsAt(ICustomGripData[], Vector3d, int)"/></param>
        /// <param name="bitFlags"><inheritdoc cref="M:Prisarix.CadInterop.Objects.CustomEntityBase.SubMoveGripPointsAt(ICustomGripData[], Vector3d, int)"/></param>
        protected abstract void SubMoveGripPointsAt(GraphicController graphicController, [NotNull, ItemNotNull] ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags);

        /// <summary>
        /// Index-based overload: its override receives no controller, so invalidation uses a
        /// temporary one.
        /// </summary>
        internal void SubMoveGripPointsAtInternal([NotNull] int[] indices, CadVector3D offset)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(indices);
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubMoveGripPointsAt(indices, offset);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="M:Prisarix.CadInterop.Objects.CustomEntityBase.SubMoveGripPointsAt(int[], Vector3d)"/>
        /// </summary>
        /// <param name="indices"><inheritdoc cref="M:Prisarix.CadInterop.Objects.CustomEntityBase.SubMoveGripPointsAt(int[], Vector3d)"/></param>
        /// <param name="offset"><inheritdoc cref="M:Prisarix.CadInterop.Objects.CustomEntityBase.SubMoveGripPointsAt(int[], Vector3d)"/></param>
        protected abstract void SubMoveGripPointsAt([NotNull] int[] indices, CadVector3D offset);

        /// <summary>
        /// The override may return null extents, which pass through as they are. A handled failure
        /// returns DbExtents.Zero instead.
        /// </summary>
        [CanBeNull]
        internal DbExtents SubGetGeomExtentsInternal()
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                return SubGetGeomExtents(controller.GetGraphicController());
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return DbExtents.Zero;
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.GetGeomExtents"/>
        /// </summary>
        [CanBeNull]
        protected abstract DbExtents SubGetGeomExtents(GraphicController graphicController);

        /// <summary>
        /// The fallback is an empty array, so a handled failure shows up as no snap points rather
        /// than as null.
        /// </summary>
        [NotNull]
        internal CadPoint3D[] SubGetOsnapPointsInternal(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                return SubGetOsnapPoints(controller.GetGraphicController(), osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return Array.Empty<CadPoint3D>();
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.GetOsnapPoints"/>
        /// </summary>
        [NotNull]
        protected abstract CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform);

        /// <summary>
        /// Adapts the override's single GetDynamicUCSPEResult into six out parameters and a success
        /// flag.
        /// </summary>
        internal bool SubGetDynamicUCSPEInternal(
            out CadPlane[] planes,
            out CadPoint3D[] vertices,
            out int[] indices,
            out double distToEdge,
            out double objWidth,
            out double objHeight,
            CadPlane viewPlane)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                InvalidateGraphicPartsIfNeed();
                var succeeded = SubGetDynamicUCSPE(out var result, viewPlane);
                // Null arrays in the result become empty arrays, while numeric fields are copied
                // as they are. For example, a result with Planes = null and ObjWidth = 2.5 yields
                // a planes array of length 0 and objWidth 2.5, so this method never returns a null
                // array.
                planes = result.Planes ?? Array.Empty<CadPlane>();
                vertices = result.Vertices ?? Array.Empty<CadPoint3D>();
                indices = result.Indices ?? Array.Empty<int>();
                distToEdge = result.DistToEdge;
                objWidth = result.ObjWidth;
                objHeight = result.ObjHeight;
                return succeeded;
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            // C# requires every out parameter to be assigned on each normal return. The
            // handled-failure path therefore fills them with empty arrays and zeros and reports
            // false.
            planes = Array.Empty<CadPlane>();
            vertices = Array.Empty<CadPoint3D>();
            indices = Array.Empty<int>();
            distToEdge = 0;
            objWidth = 0;
            objHeight = 0;
            return false;
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.GetDynamicUCSPE"/>
        /// </summary>
        protected abstract bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane);

        /// <summary>
        /// The subentity queries and transforms from here on take no controller, so each of them
        /// uses the temporary-controller invalidation overload.
        /// </summary>
        [NotNull, ItemNotNull]
        internal FullSubentityPath[] SubGetSubentityPathsAtGsMarkerInternal(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubGetSubentityPathsAtGsMarker(type, gsMark, pickPoint, xform);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return Array.Empty<FullSubentityPath>();
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.GetSubentityPathsAtGsMarker()"/>
        /// </summary>
        [NotNull, ItemNotNull]
        protected abstract FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform);

        /// <summary>
        /// fullSubentityPath is null-checked before the try, and a handled failure returns no
        /// markers.
        /// </summary>
        [NotNull]
        internal GsMarker[] SubGetGsMarkersAtSubentityPathInternal([NotNull] FullSubentityPath fullSubentityPath)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(fullSubentityPath);
            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubGetGsMarkersAtSubentityPath(fullSubentityPath);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return Array.Empty<GsMarker>();
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.GetGsMarkersAtSubentityPath(FullSubentityPath)"/>
        /// </summary>
        [NotNull]
        protected abstract GsMarker[] SubGetGsMarkersAtSubentityPath([NotNull] FullSubentityPath fullSubentityPath);

        /// <summary>
        /// The path array itself is checked for null; its items are passed to the override
        /// unchecked.
        /// </summary>
        internal void SubTransformSubentityPathsByInternal([NotNull, ItemNotNull] FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(fullSubentityPaths);
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubTransformSubentityPathsBy(fullSubentityPaths, xform);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.TransformSubentityPathsBy"/>
        /// </summary>
        protected abstract void SubTransformSubentityPathsBy([NotNull, ItemNotNull] FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform);

        /// <summary>
        /// Returns DbExtents.Zero after a handled failure, the same fallback as
        /// SubGetGeomExtentsInternal.
        /// </summary>
        [CanBeNull]
        internal DbExtents SubGetSubentityPathGeomExtentsInternal([NotNull] FullSubentityPath fullSubentityPath)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(fullSubentityPath);
            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubGetSubentityPathGeomExtents(fullSubentityPath);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
            return DbExtents.Zero;
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.GetSubentityPathGeomExtents"/>
        /// </summary>
        [CanBeNull]
        protected abstract DbExtents SubGetSubentityPathGeomExtents([NotNull] FullSubentityPath fullSubentityPath);

        /// <summary>
        /// Drag status reaches the override with the shared controller, after invalidation has run
        /// with that same controller.
        /// </summary>
        internal void DragStatusInternal(EntityDragStatus entityDragStatus)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            try
            {
                using var controller = CreateServiceController();
                InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
                DragStatus(controller.GetGraphicController(), entityDragStatus);
            }
            catch (Exception e)
            {
                var handled = CadApplication.OnUnhandledException(this, e);
                if (!handled)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.DragStatus"/>
        /// </summary>
        protected abstract void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus);

        /// <summary>
        /// Unlike the other hooks, this one runs no invalidation check and does not route
        /// exceptions to CadApplication.OnUnhandledException. Anything OnSetLayer throws reaches
        /// the caller directly, and only a null layerName is rejected up front.
        /// </summary>
        internal void OnSetLayerInternal([NotNull] string layerName, bool doSubEntities, bool allowHiddenLayer)
        {
            using var scope = ClientCodeObservation.EnterClientCode();
            Guard.ThrowIf.Argument.IsNull(layerName);
            OnSetLayer(layerName, doSubEntities, allowHiddenLayer);
        }

        /// <summary>
        /// <inheritdoc cref="ICadDbEntity.SetLayer(string, bool, bool)"/>
        /// </summary>
        protected abstract void OnSetLayer([NotNull] string layerName, bool doSubEntities, bool allowHiddenLayer);

        /// <summary>
        /// The flag is set before any cookie is disposed. A second call therefore returns
        /// immediately, even if the first call threw partway through the loop.
        /// </summary>
        public void DisposeInternal()
        {
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
            // Reads the MTextCreator's Cookies at call time and disposes each entry it lists.
            foreach (var cookie in _mTextCreator.Cookies)
            {
                cookie.Dispose();
            }
        }

        /// <summary>
        /// The entity context, built by the CAD host and passed to the <see cref="CadDbEntityBase"/> constructor.
        /// </summary>
        public interface ICadContext
        {
        }

        /// <summary>
        /// The only ICadContext implementation the entity constructor accepts. It carries services
        /// and nothing else, and each service is checked for null once here.
        /// </summary>
        internal sealed class CadContext : ICadContext
        {
            internal CadContext([NotNull] IDbObjectDeserializationNotifier deserializationNotifier,
                [NotNull] MTextCreator mTextCreator,
                [NotNull] IOpenCadObjectService openCadObjectService,
                [NotNull] IDocManager docManager,
                [NotNull] IMc3DPartsManipulator partsManipulator,
                [NotNull] ICadDatabaseProviderInternal databaseProvider,
                [NotNull] IMcFlattenService flattenService)
            {
                Guard.ThrowIf.Argument.IsNull(flattenService);
                Guard.ThrowIf.Argument.IsNull(deserializationNotifier);
                Guard.ThrowIf.Argument.IsNull(mTextCreator);
                Guard.ThrowIf.Argument.IsNull(openCadObjectService);
                Guard.ThrowIf.Argument.IsNull(docManager);
                Guard.ThrowIf.Argument.IsNull(partsManipulator);
                Guard.ThrowIf.Argument.IsNull(databaseProvider);
                // The services are stored in get-only properties, so they cannot change after
                // construction. Every entity built from one context copies and shares the same
                // service instances.
                DeserializationNotifier = deserializationNotifier;
                MTextCreator = mTextCreator;
                OpenCadObjectService = openCadObjectService;
                DocManager = docManager;
                PartsManipulator = partsManipulator;
                DatabaseProvider = databaseProvider;
                FlattenService = flattenService;
            }

            [NotNull]
            internal IDbObjectDeserializationNotifier DeserializationNotifier { get; }

            [NotNull]
            internal MTextCreator MTextCreator { get; }

            [NotNull]
            internal IOpenCadObjectService OpenCadObjectService { get; }

            [NotNull]
            internal IDocManager DocManager { get; }

            [NotNull]
            internal IMc3DPartsManipulator PartsManipulator { get; }

            [NotNull]
            internal ICadDatabaseProviderInternal DatabaseProvider { get; }

            [NotNull]
            internal IMcFlattenService FlattenService { get; }
        }
    }
}
