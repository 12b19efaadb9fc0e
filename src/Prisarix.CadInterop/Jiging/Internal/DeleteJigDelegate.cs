/*
 * Delegate taking one raw pointer to a jig; the attribute only silences a naming inspection.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.CadInterop.Jiging.Internal;

[SuppressMessage("ReSharper", "InconsistentNaming")]
internal delegate void DeleteJigDelegate(IntPtr jig);
