using JetBrains.Annotations;
using Prisarix.CadInterop.Objects;
using Prisarix.Common.CodeConventions.Attributes;

namespace Prisarix.CadInterop.Jiging;

/// <summary>
/// Provides a factory to create instances of <see cref="IJig{T}"/> interface. 
/// Instances of classes implementing <see cref="IJigFactory"/> interface are passed as
/// arguments to user's methods.
/// </summary>
[PublicAPI]
public readonly ref struct JigFactory
{
    [NotNull] private readonly IJigFactory _jigFactory;

    internal JigFactory([NotNull] IJigFactory jigFactory)
    {
        Guard.ThrowIf.Argument.IsNull(jigFactory);
        _jigFactory = jigFactory;
    }

    /// <summary>
    /// Creates a new instance of <see cref="IJig{T}"/> interface implementator.
    /// </summary>
    /// <typeparam name="T">
    /// Any non-dynamically allocated type derived from <see cref="CadDbEntityBase" /> class or
    /// any interface that inherits <see cref="ICadDbEntity" /> interface if this type
    /// represents C++ non-dynamically allocated type.
    /// </typeparam>
    /// <returns>An instance of <see cref="IJig{T}"/> interface implementator.</returns>
    [NotNull]
    [MustUseReturnValue]
    public IJig<T> Create<T>() where T : class, ICadDbEntity => _jigFactory.Create<T>();

    // Parameterless method so that ref struct could be used in "using" statement

    internal void Dispose()
    {
    }
}
