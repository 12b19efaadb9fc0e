using Prisarix.CadInterop.Objects.Primitives.DatabaseServices;
using Prisarix.CadInterop.Objects.Primitives.Runtime;

namespace Prisarix.CadInterop.Objects.Primitives.Entries
{
    public interface ICadDbEntry
    {
        void CloseAndVerifyObjectIsClosed();
    }
}
