/*
 * Flags enum whose only member, SkipFilingResult, is 0, so it equals default(FilingOption).
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Prisarix.CadInterop.Objects.Primitives.Field
{
    [PublicAPI]
    [Flags]
    public enum FilingOption
    {
        SkipFilingResult = 0,
    }
}
