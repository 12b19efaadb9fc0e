
/*
 * Entry contract with one method, which closes the object and verifies that it is closed.
 */
namespace Prisarix.CadInterop.Objects.Primitives.Entries
{
    public interface ICadDbEntry
    {
        void CloseAndVerifyObjectIsClosed();
    }
}
