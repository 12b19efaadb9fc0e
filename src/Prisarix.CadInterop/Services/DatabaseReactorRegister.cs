/*
 * Stateless ref struct that null-checks its arguments and forwards reactor add and remove requests
 * to the given read-only database cookie. As a ref struct it can only live on the stack, and its
 * internal Dispose does nothing.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.DatabaseReactors;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct DatabaseReactorRegister
{
    public void AddReactor(
        [NotNull] CadDatabaseReadonlyCookie database,
        [NotNull] IDatabaseReactor databaseReactor)
    {
        Argument.IsNull(database);
        Argument.IsNull(databaseReactor);

        database.AddDatabaseReactor(databaseReactor);
    }

    public void RemoveReactor(
        [NotNull] CadDatabaseReadonlyCookie database,
        [NotNull] IDatabaseReactor databaseReactor)
    {
        Argument.IsNull(database);
        Argument.IsNull(databaseReactor);

        database.RemoveDatabaseReactor(databaseReactor);
    }

    internal void Dispose()
    {
    }
}
