/*
 * Checks that the selection set builder merges repeated additions of an id into one item, in
 * first-added order. It also checks that adding the whole object clears that id's subentity paths
 * even after a marker, and that the builder refuses additions once merged.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Prisarix.CadInterop.Tests;

public sealed class SelectionSetTests
{
    [Fact]
    public void MergeToSelectionSet_GroupsById_AndAWholeObjectWinsOverItsSubentities()
    {
        var whole = new ObjectId(1);
        var parts = new ObjectId(2);
        var builder = new SelectionSet.Builder();
        builder.Add(whole, new GsMarker(5));
        builder.Add(whole);
        builder.Add(parts, new GsMarker(7));
        builder.Add(parts, new GsMarker(8));

        var items = builder.MergeToSelectionSet().Items.AsEnumerable().ToList();

        Assert.Equal(new[] { whole, parts }, items.Select(i => i.Id));
        Assert.True(items[0].SubentityPaths.IsEmpty);
        Assert.Equal(2, items[1].SubentityPaths.Count);
        Assert.Throws<InvalidOperationException>(() => builder.Add(whole));
    }
}
