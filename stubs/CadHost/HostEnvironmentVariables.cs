// Stand-in for the CAD program's environment variables: the support file search path and legacy code search,
// kept as the host's variables by their CAD names.
using Prisarix.CadInterop.Services;

namespace CadHost;

internal sealed class HostEnvironmentVariables : IEnvironmentVariablesManager
{
    private const string SupportPath = "ACAD";
    private const string LegacyCodeSearchName = "LEGACYCODESEARCH";

    /// <summary>The host's variables by name; a CAD starts with no support path of a plug-in and legacy code search off.</summary>
    private Dictionary<string, object> Variables { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        [SupportPath] = string.Empty,
        [LegacyCodeSearchName] = false,
    };

    public bool LegacyCodeSearch() => (bool)Variables[LegacyCodeSearchName];

    public void SetLegacyCodeSearch(bool value) => Variables[LegacyCodeSearchName] = value;

    public string GetSupportFileSearchPaths() => (string)Variables[SupportPath];

    public void SetSupportFileSearchPaths(string paths)
    {
        ThrowIf.Argument.IsNull(paths);
        Variables[SupportPath] = paths;
    }
}
