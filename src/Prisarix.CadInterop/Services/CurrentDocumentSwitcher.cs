/*
 * Keeps at most one current-document cookie alive at a time. WorkWith disposes the previous cookie
 * before asking the internal switcher to make a document current, then records the new cookie. The
 * list is rented from a pool in the constructor and returned in Dispose after any remaining cookie
 * is disposed.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.CadInteropPools;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Services;

[PublicAPI]
public readonly ref struct CurrentDocumentSwitcher
{
    [NotNull]
    [ItemNotNull]
    private readonly List<ICurrentDocumentCookie> _cookies;

    [NotNull]
    private readonly ICurrentDocumentSwitcher _currentDocumentSwitcher;

    internal CurrentDocumentSwitcher([NotNull] ICurrentDocumentSwitcher currentDocumentSwitcher)
    {
        Argument.IsNull(currentDocumentSwitcher);

        _currentDocumentSwitcher = currentDocumentSwitcher;
        _cookies = CadInteropListPool<ICurrentDocumentCookie>.Instance.Get();
    }

    [MustUseReturnValue]
    [NotNull]
    public ICurrentDocumentCookie WorkWith([NotNull] CadDocumentCookie document)
    {
        Argument.IsNull(document);

        // A cookie returned by an earlier WorkWith call is disposed here, when WorkWith is called
        // again.
        ClearCookies();
        ICurrentDocumentCookie cookie = _currentDocumentSwitcher.WorkWith(document.Document);
        _cookies.Add(cookie);
        return cookie;
    }

    internal void Dispose()
    {
        ClearCookies();
        CadInteropListPool<ICurrentDocumentCookie>.Instance.Return(_cookies);
    }

    private void ClearCookies()
    {
        foreach (ICurrentDocumentCookie cookie in _cookies)
        {
            cookie.Dispose();
        }

        // The list is cleared after disposal so that a later WorkWith or Dispose call does not
        // dispose the same cookie twice.
        _cookies.Clear();
    }
}
