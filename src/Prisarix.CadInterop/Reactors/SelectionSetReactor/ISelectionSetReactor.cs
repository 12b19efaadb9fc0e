/*
 * Reactor told of selection changes, receiving the selection set and the non-null id of its
 * database.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.SelectionSetReactor
{
    [PublicAPI]
    public interface ISelectionSetReactor
    {
        void SelectionChanged(CadEnvironment cadEnvironment, SelectionSet selectionSet, [NotNull] CadDatabaseId databaseId);
    }
}
