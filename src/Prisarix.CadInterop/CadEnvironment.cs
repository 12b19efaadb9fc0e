/*
 * Builds most of its services as wrappers over the matching members of a CadEnvironmentInternal,
 * and exposes all of them as read-only properties for the span of one client call. The constructor
 * builds the wrappers and passes an availability flag to those that take one. It then increments
 * the shared CadContextMonitor count and enters a client-code scope. Dispose reverses this: it
 * disposes each exposed service, decrements the monitor and finally leaves the scope. Because this
 * is a ref struct it lives only on the stack, so it cannot be boxed, kept in a class field or held
 * across an await, and its lifetime is bounded by the caller's scope.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Services;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
// ReSharper disable AccessToStaticMemberViaDerivedType

namespace Prisarix.CadInterop
{
    [StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
    [PublicAPI]
    public readonly ref struct CadEnvironment
    {
        #region Fields

        /// <summary>
        /// This scope comes from ClientCodeObservation.EnterClientCode at the end of construction.
        /// It is disposed in the finally block of Dispose, so it is released even when a service's
        /// Dispose throws.
        /// </summary>
        private readonly ClientCodeScope _clientCodeScope;

        /// <summary>
        /// This reference is kept so that Dispose can reach the same CadContextMonitor that the
        /// constructor incremented. Decrementing a different monitor would leave this one's count
        /// too high.
        /// </summary>
        [NotNull]
        private readonly CadEnvironmentInternal _environment;
        /// <summary>
        /// This flag is set only as the last constructor step. It is therefore false for
        /// default(CadEnvironment), which runs no constructor and leaves every field at its
        /// default, so IsInitialized tells a constructed environment apart from that value.
        /// </summary>
        private readonly bool _initialized;

        private readonly CadCommandManager _cadCommandManager;
        private readonly CadDbObjectInheritorRegister _cadDbObjectInheritorRegister;
        private readonly ContextMenuFactory _contextMenuFactory;
        private readonly DocManager _docManager;
        private readonly DocumentCloser _documentCloser;
        private readonly EditorUIContextMenuManager _editorUIContextMenuManager;
        private readonly InputManager _inputManager;
        private readonly OpenCadObjectService _openCadObjectService;
        private readonly EditorReactorRegistrator _editorReactorRegistrator;
        private readonly DocManagerReactorRegistrator _docManagerReactorRegistrator;
        private readonly JigFactory _jigFactory;
        private readonly CadPaletteManager _cadPaletteManager;
        private readonly CustomOsnapManager _customOsnapManager;
        private readonly CustomOsnapActivator _customOsnapActivator;
        private readonly ViewReactorManager _viewReactorManager;
        private readonly CurrentDocumentSwitcher _currentDocumentSwitcher;
        private readonly DbObjectDeserializationReactorManager _dbObjectDeserializationReactorManager;
        private readonly CadDatabaseProvider _cadDatabaseProvider;
        private readonly InputContextReactorRegister _inputContextReactorRegister;
        private readonly InputPointMonitorRegister _inputPointMonitorRegister;
        private readonly InputPointFilterRegister _inputPointFilterRegister;
        private readonly SelectionSetReactorRegister _selectionSetReactorRegister;
        private readonly DbObjectReactorRegister _dbObjectReactorRegister;
        private readonly DatabaseReactorRegister _databaseReactorRegister;
        private readonly QuitReactorRegistrator _quitReactorRegistrator;
        private readonly EntityToMeshConverter _entityToMeshConverter;
        private readonly ProtectionManager _protectionManager;
        private readonly EnvironmentVariablesManager _environmentVariablesManager;
        private readonly Mc3DPartsManipulator _mc3DPartsManipulator;
        private readonly McFlattenService _mcFlattenService;
        private readonly OnIdleReactorRegistrator _onIdleReactorRegistrator;
        private readonly MouseClickReactorRegistrator _mouseClickReactorRegistrator;

        #endregion

        #region Constructors

        /// <summary>
        /// Every wrapper is built before the monitor and the client-code scope are touched. If one
        /// of those constructors throws, no count is added and no scope is entered, so nothing
        /// needs undoing. The monitor is incremented whatever isCadContext says; that flag only
        /// chooses the availability passed on below.
        /// </summary>
        internal CadEnvironment([NotNull] CadEnvironmentInternal environment, [NotNull] ILogger logger, bool isCadContext = true)
        {
            _environment = environment;

            // For example, isCadContext = false gives CadAvailability.Unavailable to DocManager,
            // OpenCadObjectService and CadDatabaseProvider, while InputManager receives the bool
            // itself.
            var availability = isCadContext ? CadAvailability.Available : CadAvailability.Unavailable;

            _cadCommandManager = new CadCommandManager(environment.CadCommandManager);
            _cadDbObjectInheritorRegister = new CadDbObjectInheritorRegister(environment.CadDbObjectInheritorRegister);
            _contextMenuFactory = new ContextMenuFactory(environment.ContextMenuFactory);
            _docManager = new DocManager(environment.DocManager, availability);
            _documentCloser = default;
            _editorUIContextMenuManager = new EditorUIContextMenuManager(environment.EditorUIContextMenuManager);
            _inputManager = new InputManager(environment.InputManager, isCadContext);
            _openCadObjectService = new OpenCadObjectService(environment.OpenCadObjectService, logger, availability);
            _cadDatabaseProvider = new CadDatabaseProvider(environment.CadDatabaseProvider, availability);

            _editorReactorRegistrator = new EditorReactorRegistrator(environment.EditorReactorRegistrator);
            _docManagerReactorRegistrator = new DocManagerReactorRegistrator(environment.DocManagerReactorRegistrator);
            _jigFactory = new JigFactory(environment.JigFactory);
            _cadPaletteManager = new CadPaletteManager(environment.CadPaletteManager);
            _customOsnapManager = new CustomOsnapManager(environment.CustomOsnapManager);
            _customOsnapActivator = new CustomOsnapActivator(environment.CustomOsnapActivator);
            _viewReactorManager = new ViewReactorManager(environment.ViewReactorManager);
            _currentDocumentSwitcher = new CurrentDocumentSwitcher(environment.CurrentDocumentSwitcher);
            _dbObjectDeserializationReactorManager = new DbObjectDeserializationReactorManager(environment.DbObjectDeserializationReactorManager);

            _inputContextReactorRegister = default;
            _inputPointMonitorRegister = default;
            _selectionSetReactorRegister = default;
            _inputPointFilterRegister = default;

            _dbObjectReactorRegister = new DbObjectReactorRegister(environment.DbObjectReactorRegister);
            _databaseReactorRegister = default;
            _quitReactorRegistrator = new QuitReactorRegistrator(environment.QuitReactorRegistrator);
            _entityToMeshConverter = new EntityToMeshConverter(environment.EntityToMeshConverter);
            _protectionManager = new ProtectionManager(environment.ProtectionManager);
            _environmentVariablesManager = new EnvironmentVariablesManager(environment.EnvironmentVariablesManager);
            _mc3DPartsManipulator = new Mc3DPartsManipulator(environment.Mc3DPartsManipulator);
            _mcFlattenService = new McFlattenService(environment.McFlattenService);
            _onIdleReactorRegistrator = new OnIdleReactorRegistrator(environment.OnIdleReactorRegistrator);
            _mouseClickReactorRegistrator = new MouseClickReactorRegistrator(environment.MouseClickReactorRegistrator);

            // This call is paired with CadEnvironmentDisposed at the end of DisposeServices. With
            // two environments alive the count is 2; disposing one leaves 1, so IsCadContext stays
            // true until both are gone.
            environment.CadContextMonitor.CadEnvironmentCreated();

            // The scope is entered only after the monitor has been incremented. It is the last
            // resource acquired and the last one released in Dispose.
            _clientCodeScope = ClientCodeObservation.EnterClientCode();

            _initialized = true;
        }

        #endregion

        #region Properties

        public bool IsInitialized => _initialized;

        public CadCommandManager CadCommandManager => _cadCommandManager;

        public CadDbObjectInheritorRegister CadDbObjectInheritorRegister => _cadDbObjectInheritorRegister;

        public ContextMenuFactory ContextMenuFactory => _contextMenuFactory;

        public DocManager DocManager => _docManager;

        public DocumentCloser DocumentCloser => _documentCloser;

        public EditorUIContextMenuManager EditorUIContextMenuManager => _editorUIContextMenuManager;

        public InputManager InputManager => _inputManager;

        public OpenCadObjectService OpenCadObjectService => _openCadObjectService;

        public EditorReactorRegistrator EditorReactorRegistrator => _editorReactorRegistrator;

        public DocManagerReactorRegistrator DocManagerReactorRegistrator => _docManagerReactorRegistrator;

        public JigFactory JigFactory => _jigFactory;

        public CadPaletteManager CadPaletteManager => _cadPaletteManager;

        public CustomOsnapManager CustomOsnapManager => _customOsnapManager;

        public CustomOsnapActivator CustomOsnapActivator => _customOsnapActivator;

        public ViewReactorManager ViewReactorManager => _viewReactorManager;

        public CurrentDocumentSwitcher CurrentDocumentSwitcher => _currentDocumentSwitcher;

        public DbObjectDeserializationReactorManager DbObjectDeserializationReactorManager => _dbObjectDeserializationReactorManager;

        public CadDatabaseProvider CadDatabaseProvider => _cadDatabaseProvider;

        public InputContextReactorRegister InputContextReactorRegister => _inputContextReactorRegister;

        public InputPointMonitorRegister InputPointMonitorRegister => _inputPointMonitorRegister;

        public InputPointFilterRegister InputPointFilterRegister => _inputPointFilterRegister;

        public SelectionSetReactorRegister SelectionSetReactorRegister => _selectionSetReactorRegister;

        public DbObjectReactorRegister DbObjectReactorRegister => _dbObjectReactorRegister;

        public DatabaseReactorRegister DatabaseReactorRegister => _databaseReactorRegister;

        public QuitReactorRegistrator QuitReactorRegistrator => _quitReactorRegistrator;

        public EntityToMeshConverter EntityToMeshConverter => _entityToMeshConverter;

        public ProtectionManager ProtectionManager => _protectionManager;

        public EnvironmentVariablesManager EnvironmentVariablesManager => _environmentVariablesManager;

        public Mc3DPartsManipulator Mc3DPartsManipulator => _mc3DPartsManipulator;

        public McFlattenService McFlattenService => _mcFlattenService;

        public OnIdleReactorRegistrator OnIdleReactorRegistrator => _onIdleReactorRegistrator;

        public MouseClickReactorRegistrator MouseClickReactorRegistrator => _mouseClickReactorRegistrator;

        #endregion

        #region Events

        /// <summary>
        /// Add and remove forward to the static CadApplication.UnhandledException. A handler
        /// attached through any environment is therefore shared with every other environment and
        /// with CadApplication.OnUnhandledException. Dispose does not detach it, so it stays
        /// subscribed until it is removed through this or another environment's accessor.
        /// </summary>
        [CanBeNull]
        public event CadUnhandledExceptionEventHandler UnhandledException
        {
            add => CadApplication.UnhandledException += value;
            remove => CadApplication.UnhandledException -= value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Because this method is internal, code outside this assembly cannot end an environment.
        /// If a service's Dispose throws, the services after it and the monitor decrement are
        /// skipped, but the finally block still leaves the client-code scope and the exception
        /// propagates.
        /// </summary>
        internal void Dispose()
        {
            try
            {
                DisposeServices();
            }
            finally
            {
                _clientCodeScope.Dispose();
            }
        }

        /// <summary>
        /// Services are disposed through their properties in the same order as the fields are
        /// declared. The monitor is decremented only as the last step, so this environment still
        /// counts toward IsCadContext while its services are being torn down.
        /// </summary>
        private void DisposeServices()
        {
            CadCommandManager.Dispose();
            CadDbObjectInheritorRegister.Dispose();
            ContextMenuFactory.Dispose();
            DocManager.Dispose();
            DocumentCloser.Dispose();
            EditorUIContextMenuManager.Dispose();
            InputManager.Dispose();
            OpenCadObjectService.Dispose();

            EditorReactorRegistrator.Dispose();
            DocManagerReactorRegistrator.Dispose();
            JigFactory.Dispose();
            CadPaletteManager.Dispose();
            CustomOsnapManager.Dispose();
            CustomOsnapActivator.Dispose();
            ViewReactorManager.Dispose();
            CurrentDocumentSwitcher.Dispose();
            DbObjectDeserializationReactorManager.Dispose();
            CadDatabaseProvider.Dispose();
            InputContextReactorRegister.Dispose();
            InputPointMonitorRegister.Dispose();
            InputPointFilterRegister.Dispose();
            SelectionSetReactorRegister.Dispose();
            DbObjectReactorRegister.Dispose();
            DatabaseReactorRegister.Dispose();
            QuitReactorRegistrator.Dispose();
            EntityToMeshConverter.Dispose();
            ProtectionManager.Dispose();
            EnvironmentVariablesManager.Dispose();
            Mc3DPartsManipulator.Dispose();
            McFlattenService.Dispose();
            OnIdleReactorRegistrator.Dispose();
            MouseClickReactorRegistrator.Dispose();
            
            // This line runs only if every Dispose call above returned normally. A second call
            // after the count has reached zero is rejected by the monitor's guard.
            _environment.CadContextMonitor.CadEnvironmentDisposed();
        }

        #endregion
    }
}
