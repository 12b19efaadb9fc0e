using JetBrains.Annotations;

namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    ///     The results of user input point monitorning.
    /// </summary>
    [PublicAPI]
    public sealed class InputPointMonitorResult
    {
        /// <summary>
        /// Passing false for appendToTooltipString makes AdditionalTooltipString replace the
        /// default tooltip rather than extend it.
        /// </summary>
        public InputPointMonitorResult(bool appendToTooltipString, [NotNull] string additionalTooltipString)
        {
            // Null is rejected even when nothing is to be shown, so callers must pass a string in
            // every case.
            Guard.ThrowIf.Argument.IsNull(additionalTooltipString, nameof(additionalTooltipString));

            AppendToTooltipString = appendToTooltipString;
            AdditionalTooltipString = additionalTooltipString;
        }

        /// <summary>
        ///     Append to the dynamic tooltip input. If true, the value in <see cref="InputPointMonitorResult.AdditionalTooltipString"/>
        ///     is appended to the default tooltip string. If false, the value in <see cref="InputPointMonitorResult.AdditionalTooltipString"/>
        ///     is used as is.
        /// </summary>
        public bool AppendToTooltipString { get; }

        /// <summary>
        ///     New tooltip string value.
        /// </summary>
        [NotNull]
        public string AdditionalTooltipString { get; }
    }
}
