/*
 * Registers a modal command that asks for two points and prints the straight-line distance between
 * them. Once Init has added the command to the command manager, the command runs Measure with the
 * environment and a document cookie.
 */
using System.Globalization;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace DistanceExample;

public sealed class DistancePlugin
{
    public void Init(InitParameters parameters)
    {
        parameters.CadEnvironment.CadCommandManager.AddCadCommand(
            new ModalCadCommand("EXAMPLE", "DIST", "Prints the distance between two points", ModalCadCommandType.Modal, Measure));
    }

    private static void Measure(CadEnvironment environment, CadDocumentCookie document)
    {
        var input = environment.InputManager;
        // If either prompt gives no point, nothing is printed. The second prompt is also passed
        // the first point.
        if (!input.TryGetPoint(document, "First point:", out var first, out _) ||
            !input.TryGetPoint(document, first, "Second point:", out var second, out _))
            return;

        // This is the three-dimensional Euclidean distance. For example, (0,0,0) to (3,4,12) gives
        // sqrt(9+16+144) = 13.
        var distance = Math.Sqrt(Math.Pow(second.X - first.X, 2) + Math.Pow(second.Y - first.Y, 2) + Math.Pow(second.Z - first.Z, 2));
        // The invariant culture keeps the decimal separator a period whatever the user's locale,
        // so 2.5 never prints as 2,5.
        input.Print(distance.ToString(CultureInfo.InvariantCulture));
    }
}
