using System;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Exceptions;

/// <summary>
/// Thrown when a drawing file could not be found under the supplied path.
/// </summary>
[Serializable]
[PublicAPI]
public sealed class FileNotFoundException : Exception
{
    public FileNotFoundException()
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="FileNotFoundException" /> class.
    /// </summary>
    /// <param name="pathName">Name of the path.</param>
    public FileNotFoundException([CanBeNull] string pathName) : base("File not found: " + pathName)
    {
        PathName = pathName;
    }

    /// <summary>
    /// Gets the name of the path.
    /// </summary>
    /// <value> The name of the path. </value>
    [CanBeNull]
    public string PathName { get; }
}
