/*
 * Public wrapper that null-checks a database object and a reactor, then forwards attaching or
 * detaching that reactor to the internal register. It holds no resources, so Dispose is empty.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Reactors.ObjectReactors;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct DbObjectReactorRegister
{
    [NotNull]
    private readonly IDbObjectReactorRegister _dbObjectReactorRegister;

    internal DbObjectReactorRegister([NotNull] IDbObjectReactorRegister dbObjectReactorRegister)
    {
        Argument.IsNull(dbObjectReactorRegister);

        _dbObjectReactorRegister = dbObjectReactorRegister;
    }

    public void AddReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor)
    {
        Argument.IsNull(dbObject);
        Argument.IsNull(reactor);

        // Both arguments are checked here, at the public boundary, before the internal register
        // sees them.
        _dbObjectReactorRegister.AddReactor(dbObject, reactor);
    }

    public void RemoveReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor)
    {
        Argument.IsNull(dbObject);
        Argument.IsNull(reactor);

        // Whether removing a reactor that was never added fails is left to the internal register.
        _dbObjectReactorRegister.RemoveReactor(dbObject, reactor);
    }

    internal void Dispose()
    {
    }
}
