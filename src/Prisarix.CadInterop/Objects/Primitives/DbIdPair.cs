/*
 * Records one entry of a database ID mapping: the Key ObjectId, the Value it maps to, and the
 * IsCopied flag for that pair.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public struct DbIdPair
    {
        public DbIdPair(ObjectId key, ObjectId value, bool isCopied)
        {
            Key = key;
            Value = value;
            IsCopied = isCopied;
        }

        public ObjectId Key { get; }
        
        public ObjectId Value { get; }
        
        public bool IsCopied { get; }
    }
}
