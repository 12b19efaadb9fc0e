using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Prisarix.CadInterop.Objects.Primitives.Field
{
    /// <summary>
    /// Each member is one bit from 1 up to 0x1000, so options combine with bitwise OR; for example,
    /// FieldCode | AddMarkers is 0x11. Zero names no member, so a default value means no option is
    /// set.
    /// </summary>
    [PublicAPI]
    [Flags]
    public enum FieldCodeFlag
    {
        /// <summary>
        /// Use the field code(AcDbField::getFieldCode(AcDbField::kField)
        /// </summary>
        FieldCode = 1,

        /// <summary>
        /// Value evaluated (AcDbField::getFieldCode(AcDbField::kEvaluated))
        /// </summary>
        EvaluatedText = 2,

        /// <summary>
        /// Evaluated text including child fields (AcDbField::getFieldCode(AcDbField::kChildren))
        /// </summary>
        EvaluatedChildren = 4,

        /// <summary>
        /// eObject command
        /// </summary>
        ObjectReference = 8,

        /// <summary>
        /// eMarkers command
        /// </summary>
        AddMarkers = 0x10,

        /// <summary>
        /// eEscapeBackSlash
        /// </summary>
        EscapeBackslash = 0x20,

        /// <summary>
        /// eStripCmds
        /// </summary>
        StripOptions = 0x40,

        /// <summary>
        /// eKeepFieldDelim
        /// </summary>
        PreserveFields = 0x80,

        /// <summary>
        /// iTextField
        /// </summary>
        TextField = 0x100,

        /// <summary>
        /// eKeepCmds
        /// </summary>
        PreserveOptions = 0x200,

        /// <summary>
        /// eOfflineText . cache is evaluated and non-field objects in cache are detached
        /// </summary>
        DetachChildren = 0x400,

        /// <summary>
        /// eChildObject
        /// </summary>
        ChildObjectReference = 0x800,

        /// <summary>
        /// eIsExpression
        /// </summary>
        ForExpression = 0x1000
    }
}
