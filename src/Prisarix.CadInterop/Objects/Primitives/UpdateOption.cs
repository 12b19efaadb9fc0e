/*
 * Combinable update flags with None as 0. The other values are powers of two from 2 to 1024, and
 * no member uses the value 1.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    [System.Flags]
    public enum UpdateOption
    {
        None = 0,
        SkipFormat = 2,
        UpdateRowHeight = 4,
        UpdateColumnWidth = 8,
        AllowSourceUpdate = 16,
        ForceFullSourceUpdate = 32,
        OverwriteContentModifiedAfterUpdate = 64,
        OverwriteFormatModifiedAfterUpdate = 128,
        ForPreview = 256,
        IncludeXrefs = 512,
        SkipFormatAfterFirstUpdate = 1024,
    }
}
