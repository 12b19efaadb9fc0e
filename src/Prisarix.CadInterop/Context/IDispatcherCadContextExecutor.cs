using JetBrains.Annotations;

namespace Prisarix.CadInterop.Context;

/// <summary>
/// Executes actions within the CAD context through the dispatcher, from any thread
/// </summary>
[PublicAPI]
public interface IDispatcherCadContextExecutor : ICadContextExecutor
{
}
