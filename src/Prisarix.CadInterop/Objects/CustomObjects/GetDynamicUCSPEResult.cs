/*
 * Carries a read-only result: three arrays (planes, vertices and indices), each of which may be
 * null, plus the values DistToEdge, ObjWidth and ObjHeight.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.CustomObjects
{
	[PublicAPI]
	public readonly struct GetDynamicUCSPEResult
	{
		/// <summary>
		/// No checks or copies are made. The arrays are kept by reference, so later changes made by
		/// the caller show through these properties.
		/// </summary>
		public GetDynamicUCSPEResult([CanBeNull] CadPlane[] planes, [CanBeNull] CadPoint3D[] vertices, [CanBeNull] int[] indices, double distToEdge, double objWidth, double objHeight)
		{
			Planes = planes;
			Vertices = vertices;
			Indices = indices;
			DistToEdge = distToEdge;
			ObjWidth = objWidth;
			ObjHeight = objHeight;
		}

		[CanBeNull]
		public CadPlane[] Planes { get; }

		[CanBeNull]
		public CadPoint3D[] Vertices { get; }

		[CanBeNull]
		public int[] Indices { get; }

		public double DistToEdge { get; }
		public double ObjWidth { get; }
		public double ObjHeight { get; }
	}
}
