using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives.Table;

/// <summary>
/// Keeps the table's own document working until disposed
/// </summary>
[PublicAPI]
public interface IMcWorkingDocumentCookie : IDisposable
{
}
