/*
 * Holds a mesh as a list of vertex points, an integer face list, a color and a transparency, all
 * fixed at construction.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class Mesh
    {
        public Mesh(
            [NotNull] IReadOnlyList<CadPoint3D> vertices,
            [NotNull] IReadOnlyList<int> faces,
            Color color,
            Transparency transparency)
        {
            // Both lists are required, and they are kept by reference rather than copied, so if
            // the caller keeps a mutable collection behind either list, later changes to it show
            // through here.
            Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));
            Guard.ThrowIf.Argument.IsNull(faces, nameof(faces));
            Vertices = vertices;
            Faces = faces;
            Color = color;
            Transparency = transparency;
        }

        [NotNull]
        public IReadOnlyList<CadPoint3D> Vertices { get; }

        [NotNull]
        public IReadOnlyList<int> Faces { get; }

        public Color Color { get; }

        public Transparency Transparency { get; }
    }
}
