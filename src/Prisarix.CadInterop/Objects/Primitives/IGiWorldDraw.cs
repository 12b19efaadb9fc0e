/*
 * Extends the common draw interface with world geometry, drawing of multiline text from an
 * MTextCookie, and an attempt to draw a block table record that returns its outcome as a bool.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives.MText;

namespace Prisarix.CadInterop.Objects.Primitives;

[PublicAPI]
public interface IGiWorldDraw : IGiCommonDraw
{
    [NotNull]
    IGiWorldGeometry Geometry();

    void DrawMText([NotNull] MTextCookie textCookie);

    bool TryDrawBlockTableRecord(ObjectId blockTableRecordId);
}
