using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services;

/// <summary>
///     Describes the license feature
/// </summary>
[PublicAPI]
public sealed class LicenseFeature
{
    public LicenseFeature([NotNull] string name, [NotNull] string version)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(version);

        Name = name;

        Version = version;
    }

    /// <summary>
    ///     Feature name
    /// </summary>
    [NotNull]
    public string Name { get; }


    /// <summary>
    ///     Feature version
    /// </summary>
    [NotNull]
    public string Version { get; }
}
