// Stand-in for the CAD program's drawing files: a plain text form of what an in-memory database holds.
namespace CadHost;

internal static class HostDrawingFile
{
    internal static HostDatabase Read(string path) => throw new NotSupportedException("The stand-in CAD reads no drawings yet");

    internal static void Write(HostDatabase database, string path) => throw new NotSupportedException("The stand-in CAD writes no drawings yet");
}
