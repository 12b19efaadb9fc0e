/*
 * Immutable record of four application strings (name, version, icon, build version), each checked
 * for null through the guard at construction and exposed read-only.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public sealed class ApplicationInformation
{
    public ApplicationInformation(
        [NotNull] string name,
        [NotNull] string version,
        [NotNull] string icon,
        [NotNull] string buildVersion)
    {
        // All four checks run before any property is assigned, so a null argument throws before
        // anything is stored.
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(version);
        Guard.ThrowIf.Argument.IsNull(icon);
        Guard.ThrowIf.Argument.IsNull(buildVersion);

        Name = name;
        Version = version;
        BuildVersion = buildVersion;
        Icon = icon;
    }

    [NotNull]
    public string Name { get; }

    [NotNull]
    public string Version { get; }

    [NotNull]
    public string Icon { get; }

    [NotNull]
    public string BuildVersion { get; }
}
