using JetBrains.Annotations;



namespace Prisarix.CadInterop.Objects.Primitives.Table;


/// <summary>
///   A copy of the parameters of a row.
/// </summary>
[PublicAPI]

public sealed record McTableRowSnapshot( double Height );
