using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Captures a runtime <see cref="IMcTable"/> into a typed snapshot aggregate and
/// applies a snapshot back onto a runtime <see cref="IMcTable"/>.
/// </summary>
[PublicAPI]
public static class McTableSnapshotter
{
    /// <summary>
    /// Reads the runtime table <paramref name="source"/> into a
    /// fresh <see cref="McTableSnapshot"/> aggregate.
    /// </summary>
    /// <param name="cadEnvironment">The active CAD environment.</param>
    /// <param name="database">The owning database cookie.</param>
    /// <param name="source">The runtime table to read from.</param>
    /// <returns>The populated snapshot aggregate.</returns>
    [NotNull]
    public static McTableSnapshot Capture(
        CadEnvironment cadEnvironment,
        [NotNull] CadDatabaseCookie database,
        [NotNull] IMcTable source)
    {
        // CadEnvironment is a struct and cannot be null, so an uninitialized default value is
        // rejected instead.
        ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(source);

        // Arguments are validated here, and the capturer receives them already checked.
        return McTableSnapshotCapturer.Capture(cadEnvironment, database, source);
    }

    /// <summary>
    /// Writes a snapshot aggregate back onto the runtime table <paramref name="target"/>.
    /// </summary>
    /// <param name="cadEnvironment">The active CAD environment.</param>
    /// <param name="database">The owning database cookie.</param>
    /// <param name="target">The runtime table to write to.</param>
    /// <param name="snapshot">The snapshot aggregate to apply.</param>
    public static void Apply(
        CadEnvironment cadEnvironment,
        [NotNull] CadDatabaseCookie database,
        [NotNull] IMcTable target,
        [NotNull] McTableSnapshot snapshot)
    {
        // The same struct and null checks as Capture run before anything is written to the target.
        ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        ThrowIf.Argument.IsNull(database);
        ThrowIf.Argument.IsNull(target);
        ThrowIf.Argument.IsNull(snapshot);

        McTableSnapshotApplier.Apply(cadEnvironment, database, target, snapshot);
    }
}
