/*
 * Document-scoped view reactor: ViewUpdated delivers one view's properties, and ViewsSetChanged
 * delivers the current set of view ids as native-sized unsigned integers.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ViewReactor
{
    [PublicAPI]
    public interface IViewReactor
    {
        void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps);
        
        void ViewsSetChanged(CadDocumentCookie documentCookie, IReadOnlySet<nuint> actualViewIds);
    }
}
