using JetBrains.Annotations;

using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    /// <summary>
    /// A filter's answer for one input point. Which values AutoCAD applies is set by the
    /// ChangedPoint and ChangedTooltipStr flags.
    /// </summary>
    [PublicAPI]
    public sealed class InputPointFilterResult
    {
        public InputPointFilterResult(bool changedPoint, CadPoint3D newPoint, bool displayOsnapGlyph, bool changedTooltipStr, [NotNull] string newTooltipString, bool retry)
        {
            // A non-null tooltip is required even when ChangedTooltipStr is false, so a caller
            // that keeps the current tooltip still has to pass a string.
            Guard.ThrowIf.Argument.IsNull(newTooltipString, nameof(newTooltipString));

            ChangedPoint = changedPoint;
            // NewPoint is stored whatever ChangedPoint says; its value matters only when
            // ChangedPoint is true.
            NewPoint = newPoint;
            DisplayOsnapGlyph = displayOsnapGlyph;
            ChangedTooltipStr = changedTooltipStr;
            NewTooltipString = newTooltipString;
            Retry = retry;
        }

        /// <summary>
        ///     If false Autocad does not overwrite the current point being input with the new point
        ///     value returned by the application. If true then Autocad updates the point with the
        ///     returned value.
        /// </summary>
        public bool ChangedPoint { get; }

        /// <summary>
        ///     If the application returns true for ChangedPoint then this new value is returned to Autocad.
        /// </summary>
        public CadPoint3D NewPoint { get; }

        /// <summary>
        ///     DisplayOsnapGlyph When set to true this shows the glyph that appears when a point is
        ///     being picked at the object snap proximity. When set to false, glyph is not shown.
        /// </summary>
        public bool DisplayOsnapGlyph { get; }

        /// <summary>
        ///     Flag to indicate a new tooltip.
        /// </summary>
        public bool ChangedTooltipStr { get; }

        /// <summary>
        ///     New tooltip string value.
        /// </summary>
        [NotNull]
        public string NewTooltipString { get; }

        /// <summary>
        ///     If true, the callback function is called again, even if the point did not change.
        /// </summary>
        public bool Retry { get; }
    }
}
