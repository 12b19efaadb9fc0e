/*
 * Casts a CAD object or entity context to the more specific context type T, and throws instead of
 * returning null when the runtime type does not match. The two overloads differ only in which
 * nested ICadContext interface they extend. The message names both the context and typeof(T).
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.CustomObjects;

internal static class CadContextExtensions
{
    [NotNull]
    internal static T ThrowIfMismatchContext<T>([NotNull] this CadDbObjectBase.ICadContext context) where T : class, CadDbObjectBase.ICadContext
    {
        Guard.ThrowIf.Argument.IsNull(context);

        if (context is not T objectContext)
        {
            throw new Exception(string.Format("{0} is not {1}", context, typeof(T)));
        }
        
        return objectContext;
    }

    [NotNull]
    internal static T ThrowIfMismatchContext<T>([NotNull] this CadDbEntityBase.ICadContext context) where T : class, CadDbEntityBase.ICadContext
    {
        Guard.ThrowIf.Argument.IsNull(context);

        if (context is not T entityContext)
        {
            throw new Exception(string.Format("{0} is not {1}", context, typeof(T)));
        }

        return entityContext;
    }
}
