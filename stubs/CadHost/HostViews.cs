// Stand-in for the CAD program's views: each document gets a view in a window of a fixed pixel size when it is
// first zoomed; a zoom (the ZOOM command or DocManager.ZoomTo) sets what the view shows, and the gate's view
// reactors hear the change of the set of views and of the view.
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal sealed class HostViews
{
    /// <summary>The pixel size of the stand-in CAD's drawing window.</summary>
    internal const int WindowWidth = 800, WindowHeight = 600;

    private readonly CadHostApplication _host;
    private readonly Dictionary<HostDocument, nuint> _views = new();
    private nuint _lastView;

    internal HostViews(CadHostApplication host)
    {
        _host = host;
        HostBuiltInCommands.BuiltIns["ZOOM"] = h => h.Views.Zoom();
    }

    /// <summary>The ZOOM command: zooms the active document to the window given by two corners.</summary>
    private void Zoom()
    {
        if (!HostConsole.TryParsePoint(_host.Console.Ask("Specify first corner:"), out var first)
            || !HostConsole.TryParsePoint(_host.Console.Ask("Specify opposite corner:"), out var second))
            return;

        var extents = new DbExtents(first, first);
        extents.AddPoint(second);
        ZoomTo(_host.Documents.Active, extents, 1);
    }

    /// <summary>Shows the extents, at the scale, in the middle of the document's view.</summary>
    internal void ZoomTo(HostDocument document, DbExtents extents, double scale)
    {
        ThrowIf.Argument.IsNull(document);
        ThrowIf.Argument.IsNull(extents);
        if (scale <= 0)
            throw new ArgumentOutOfRangeException(nameof(scale), scale, "The scale of a zoom is positive");

        var unitsPerPixel = Math.Max((extents.Max.X - extents.Min.X) / WindowWidth, (extents.Max.Y - extents.Min.Y) / WindowHeight) / scale;
        if (unitsPerPixel <= 0)
            throw new ArgumentException("The extents of a zoom have no size", nameof(extents));

        var cookie = new CadDocumentCookie(document);
        try
        {
            if (!_views.TryGetValue(document, out var view))
            {
                _views.Add(document, view = ++_lastView);
                _host.ViewReactor.ViewsSetChanged(cookie, new HashSet<nuint> { view });
            }

            var center = new CadPoint3D((extents.Min.X + extents.Max.X) / 2, (extents.Min.Y + extents.Max.Y) / 2, (extents.Min.Z + extents.Max.Z) / 2);
            var worldToEye = new CadMatrix3D(new CadPoint3D(-center.X, -center.Y, -center.Z), CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis);
            var pixels = 1 / unitsPerPixel;
            _host.ViewReactor.ViewUpdated(cookie, new ViewProps(worldToEye, new CadPoint2D(0, 0), new CadPoint2D(1, 1), new CadPoint2D(pixels, pixels), view));
        }
        finally
        {
            cookie.Dispose();
        }
    }
}
