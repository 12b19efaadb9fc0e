/*
 * Wraps another creator and records each cookie it returns, so the assembly can reach every cookie
 * made through this instance via Cookies, in creation order.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives.MText;

[UsedImplicitly]
internal sealed class MTextCreator : IMTextCreator
{
    [NotNull]
    private readonly IMTextCreator _mTextCreator;

    [ItemNotNull, NotNull]
    private readonly List<MTextCookie> _cookies = new();

    internal MTextCreator([NotNull] IMTextCreator mTextCreator)
    {
        ThrowIf.Argument.IsNull(mTextCreator);
        _mTextCreator = mTextCreator;
    }

    [ItemNotNull, NotNull]
    internal IReadOnlyList<MTextCookie> Cookies => _cookies;

    public MTextCookie TryCreate(MTextData textData)
    {
        ThrowIf.Argument.IsNull(textData);

        MTextCookie cookie = _mTextCreator.TryCreate(textData);

        // A null result is returned to the caller but not recorded, so Cookies holds no nulls.
        if (cookie is not null)
            _cookies.Add(cookie);

        return cookie;
    }
}
