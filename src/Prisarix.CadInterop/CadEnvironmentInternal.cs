/*
 * Gathers thirty service references into one object: the constructor checks every argument for
 * null, then stores each one in a get-only property, so an instance never holds a missing service.
 * It also creates its own CadContextMonitor, which needs no argument. The class has no methods,
 * and callers only read its properties. CadEnvironmentInternalProvider holds one instance, and
 * CadEnvironmentProvider passes one to each CadEnvironment it creates.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Logging;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Prisarix.CadInterop;

internal sealed class CadEnvironmentInternal
{
    /// <summary>
    /// The property initializer builds this before the constructor body runs, so the monitor
    /// already exists while the null checks below execute. It is the only member the caller does
    /// not supply, and each instance gets its own monitor.
    /// </summary>
    [NotNull]
    internal CadContextMonitor CadContextMonitor { get; } = new();

    /// <summary>
    /// [UsedImplicitly] tells JetBrains analysis not to report this constructor as unused.
    /// [NotNull] on every parameter only informs that analysis and checks nothing at runtime, so
    /// the Guard calls below do the runtime null checks.
    /// </summary>
    [UsedImplicitly]
    internal CadEnvironmentInternal (
        [NotNull] IDispatcherCadContextExecutorInternal dispatcherCadContextExecutor,
        [NotNull] IOnIdleCadContextExecutorInternal onIdleCadContextExecutor,
        [NotNull] ICadCommandManager cadCommandManager,
        [NotNull] ICadDbObjectInheritorRegister cadDbObjectInheritorRegister,
        [NotNull] IContextMenuFactory contextMenuFactory,
        [NotNull] IDocManager docManager,
        [NotNull] IEditorUIContextMenuManager editorUIContextMenuManager,
        [NotNull] IInputManager inputManager,
        [NotNull] ICadWindowManager cadWindowManager,
        [NotNull] IOpenCadObjectService openCadObjectService,
        [NotNull] IEditorReactorRegistrator editorReactorRegistrator,
        [NotNull] IDocManagerReactorRegistrator docManagerReactorRegistrator,
        [NotNull] IJigFactory jigFactory,
        [NotNull] ICadPaletteManager cadPaletteManager,
        [NotNull] ICustomOsnapManager customOsnapManager,
        [NotNull] ICustomOsnapActivator customOsnapActivator,
        [NotNull] IViewReactorManager viewReactorManager,
        [NotNull] ICurrentDocumentSwitcher currentDocumentSwitcher,
        [NotNull] IDbObjectDeserializationReactorManager deserializationReactorManager,
        [NotNull] ICadDatabaseProviderInternal cadDatabaseProvider,
        [NotNull] IDbObjectReactorRegister dbObjectReactorRegister,
        [NotNull] ICadCommandLineManager cadCommandLineManager,
        [NotNull] IQuitReactorRegistrator quitReactorRegistrator,
        [NotNull] IEntityToMeshConverter entityToMeshConverter,
        [NotNull] IProtectionManager protectionManager,
        [NotNull] IEnvironmentVariablesManager environmentVariablesManager,
        [NotNull] IMc3DPartsManipulator mc3DPartsManipulator,
        [NotNull] IMcFlattenService mcFlattenService,
        [NotNull] IOnIdleReactorRegistrator onIdleReactorRegistrator,
        [NotNull] IMouseClickReactorRegistrator mouseClickReactorRegistrator)
    {
        // The checks run one at a time in roughly parameter order, so when several arguments are
        // null, the error reports the first one checked, starting here with
        // dispatcherCadContextExecutor.
        Guard
            .ThrowIf
            .Argument
            .IsNull (dispatcherCadContextExecutor, nameof (dispatcherCadContextExecutor));

        Guard
            .ThrowIf
            .Argument
            .IsNull (onIdleCadContextExecutor, nameof (onIdleCadContextExecutor));

        Guard
            .ThrowIf
            .Argument
            .IsNull(cadCommandManager, nameof(cadCommandManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull(cadDbObjectInheritorRegister, nameof(cadDbObjectInheritorRegister));

        Guard
            .ThrowIf
            .Argument
            .IsNull (contextMenuFactory, nameof (contextMenuFactory));

        Guard
            .ThrowIf
            .Argument
            .IsNull (docManager, nameof (docManager));

        Guard
           .ThrowIf
           .Argument
           .IsNull (editorUIContextMenuManager, nameof (editorUIContextMenuManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull (inputManager, nameof (inputManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull (cadWindowManager, nameof (cadWindowManager));

        Guard
           .ThrowIf
           .Argument
           .IsNull (openCadObjectService, nameof (openCadObjectService));

        Guard
            .ThrowIf
            .Argument
            .IsNull (editorReactorRegistrator, nameof (editorReactorRegistrator));

        Guard
           .ThrowIf
           .Argument
           .IsNull (docManagerReactorRegistrator, nameof (docManagerReactorRegistrator));

        Guard
            .ThrowIf
            .Argument
            .IsNull (jigFactory, nameof (jigFactory));

        Guard
           .ThrowIf
           .Argument
           .IsNull (cadPaletteManager, nameof (cadPaletteManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull (customOsnapManager, nameof (customOsnapManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull (customOsnapActivator, nameof (customOsnapActivator));

        Guard
            .ThrowIf
            .Argument
            .IsNull (viewReactorManager, nameof (viewReactorManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull (currentDocumentSwitcher, nameof (currentDocumentSwitcher));

        // This parameter is checked under the name deserializationReactorManager but stored below
        // under the longer name DbObjectDeserializationReactorManager.
        Guard
            .ThrowIf
            .Argument
            .IsNull(deserializationReactorManager, nameof(deserializationReactorManager));

        // cadDatabaseProvider is checked at its parameter position, after
        // deserializationReactorManager, although it is the first value assigned below.
        Guard
            .ThrowIf
            .Argument
            .IsNull(cadDatabaseProvider, nameof(cadDatabaseProvider));

        Guard
            .ThrowIf
            .Argument
            .IsNull (dbObjectReactorRegister, nameof (dbObjectReactorRegister));

        Guard
            .ThrowIf
            .Argument
            .IsNull (cadCommandLineManager, nameof (cadCommandLineManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull (quitReactorRegistrator, nameof (quitReactorRegistrator));

        Guard
            .ThrowIf
            .Argument
            .IsNull (entityToMeshConverter, nameof (entityToMeshConverter));

        Guard
            .ThrowIf
            .Argument
            .IsNull (protectionManager, nameof (protectionManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull (environmentVariablesManager, nameof (environmentVariablesManager));

        Guard
            .ThrowIf
            .Argument
            .IsNull(mc3DPartsManipulator, nameof(mc3DPartsManipulator));

        Guard
            .ThrowIf
            .Argument
            .IsNull(mcFlattenService, nameof(mcFlattenService));

        Guard
            .ThrowIf
            .Argument
            .IsNull (onIdleReactorRegistrator, nameof (onIdleReactorRegistrator));

        // This is the last of the thirty checks. A rejected argument ends construction before any
        // property is set, and by then only the CadContextMonitor from its initializer has been
        // created.
        Guard
            .ThrowIf
            .Argument
            .IsNull (mouseClickReactorRegistrator, nameof (mouseClickReactorRegistrator));

        // The assignments follow a different order from the checks. Each one is a plain store of
        // an already checked reference and no assignment reads another property, so the order has
        // no effect and can be changed.
        CadDatabaseProvider = cadDatabaseProvider;
        DispatcherCadContextExecutor = dispatcherCadContextExecutor;
        OnIdleCadContextExecutor = onIdleCadContextExecutor;
        CadCommandManager = cadCommandManager;
        CadDbObjectInheritorRegister = cadDbObjectInheritorRegister;
        ContextMenuFactory = contextMenuFactory;
        DocManager = docManager;
        EditorUIContextMenuManager = editorUIContextMenuManager;
        InputManager = inputManager;
        CadWindowManager = cadWindowManager;
        OpenCadObjectService = openCadObjectService;
        EditorReactorRegistrator = editorReactorRegistrator;
        DocManagerReactorRegistrator = docManagerReactorRegistrator;
        JigFactory = jigFactory;
        CadPaletteManager = cadPaletteManager;
        CustomOsnapManager = customOsnapManager;
        CustomOsnapActivator = customOsnapActivator;
        ViewReactorManager = viewReactorManager;
        CurrentDocumentSwitcher = currentDocumentSwitcher;
        // The parameter name and the property name differ here, so searching for
        // deserializationReactorManager will not find the property that holds it.
        DbObjectDeserializationReactorManager = deserializationReactorManager;
        DbObjectReactorRegister = dbObjectReactorRegister;
        CadCommandLineManager = cadCommandLineManager;
        QuitReactorRegistrator = quitReactorRegistrator;
        EntityToMeshConverter = entityToMeshConverter;
        ProtectionManager = protectionManager;
        EnvironmentVariablesManager = environmentVariablesManager;
        Mc3DPartsManipulator = mc3DPartsManipulator;
        McFlattenService = mcFlattenService;
        OnIdleReactorRegistrator = onIdleReactorRegistrator;
        MouseClickReactorRegistrator = mouseClickReactorRegistrator;
    }

    /// <summary>
    /// Like every service property below, this has only a getter, so only the constructor can set
    /// it and it keeps the same reference for the object's lifetime. The Guard check above makes
    /// the [NotNull] promise hold at runtime.
    /// </summary>
    [UsedImplicitly]
    [NotNull]
    internal IDispatcherCadContextExecutorInternal DispatcherCadContextExecutor { get; }

    /// <summary>
    /// This property is typed as the Internal interface. InitDelegate and InitParameters take
    /// IOnIdleCadContextExecutor instead, so code reached through InitParameters sees that
    /// interface, not this one.
    /// </summary>
    [UsedImplicitly]
    [NotNull]
    internal IOnIdleCadContextExecutorInternal OnIdleCadContextExecutor { get; }

    [NotNull]
    internal ICadCommandManager CadCommandManager { get; }

    [NotNull]
    internal ICadDbObjectInheritorRegister CadDbObjectInheritorRegister { get; }

    [NotNull]
    internal IContextMenuFactory ContextMenuFactory { get; }

    [NotNull]
    internal IDocManager DocManager { get; }

    [NotNull]
    internal IEditorUIContextMenuManager EditorUIContextMenuManager { get; }

    [NotNull]
    internal IInputManager InputManager { get; }

    /// <summary>
    /// [UsedImplicitly] on some properties only marks them as used for JetBrains analysis, which
    /// then does not warn that they have no visible readers. It does not change access, which stays
    /// internal.
    /// </summary>
    [UsedImplicitly]
    [NotNull]
    internal ICadWindowManager CadWindowManager { get; }

    [NotNull]
    internal IOpenCadObjectService OpenCadObjectService { get; }

    [NotNull]
    internal IEditorReactorRegistrator EditorReactorRegistrator { get; }

    [NotNull]
    internal IDocManagerReactorRegistrator DocManagerReactorRegistrator { get; }

    [NotNull]
    internal IJigFactory JigFactory { get; }

    [NotNull]
    internal ICustomOsnapManager CustomOsnapManager { get; }

    [NotNull]
    internal ICadPaletteManager CadPaletteManager { get; }

    [NotNull]
    internal ICustomOsnapActivator CustomOsnapActivator { get; }

    [NotNull]
    internal IViewReactorManager ViewReactorManager { get; }

    [NotNull]
    internal ICurrentDocumentSwitcher CurrentDocumentSwitcher { get; }

    [NotNull]
    internal IDbObjectDeserializationReactorManager DbObjectDeserializationReactorManager { get; }

    /// <summary>
    /// It is checked in the middle of the list but assigned first. Nothing in the constructor reads
    /// it, so the early assignment creates no dependency.
    /// </summary>
    [NotNull]
    internal ICadDatabaseProviderInternal CadDatabaseProvider { get; }

    [NotNull]
    internal IDbObjectReactorRegister DbObjectReactorRegister { get; }

    /// <summary>
    /// InitDelegate receives its own ICadCommandLineManager through its constructor, and nothing in
    /// the code shown ties that reference to this one.
    /// </summary>
    [UsedImplicitly]
    [NotNull]
    internal ICadCommandLineManager CadCommandLineManager { get; }

    [UsedImplicitly]
    [NotNull]
    internal IQuitReactorRegistrator QuitReactorRegistrator { get; }

    [NotNull]
    internal IEntityToMeshConverter EntityToMeshConverter { get; }

    [NotNull]
    internal IProtectionManager ProtectionManager { get; }

    [NotNull]
    internal IEnvironmentVariablesManager EnvironmentVariablesManager { get; }

    [NotNull]
    internal IMc3DPartsManipulator Mc3DPartsManipulator { get; }

    [NotNull]
    internal IMcFlattenService McFlattenService { get; }

    [NotNull]
    internal IOnIdleReactorRegistrator OnIdleReactorRegistrator { get; }

    /// <summary>
    /// This is the last service property. With CadContextMonitor, the class exposes thirty-one
    /// properties and no methods.
    /// </summary>
    [NotNull]
    internal IMouseClickReactorRegistrator MouseClickReactorRegistrator { get; }
}
