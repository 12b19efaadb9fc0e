// Stand-in for the CAD program's side of the start: builds the gate's environment from the gate's own
// internal classes and the host's stand-ins, loads plug-ins through InitDelegate/UninitDelegate, and runs
// typed commands from its input, one a line.
using System.Reflection;
using System.Runtime.InteropServices;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Context;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.CadInterop.Diagnostics;
using Prisarix.CadInterop.EditorContextMenu;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives.MText;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Reactors.MouseClickReactor;
using Prisarix.CadInterop.Reactors.ViewReactor;
using Prisarix.CadInterop.Services;

namespace CadHost;

public sealed class CadHostApplication : IDisposable
{
    private readonly List<object> _plugins = new();
    /// <summary>
    /// This block of memory is not a window, unlike the CAD's main window handle. It only satisfies
    /// WindowUpdater's nonzero check, and UpdateWindow on it fails without effect.
    /// </summary>
    private readonly nint _windowHandle = Marshal.AllocHGlobal(1);
    private readonly WindowUpdater _windowUpdater;

    public CadHostApplication(GateConfigurationParameters configuration, TextReader input, TextWriter output)
    {
        ThrowIf.Argument.IsNull(configuration);
        ThrowIf.Argument.IsNull(input);
        ThrowIf.Argument.IsNull(output);

        Output = output;
        Logger = configuration.Logger;
        Dispatcher = configuration.Dispatcher as HostDispatcher
                     ?? throw new ArgumentException("The host runs its own dispatcher", nameof(configuration));
        ClientCodeObservation.SetObserver(configuration.ClientCodeObserver);

        Provider = new CadEnvironmentInternalProvider();
        Console = new HostConsole(this, input);
        DispatcherExecutor = new DispatcherCadContextExecutor(Dispatcher, Provider, Logger);
        OnIdleExecutor = new OnIdleCadContextExecutor(Dispatcher.ThreadId, Provider, Logger);
        EditorReactor = new EditorReactorInternal(Provider, Logger);
        DocManagerReactor = new DocManagerReactorInternal(Provider, new HostDocManagerReactorControllerFactory(), Logger);
        QuitReactor = new QuitReactorInternal(Provider, new HostQuitReactorControllerFactory(), Logger);
        OnIdleReactor = new OnIdleReactorInternal(Provider, Logger);
        MouseClickReactor = new MouseClickReactorInternal(Provider, Logger);
        ViewReactor = new ViewReactorInternal();
        DeserializationReactors = new DbObjectDeserializationReactorManagerInternal(Provider, Logger);
        PaletteManager = new CadPaletteManagerInternal(new HostPaletteSets(this));
        OpenService = new HostOpenService();
        DatabaseProvider = new CadDatabaseProviderInternal(OpenService);
        Documents = new HostDocManager(this);
        CommandLine = new CadCommandLineManager(Dispatcher, DatabaseProvider, Documents, Console);
        CommandExecutor = new CadCommandExecutor(Console, Provider, Logger);
        Commands = new HostCommandManager(this);
        Entries = new HostEntries(HostFactory.Create());
        var menus = new HostMenus(this);
        var osnaps = new HostOsnaps(this);
        ObjectReactors = new HostObjectReactors(this);
        Views = new HostViews(this);
        HostBuiltInCommands.BuiltIns["QUIT"] = host => host.TryQuit();

        Provider.CadEnvironment = new CadEnvironmentInternal(
            DispatcherExecutor,
            OnIdleExecutor,
            Commands,
            new HostCustomObjects(this),
            menus,
            Documents,
            menus,
            Console,
            new HostWindowManager(_windowHandle),
            OpenService,
            EditorReactor,
            DocManagerReactor,
            new HostJigFactory(this),
            PaletteManager,
            osnaps,
            osnaps,
            ViewReactor,
            Documents,
            DeserializationReactors,
            DatabaseProvider,
            ObjectReactors,
            CommandLine,
            QuitReactor,
            new HostMesh(this),
            new HostProtectionManager(),
            new HostEnvironmentVariables(),
            new HostParts(this),
            new HostFlatten(this),
            OnIdleReactor,
            MouseClickReactor);
        EnvironmentProvider = new CadEnvironmentProvider(Provider.CadEnvironment, Logger);
        DispatcherExecutor.RunQueuePumping();
        _windowUpdater = new WindowUpdater(_windowHandle, Dispatcher);
        Documents.Start();
    }

    internal TextWriter Output { get; }

    internal Prisarix.Common.Logging.ILogger Logger { get; }

    internal HostDispatcher Dispatcher { get; }

    internal CadEnvironmentInternalProvider Provider { get; }

    internal CadEnvironmentProvider EnvironmentProvider { get; }

    internal HostConsole Console { get; }

    internal DispatcherCadContextExecutor DispatcherExecutor { get; }

    internal OnIdleCadContextExecutor OnIdleExecutor { get; }

    internal EditorReactorInternal EditorReactor { get; }

    internal DocManagerReactorInternal DocManagerReactor { get; }

    internal QuitReactorInternal QuitReactor { get; }

    internal OnIdleReactorInternal OnIdleReactor { get; }

    internal MouseClickReactorInternal MouseClickReactor { get; }

    internal ViewReactorInternal ViewReactor { get; }

    internal DbObjectDeserializationReactorManagerInternal DeserializationReactors { get; }

    internal CadPaletteManagerInternal PaletteManager { get; }

    internal HostOpenService OpenService { get; }

    internal CadDatabaseProviderInternal DatabaseProvider { get; }

    internal HostDocManager Documents { get; }

    internal CadCommandLineManager CommandLine { get; }

    internal CadCommandExecutor CommandExecutor { get; }

    internal HostCommandManager Commands { get; }

    internal HostEntries Entries { get; }

    /// <summary>The gate's MTextCreator over the CAD's MText measurer: the one instance every custom entity's context gets.</summary>
    internal MTextCreator MTextCreator { get; } = new(new HostMTextCreator());
    internal HostObjectReactors ObjectReactors { get; }

    internal HostViews Views { get; }

    /// <summary>Whether the CAD quits: no reactor vetoed its quit.</summary>
    internal bool Quitting { get; private set; }

    /// <summary>Starts a plug-in: calls its <c>Init(InitParameters)</c> through the gate's <see cref="InitDelegate" />.</summary>
    public void Load(object plugin)
    {
        ThrowIf.Argument.IsNull(plugin);
        var init = PluginMethod(plugin, "Init", typeof(InitParameters))
                   ?? throw new ArgumentException($"{plugin.GetType()} has no Init(InitParameters)", nameof(plugin));
        var codePage = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
        new InitDelegate(EnvironmentProvider, DispatcherExecutor, OnIdleExecutor, CommandLine, _windowHandle, codePage)
            .InvokeInit(init, plugin);
        _plugins.Add(plugin);
    }

    /// <summary>Loads the plug-in assemblies: each public class with an <c>Init(InitParameters)</c> is started.</summary>
    public void LoadAssembly(string path)
    {
        var assembly = Assembly.LoadFrom(Path.GetFullPath(path));
        foreach (var type in assembly.GetExportedTypes())
        {
            if (type.IsClass && !type.IsAbstract && PluginMethod(type, "Init", typeof(InitParameters)) != null)
                Load(Activator.CreateInstance(type));
        }
    }

    /// <summary>Reads commands until the input ends or QUIT, then quits; a vetoed end of input quits anyway, as nothing more can come.</summary>
    public void Run()
    {
        Console.StartReading();
        EditorReactor.InitialDwgFileOpenComplete(Documents.Active.Database);
        while (!Quitting && Console.ReadCommandLine() is { } line)
        {
            Commands.Run(line);
            Idle();
        }

        if (!Quitting && !TryQuit())
            Output.WriteLine("The input has ended: the CAD quits.");
        Quit();
    }

    /// <summary>The CAD is idle, after a command and while it waits for one: what the idle work throws is printed, and the CAD goes on.</summary>
    internal void Idle()
    {
        try
        {
            OnIdleReactor.OnIdle();
        }
        catch (Exception e)
        {
            Output.WriteLine($"Idle failed: {e.Message}");
        }

        Dispatcher.RunPending();
    }

    /// <summary>Asks the reactors whether the CAD may quit; a veto keeps it running.</summary>
    internal bool TryQuit()
    {
        EditorReactor.BeginQuit();
        Quitting = !HostVetoController.Vetoes(QuitReactor.BeginQuit);
        if (!Quitting)
            Output.WriteLine("Quit vetoed.");
        return Quitting;
    }

    private void Quit()
    {
        var uninit = new UninitDelegate(EnvironmentProvider);
        for (var i = _plugins.Count - 1; i >= 0; i--)
        {
            if (PluginMethod(_plugins[i], "Uninit", typeof(UninitParameters)) is { } method)
                uninit.InvokeUninit(method, _plugins[i]);
        }

        _plugins.Clear();
    }

    public void Dispose()
    {
        _windowUpdater.Dispose();
        DispatcherExecutor.Dispose();
        OnIdleExecutor.CancelAllActions();
        OnIdleExecutor.Dispose();
        ObjectReactors.Dispose();
        foreach (var document in Documents.GetDocuments().Cast<HostDocument>())
            document.Dispose();
        CommandExecutor.Dispose();
        PaletteManager.Dispose();
        DatabaseProvider.Dispose();
        Provider.Dispose();
        ClientCodeObservation.SetObserver(null);
        Marshal.FreeHGlobal(_windowHandle);
    }

    private static MethodInfo PluginMethod(object plugin, string name, Type parameter) => PluginMethod(plugin.GetType(), name, parameter);

    private static MethodInfo PluginMethod(Type type, string name, Type parameter) =>
        type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance, [parameter]);
}
