/*
 * Tests the input manager's typed prompts. A plug-in command asks for a point, an angle, a
 * keyword, text, a distance, an integer and a real in a fixed order, each one consuming one input
 * line. It then asks two more prompts to show that an empty line cancels and a malformed point
 * fails. All the results are joined into one printed line.
 */
using System.Globalization;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class InputPromptTests
{
    public sealed class PromptsPlugin
    {
        public void Init(InitParameters parameters) =>
            parameters.CadEnvironment.CadCommandManager.AddCadCommand(
                new ModalCadCommand("T", "ASK", "", ModalCadCommandType.Modal, Ask));

        private static void Ask(CadEnvironment env, CadDocumentCookie document)
        {
            var input = env.InputManager;
            var results = new List<string>
            {
                input.TryGetPoint(document, "Point:", out var point, out _) + $" {point.X},{point.Y},{point.Z}",
                input.TryGetAngle(point, "Angle:", out var angle) + $" {Math.Round(angle * 180 / Math.PI)}",
                input.TryGetKeyWord("Mode", "Yes No", TextInputOptions.None, out var keyWord) + $" {keyWord}",
                input.TryGetText(out var text) + $" {text}",
                input.TryGetDistance(point, "Distance:", out var distance) + $" {distance}",
                input.TryGetInt("Count:", out var count) + $" {count}",
                input.TryGetReal("Real:", out var real) + $" {real}",
                input.TryGetInt("Cancelled:", out _).ToString(),
                input.TryGetPoint(document, "Malformed:", out _, out _).ToString(),
            };
            input.Print(string.Join("|", results));
        }
    }

    [Fact]
    public void InputManager_AnswersPromptsFromTheInputLines_AndCancelsOnEmptyOrMalformed()
    {
        // The invariant culture makes 2.5 parse and print with a decimal point.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The empty line answers "Cancelled:", and "1;2" answers "Malformed:".
        var output = Host.Lines(Host.Run("ASK\n1,2,3\n91,2\nn\nsome text\n4,6,3\n42\n2.5\n\n1;2\n", new PromptsPlugin()));

        Assert.Equal(new[] { "Point:", "Angle:", "Mode [Yes/No]", "Text:", "Distance:", "Count:", "Real:", "Cancelled:", "Malformed:" }, output[..9]);
        Assert.Equal("True 1,2,3|True 0|Ok No|True some text|True 5|True 42|True 2.5|False|False", output[9]);
    }
}
