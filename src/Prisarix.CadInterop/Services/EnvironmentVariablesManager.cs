/*
 * Reads and changes two host settings through IEnvironmentVariablesManager: the legacy code search
 * flag and the semicolon-separated support file search path list. The list is kept as one string
 * on the host and split only when read or checked.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Services
{
    [PublicAPI]
    public readonly ref struct EnvironmentVariablesManager
    {
        [NotNull]
        private readonly IEnvironmentVariablesManager _manager;

        internal EnvironmentVariablesManager([NotNull] IEnvironmentVariablesManager manager)
        {
            Guard.ThrowIf.Argument.IsNull(manager, nameof(manager));
            _manager = manager;
        }


        [MustUseReturnValue]
        public bool LegacyCodeSearch()
        {
            return _manager.LegacyCodeSearch();
        }
 
        
        public void SetLegacyCodeSearch(bool value)
        {
            _manager.SetLegacyCodeSearch(value);
        }


        /// <summary>
        /// Appends the path only when it is not already an entry. The comparison uses exact,
        /// case-sensitive string equality, so with "C:\a;C:\b", adding "C:\b" changes nothing,
        /// while adding "C:\c" stores "C:\a;C:\b;C:\c".
        /// </summary>
        public void AddSupportFileSearchPath(string path)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            var paths = _manager.GetSupportFileSearchPaths();
            var set = paths.Split(';', System.StringSplitOptions.RemoveEmptyEntries).ToHashSet();
            Guard.ThrowIf.Variable.IsNull(set, "paths");
            if (set.Contains(path))
                return;
            var newPaths = paths + ";" + path;
            _manager.SetSupportFileSearchPaths(newPaths);
        }


        [NotNull]
        [MustUseReturnValue]
        [ItemNotNull]
        public IReadOnlyList<string> GetSupportFileSearchPaths()
        {
            // Empty entries are dropped, so "a;;b;" yields ["a", "b"].
            var paths = _manager.GetSupportFileSearchPaths().Split(';', System.StringSplitOptions.RemoveEmptyEntries);
            Guard.ThrowIf.Variable.IsNull(paths, nameof(paths));
            return paths;
        }


        internal void Dispose()
        {
        }
    }
}
