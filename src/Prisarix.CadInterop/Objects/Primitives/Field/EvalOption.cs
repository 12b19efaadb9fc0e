/*
 * Bit flags for when a field is evaluated. Automatic (0x3F) is the OR of the six triggers 0x01
 * through 0x20, and Disable is 0.
 */
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Prisarix.CadInterop.Objects.Primitives.Field
{
    [PublicAPI]
    [Flags]
    public enum EvalOption
    {
        Disable = 0,
        OnOpen = 1,
        OnSave = 2,
        OnPlot = 4,
        OnEtransmit = 8,
        OnRegen = 0x10,
        OnDemand = 0x20,
        Automatic = 0x3F
    }
}
