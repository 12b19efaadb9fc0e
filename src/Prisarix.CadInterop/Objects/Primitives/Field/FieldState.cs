/*
 * Bit flags for a field's state: six combinable powers of two from 1 to 32, with no zero member.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Prisarix.CadInterop.Objects.Primitives.Field
{
    [PublicAPI]
    [Flags]
    public enum FieldState
    {
        Initialized = 1,
        Compiled = 2,
        Modified = 4,
        Evaluated = 8,
        HasCache = 16,
        HasFormattedString = 32,
    }
}
