// Stand-ins for the CAD program's smaller services: the window, the licence side (which always refuses),
// the veto controllers of the application reactors, and the services that no job of this host serves yet.
using System.Reflection;
using Prisarix.CadInterop.Reactors.ApplicationReactors;
using Prisarix.CadInterop.Services;

namespace CadHost;

/// <summary>A service the stand-in CAD does not serve: every member throws.</summary>
public class HostUnserved : DispatchProxy
{
    internal static T Create<T>() => (T)Create(typeof(T), typeof(HostUnserved));

    protected override object Invoke(MethodInfo method, object[] args) =>
        throw new NotSupportedException($"{method.DeclaringType?.Name}.{method.Name} is not served by the stand-in CAD");
}

internal sealed class HostWindowManager(nint window) : ICadWindowManager
{
    public nint GetCadWindowHandler() => window;
}

/// <summary>The licence side of the stand-in CAD: no licence server is here, so every licence is refused.</summary>
internal sealed class HostProtectionManager : IProtectionManager
{
    public bool InitializeLicense(ApplicationInformation applicationInformation, LicenseFeature productFeatures, LicenseFeature bimFeature, LicenseFeature corpFeature) => false;
}

/// <summary>The veto of an application reactor's event: the host reads it after the reactors ran.</summary>
internal sealed class HostVetoController : IDocManagerReactorControllerInternal, IQuitReactorControllerInternal
{
    internal static HostVetoController Last { get; private set; }

    internal bool Vetoed { get; private set; }

    internal bool Disposed { get; private set; }

    public HostVetoController() => Last = this;

    /// <summary>Sends an event that reactors may veto: whether the controller made for it was vetoed.</summary>
    internal static bool Vetoes(Action send)
    {
        var before = Last;
        send();
        return Last != before && Last.Vetoed;
    }

    public void Veto()
    {
        if (Disposed)
            throw new ObjectDisposedException(nameof(HostVetoController));
        Vetoed = true;
    }

    public void Dispose() => Disposed = true;
}

internal sealed class HostDocManagerReactorControllerFactory : IDocManagerReactorControllerFactory
{
    public IDocManagerReactorControllerInternal Create() => new HostVetoController();
}

internal sealed class HostQuitReactorControllerFactory : IQuitReactorControllerFactory
{
    public IQuitReactorControllerInternal Create() => new HostVetoController();
}
