// Stand-in for the CAD window's side of User32.dll: reads what the native stand-in (native/win32.c, copied
// beside the gate as User32.dll) recorded of the window updates the gate asked for.
using System.Runtime.InteropServices;

namespace CadHost;

internal static class HostUser32
{
    /// <summary>How many times the window was updated since the process started.</summary>
    [DllImport("User32.dll", EntryPoint = "cadhost_window_updates")]
    internal static extern int WindowUpdates();

    /// <summary>The window updated last.</summary>
    [DllImport("User32.dll", EntryPoint = "cadhost_last_updated_window")]
    internal static extern nint LastUpdatedWindow();
}
