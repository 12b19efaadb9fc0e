using JetBrains.Annotations;

namespace Prisarix.CadInterop.Context;

/// <summary>
/// Executes actions within the CAD context when the CAD is idle
/// </summary>
[PublicAPI]
public interface IOnIdleCadContextExecutor : ICadContextExecutor
{
}
