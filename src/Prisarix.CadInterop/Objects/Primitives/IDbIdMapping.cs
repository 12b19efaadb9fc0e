using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Enumerating yields DbIdPair items. Both databases are CanBeNull, so check them before use.
/// </summary>
internal interface IDbIdMapping : IEnumerable<DbIdPair>
{
    /// <summary>
    /// Gets a database corresponding to origin blocks.
    /// </summary>
    [CanBeNull]
    ICadDatabase OriginalDatabase { get; }

    /// <summary>
    /// Gets a database where destination objects are copied / stored.
    /// </summary>
    [CanBeNull]
    ICadDatabase DestinationDatabase { get; set; }
}
