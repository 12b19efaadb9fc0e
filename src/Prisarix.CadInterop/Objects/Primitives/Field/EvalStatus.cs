/*
 * Bit flags for a field's evaluation outcome. Each member is a distinct power of two from 1 to 64,
 * and no member has the value zero.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Prisarix.CadInterop.Objects.Primitives.Field
{
    [PublicAPI]
    [Flags]
    public enum EvalStatus
    {
        NotYetEvaluated = 1,
        Success = 2,
        EvaluatorNotFound = 4,
        SyntaxError = 8,
        InvalidCode = 16,
        InvalidContext = 32,
        OtherError = 64,
    }
}
