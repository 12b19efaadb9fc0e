/*
 * Reads and writes two CAD environment settings, a legacy code search flag and the ';'-separated
 * support file search paths, as getter and setter pairs whose getter results must be used.
 */
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services
{
    interface IEnvironmentVariablesManager
    {
        [MustUseReturnValue]
        bool LegacyCodeSearch();

        void SetLegacyCodeSearch(bool value);

        /// <summary>
        /// Support file search paths, separated by ';'
        /// </summary>
        [NotNull]
        [MustUseReturnValue]
        string GetSupportFileSearchPaths();

        void SetSupportFileSearchPaths([NotNull] string paths);
    }
}
