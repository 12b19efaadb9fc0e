// Stand-in for the CAD program's own commands that reach custom entities through their hooks: REGEN draws them,
// GRIPS shows an entity's grip points, MOVEGRIP drags grips, SNAPS asks an entity's object snap points.
using System.Globalization;
using Prisarix.CadInterop.Objects.CustomObjects;
using Prisarix.CadInterop.Objects.Primitives;

namespace CadHost;

internal static class HostCustomCommands
{
    internal static void Add()
    {
        HostBuiltInCommands.BuiltIns["REGEN"] = Regen;
        HostBuiltInCommands.BuiltIns["GRIPS"] = Grips;
        HostBuiltInCommands.BuiltIns["MOVEGRIP"] = MoveGrip;
        HostBuiltInCommands.BuiltIns["SNAPS"] = Snaps;
    }

    /// <summary>The custom entities of the active drawing's model space, in drawing order.</summary>
    private static List<HostObject> Entities(CadHostApplication host) =>
        host.Documents.Active.HostDatabase.Space(HostDatabase.ModelSpace).Children.Select(HostDatabase.Find)
            .Where(item => !item.Erased && HostCustomObjects.InstanceOf(item) is CadDbEntityBase).ToList();

    private static string Name(HostObject item) => $"{HostCustomObjects.ControllerOf(HostCustomObjects.InstanceOf(item)).Type.DwgClassName} {item.Handle:X}";

    /// <summary>Opens the entity through the CAD's open service for the command's work, and closes it.</summary>
    private static void WithEntity(CadHostApplication host, HostObject item, OpenMode mode, Action<CadDbEntityBase> work)
    {
        if (!host.OpenService.TryOpen(item.Id, mode, out CadDbEntityBase entity))
            throw new InvalidOperationException($"{Name(item)} can't be opened");
        try
        {
            work(entity);
        }
        finally
        {
            entity.Close();
        }
    }

    /// <summary>Draws each custom entity as the graphics system does: attributes first, then the world draw.</summary>
    private static void Regen(CadHostApplication host)
    {
        foreach (var item in Entities(host))
        {
            WithEntity(host, item, OpenMode.ForRead, entity =>
            {
                host.Output.WriteLine($"{Name(item)}:");
                if (entity.SubSetAttributesInternal().HasFlag(DrawableAttributes.DrawableIsInvisible))
                    return;

                var draw = new HostWorldDraw(item);
                var drawn = entity.SubWorldDrawInternal(draw);
                foreach (var line in draw.Drawn)
                    host.Output.WriteLine($"  {line}");
                if (!drawn)
                    host.Output.WriteLine("  (asks a viewport draw, which the stand-in CAD does not make)");
            });
        }
    }

    /// <summary>The entity the user picks: by its handle, or the last one.</summary>
    private static HostObject Pick(CadHostApplication host)
    {
        var entities = Entities(host);
        var answer = host.Console.Ask("Select entity (handle, or Enter for the last):");
        if (answer == null || answer.Equals("last", StringComparison.OrdinalIgnoreCase))
            return entities.LastOrDefault() ?? throw new InvalidOperationException("The drawing has no custom entity");

        return ulong.TryParse(answer, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var handle) && entities.FirstOrDefault(e => e.Handle == handle) is { } picked
            ? picked
            : throw new InvalidOperationException($"{answer} is not a custom entity of the drawing");
    }

    private static void Grips(CadHostApplication host)
    {
        var item = Pick(host);
        WithEntity(host, item, OpenMode.ForRead, entity =>
        {
            var grips = entity.SubGetGripPointsInternal();
            for (var i = 0; i < grips.Length; i++)
                host.Output.WriteLine($"Grip {i}: {HostWorldDraw.Format(grips[i])}");
        });
    }

    private static void MoveGrip(CadHostApplication host)
    {
        var item = Pick(host);
        var indices = host.Console.Ask("Grip indices:")?.Split(',').Select(i => int.Parse(i, CultureInfo.InvariantCulture)).ToArray()
                      ?? throw new OperationCanceledException("No grip was chosen");
        if (!HostConsole.TryParsePoint(host.Console.Ask("Offset:"), out var offset))
            throw new OperationCanceledException("No offset was given");

        WithEntity(host, item, OpenMode.ForWrite, entity => entity.SubMoveGripPointsAtInternal(indices, new CadVector3D(offset.X, offset.Y, offset.Z)));
    }

    private static void Snaps(CadHostApplication host)
    {
        var item = Pick(host);
        var mode = Enum.Parse<OsnapMode>("OsMode" + (host.Console.Ask("Snap mode (End, Mid, Cen, ...):") ?? throw new OperationCanceledException("No snap mode was chosen")), true);
        if (!HostConsole.TryParsePoint(host.Console.Ask("Pick point:"), out var pick))
            throw new OperationCanceledException("No point was picked");

        var view = new CadMatrix3D(CadPoint3D.Zero, new CadVector3D(1, 0, 0), new CadVector3D(0, 1, 0), new CadVector3D(0, 0, 1));
        WithEntity(host, item, OpenMode.ForRead, entity =>
        {
            var points = entity.SubGetOsnapPointsInternal(mode, default, pick, host.Console.LastPoint, view);
            for (var i = 0; i < points.Length; i++)
                host.Output.WriteLine($"Snap {i}: {HostWorldDraw.Format(points[i])}");
        });
    }
}
