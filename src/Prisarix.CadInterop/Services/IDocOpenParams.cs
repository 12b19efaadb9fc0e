using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Parameters of a document opening, handed to the CAD as they are
    /// </summary>
    [PublicAPI]
    public interface IDocOpenParams
    {
    }
}
