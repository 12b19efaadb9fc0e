// Stand-in for the CAD program's command line: reads typed lines, answers the gate's prompts from the
// lines that follow (an empty or malformed answer cancels, as in a CAD), prints, and takes strings sent to execute.
using System.Globalization;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostConsole : IInputManager, ICadCommandLineManagerInternal
{
    /// <summary>The character a CAD takes as "cancel what is going on".</summary>
    internal const string Cancel = "\u0003";

    private readonly CadHostApplication _host;
    private readonly TextReader _input;

    internal HostConsole(CadHostApplication host, TextReader input)
    {
        _host = host;
        _input = input;
    }

    /// <summary>The last point read, with the entities under it.</summary>
    internal CadPoint3D LastPoint { get; private set; }

    /// <summary>Whether a prompt was cancelled since the command started.</summary>
    internal bool Cancelled { get; set; }

    internal void StartReading()
    {
        var reader = new Thread(() =>
        {
            while (_input.ReadLine() is { } line)
                _host.Dispatcher.PostLine(line);
            _host.Dispatcher.PostLine(null);
        }) { IsBackground = true, Name = "CadHost input" };
        reader.Start();
    }

    /// <summary>Reads the next command line, skipping the cancels that come while no command runs; the CAD is idle while it waits.</summary>
    internal string ReadCommandLine()
    {
        while (_host.Dispatcher.WaitForLine(_host.Idle) is { } line)
        {
            if (line != Cancel && line.Trim().Length > 0)
                return line.Trim();
        }

        return null;
    }

    /// <summary>Reads the answer to a prompt; <c>null</c> when it is cancelled or the input has ended.</summary>
    internal string Ask(string prompt)
    {
        _host.Output.WriteLine(prompt);
        var line = NextLine();
        Cancelled |= line == Cancel;
        return line == null || line == Cancel || line.Trim().Length == 0 ? null : line.Trim();
    }

    private string NextLine() => _host.Dispatcher.WaitForLine();

    internal static bool TryParsePoint(string text, out CadPoint3D point)
    {
        point = default;
        var parts = text?.Split(',');
        if (parts is not { Length: 2 or 3 })
            return false;

        var values = new double[3];
        for (var i = 0; i < parts.Length; i++)
        {
            if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                return false;
        }

        point = new CadPoint3D(values[0], values[1], values[2]);
        return true;
    }

    private static bool TryParseReal(string text, out double value) =>
        double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    internal static double Distance(CadPoint3D a, CadPoint3D b) =>
        Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));

    public bool TryGetPoint(CadDocumentCookie document, CadPoint3D startPoint, string prompt, bool isCadContext, out CadPoint3D point, out MonitorData monitorData) =>
        TryGetPoint(document, prompt, isCadContext, out point, out monitorData);

    public bool TryGetPoint(CadDocumentCookie document, string prompt, bool isCadContext, out CadPoint3D point, out MonitorData monitorData)
    {
        monitorData = new MonitorData(default, default, Array.Empty<ObjectId>());
        if (!isCadContext || !TryParsePoint(Ask(prompt), out point))
        {
            point = default;
            return false;
        }

        HostOsnaps.Snap(_host, ref point, ref monitorData);
        point = HostInputPointManager.Input(document, point);
        LastPoint = point;
        _host.MouseClickReactor.OnMouseClicked();
        return true;
    }

    public bool TryGetAngle(CadPoint3D startPoint, string prompt, bool isCadContext, out double angle)
    {
        angle = 0;
        var answer = isCadContext ? Ask(prompt) : null;
        if (TryParsePoint(answer, out var point))
        {
            angle = Math.Atan2(point.Y - startPoint.Y, point.X - startPoint.X);
            return true;
        }

        // Typed angles are in degrees, as a CAD takes them; the gate works in radians.
        if (!TryParseReal(answer, out var degrees))
            return false;
        angle = degrees * Math.PI / 180;
        return true;
    }

    public bool TryGetAngle(string prompt, bool isCadContext, out double angle) =>
        TryGetAngle(CadPoint3D.Zero, prompt, isCadContext, out angle);

    public KeyWordStatus TryGetKeyWord(string prompt, string keyWords, TextInputOptions flags, bool isCadContext, out string keyWord)
    {
        keyWord = null;
        var answer = isCadContext ? Ask($"{prompt} [{keyWords.Replace(' ', '/')}]") : null;
        if (answer == null)
            return KeyWordStatus.Cancel;

        keyWord = keyWords.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .FirstOrDefault(k => k.StartsWith(answer, StringComparison.OrdinalIgnoreCase));
        return keyWord == null ? KeyWordStatus.None : KeyWordStatus.Ok;
    }

    public bool TryGetText(out string text)
    {
        text = Ask("Text:");
        return text != null;
    }

    public bool TryGetDistance(CadPoint3D startPoint, string prompt, out double distance)
    {
        distance = 0;
        var answer = Ask(prompt);
        if (TryParsePoint(answer, out var point))
        {
            distance = Distance(startPoint, point);
            return true;
        }

        return TryParseReal(answer, out distance);
    }

    public bool TryGetInt(string prompt, bool isCadContext, out int result)
    {
        result = 0;
        return isCadContext && int.TryParse(Ask(prompt), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
    }

    public bool TryGetReal(string prompt, bool isCadContext, out double result)
    {
        result = 0;
        return isCadContext && TryParseReal(Ask(prompt), out result);
    }

    public void Print(string @string) => _host.Output.WriteLine(@string);

    public bool TrySendStringToExecute(string @string, bool activate = true, bool wrapUpInactiveDoc = false, bool echoString = true)
    {
        if (echoString)
            _host.Output.WriteLine(@string);
        foreach (var line in @string.Replace("\r", "").Split('\n'))
        {
            if (line.Length > 0)
                _host.Dispatcher.PostSentLine(line);
        }

        return true;
    }

    public bool CanSendStringToExecute() => true;
}
