/*
 * Forwards drawing and clipping data to the IGiGeometryInternal behind an IGiGeometry by pinning
 * spans and passing raw pointers along with their element counts. The IReadOnlyList overloads turn
 * their input into a span and call the matching span overload: arrays and List<T> are viewed in
 * place, and any other list is copied into a buffer rented from the shared ArrayPool through
 * ArrayHandler and returned in a finally block. Clip boundaries are pushed and popped on the
 * geometry; the Scoped variants push first and then return a ClipBoundaryCookie built over the
 * same geometry.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace Prisarix.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public static class GiGeometryExtensions
    {
        public static void Shell(this IGiGeometry geometry, ReadOnlySpan<CadPoint3D> vertices, ReadOnlySpan<int> indices)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            // The geometry must also implement the internal interface; this check runs before the
            // hard cast below, so the cast cannot fail.
            ThrowIf.Variable.IsNull(geometry as IGiGeometryInternal, "internalGeometry");

            var internalGeometry = (IGiGeometryInternal)geometry;
            
            unsafe
            {
                // An empty span gives a null pointer here, sent with a length of 0; both pointers
                // stay valid only inside the fixed blocks, i.e. for the duration of the native
                // call.
                fixed (CadPoint3D* pVertices = &vertices.GetPinnableReference())
                {
                    fixed (int* pIndices = &indices.GetPinnableReference())
                    {
                        internalGeometry.Shell(pVertices, vertices.Length, pIndices, indices.Length);
                    }
                }
            }
        }

        public static void Shell(this IGiGeometry geometry, IReadOnlyList<CadPoint3D> vertices, IReadOnlyList<int> indices)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Argument.IsNull(vertices, nameof (vertices));
            ThrowIf.Argument.IsNull(indices, nameof (indices));
            
            // Both handlers start as default with a null array, so the Dispose calls in finally do
            // nothing for inputs that were never copied.
            ArrayHandler<CadPoint3D> vHandler = default;
            ArrayHandler<int> iHandler = default;
            
            try
            {
                Span<CadPoint3D> verticesSpan;
                switch (vertices)
                {
                    case CadPoint3D[] verticesArray:
                        verticesSpan = verticesArray.AsSpan();
                        break;
                    // CollectionsMarshal.AsSpan views the list's backing store without copying, so
                    // the list must not be added to or removed from while Shell runs.
                    case List<CadPoint3D> verticesList: 
                        verticesSpan = CollectionsMarshal.AsSpan(verticesList); 
                        break;
                    // Any other list type is copied element by element into a pooled buffer.
                    default:
                        vHandler = new ArrayHandler<CadPoint3D>(vertices);
                        verticesSpan = vHandler.AsSpan();
                        break;
                }

                Span<int> indicesSpan;
                switch (indices)
                {   
                    case int[] indicesArray: 
                        indicesSpan = indicesArray.AsSpan(); 
                        break;
                    case List<int> indicesList:
                        indicesSpan = CollectionsMarshal.AsSpan(indicesList); 
                        break;
                    default:
                        iHandler = new ArrayHandler<int>(indices);
                        indicesSpan = iHandler.AsSpan();
                        break;
                }

                // Span converts implicitly to ReadOnlySpan, so this resolves to the
                // pointer-passing overload above, not back to this one.
                geometry.Shell(verticesSpan, indicesSpan);
            }
            finally
            {
                // Runs even when Shell throws, so rented buffers always go back to the pool; each
                // handler is disposed on its own, so a failure while copying the indices still
                // returns the vertex buffer.
                vHandler.Dispose();
                iHandler.Dispose();
            }
        }
        
        /// <summary>
        /// Passes the vertex count and the normal by value next to the pinned vertices; the normal
        /// is not validated here.
        /// </summary>
        public static void Polyline(this IGiGeometry geometry, ReadOnlySpan<CadPoint3D> vertices, CadVector3D normal)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Variable.IsNull(geometry as IGiGeometryInternal, "internalGeometry");

            var internalGeometry = (IGiGeometryInternal)geometry;
            
            unsafe
            {
                fixed (CadPoint3D* pVertices = &vertices.GetPinnableReference())
                {
                    internalGeometry.Polyline(pVertices, vertices.Length, normal);
                }
            }
        }
        
        /// <summary>
        /// Same conversion as the list Shell overload, for a single vertex list.
        /// </summary>
        public static void Polyline(this IGiGeometry geometry, IReadOnlyList<CadPoint3D> vertices, CadVector3D normal)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Argument.IsNull(vertices, nameof (vertices));
            
            ArrayHandler<CadPoint3D> vHandler = default;
            
            try
            {
                Span<CadPoint3D> span;
                switch (vertices)
                {
                    case CadPoint3D[] verticesArray:
                        span = verticesArray.AsSpan();
                        break;
                    case List<CadPoint3D> verticesList: 
                        span = CollectionsMarshal.AsSpan(verticesList); 
                        break;
                    default:
                        vHandler = new ArrayHandler<CadPoint3D>(vertices);
                        span = vHandler.AsSpan();
                        break;
                }

                geometry.Polyline(span, normal);
            }
            finally
            {
                vHandler.Dispose();
            }
        }

        /// <summary>
        /// Sends the pinned vertices and their count; an empty span goes through as a null pointer
        /// with length 0.
        /// </summary>
        public static void Polygon(this IGiGeometry geometry, ReadOnlySpan<CadPoint3D> vertices)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Variable.IsNull(geometry as IGiGeometryInternal, "internalGeometry");

            var internalGeometry = (IGiGeometryInternal)geometry;
            
            unsafe
            {
                fixed (CadPoint3D* pVertices = &vertices.GetPinnableReference())
                {
                    internalGeometry.Polygon(pVertices, vertices.Length);
                }
            }
        }

        /// <summary>
        /// Length can't be negative, so the NegativeOrZero check rejects only an empty plane set
        /// before anything is pinned.
        /// </summary>
        internal static void PushPlanarClipBoundary(this IGiGeometry geometry, ReadOnlySpan<CadPlane> planes)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Argument.NegativeOrZero(planes.Length, nameof (planes));
            ThrowIf.Variable.IsNull(geometry as IGiGeometryInternal, "internalGeometry");

            var internalGeometry = (IGiGeometryInternal)geometry;
            
            unsafe
            {
                fixed (CadPlane* pPlanes = &planes.GetPinnableReference())
                {
                    internalGeometry.PushPlanarClipBoundary(pPlanes, planes.Length);
                }
            }
        }

        /// <summary>
        /// No count of pushes is kept here, so matching every push with exactly one pop is up to
        /// the caller.
        /// </summary>
        internal static void PopClipBoundary(this IGiGeometry geometry)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Variable.IsNull(geometry as IGiGeometryInternal, "internalGeometry");

            var internalGeometry = (IGiGeometryInternal)geometry;
            
            internalGeometry.PopClipBoundary();
        }

        /// <summary>
        /// The push happens before the cookie is created, so if it throws, no disposable is
        /// returned and there is nothing to clean up.
        /// </summary>
        [NotNull]
        public static IDisposable PushPlanarClipBoundaryScoped(this IGiGeometry geometry, ReadOnlySpan<CadPlane> planes)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            
            PushPlanarClipBoundary(geometry, planes);

            return new ClipBoundaryCookie(geometry);
        }
        
        /// <summary>
        /// Takes a 2D contour plus front and back Z values; at least one contour point is required.
        /// </summary>
        internal static void PushPolygonalClipBoundary(
            this IGiGeometry geometry, 
            ReadOnlySpan<CadPoint2D> contourPoints, 
            double frontClipZ, 
            double backClipZ)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Argument.NegativeOrZero(contourPoints.Length, nameof (contourPoints));
            ThrowIf.Variable.IsNull(geometry as IGiGeometryInternal, "internalGeometry");

            var internalGeometry = (IGiGeometryInternal)geometry;
            
            unsafe
            {
                fixed (CadPoint2D* pContourPoints = &contourPoints.GetPinnableReference())
                {
                    internalGeometry.PushPolygonalClipBoundary(
                        pContourPoints,
                        contourPoints.Length,
                        frontClipZ,
                        backClipZ);
                }
            }
        }
        
        [NotNull]
        public static IDisposable PushPolygonalClipBoundaryScoped(
            this IGiGeometry geometry, 
            ReadOnlySpan<CadPoint2D> contourPoints, 
            double frontClipZ, 
            double backClipZ)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            
            // Runs the same validation as the internal push, so an empty contour throws before any
            // cookie exists.
            PushPolygonalClipBoundary(geometry, contourPoints, frontClipZ, backClipZ);

            return new ClipBoundaryCookie(geometry);
        }

        /// <summary>
        /// Same conversion as the other list overloads: arrays and List&lt;T&gt; are used in place,
        /// anything else is copied into a pooled buffer.
        /// </summary>
        public static void Polygon(this IGiGeometry geometry, IReadOnlyList<CadPoint3D> vertices)
        {
            ThrowIf.Argument.IsNull(geometry, nameof (geometry));
            ThrowIf.Argument.IsNull(vertices, nameof (vertices));
            
            ArrayHandler<CadPoint3D> vHandler = default;
            
            try
            {
                Span<CadPoint3D> span;
                switch (vertices)
                {
                    case CadPoint3D[] verticesArray:
                        span = verticesArray.AsSpan();
                        break;
                    case List<CadPoint3D> verticesList: 
                        span = CollectionsMarshal.AsSpan(verticesList); 
                        break;
                    default:
                        vHandler = new ArrayHandler<CadPoint3D>(vertices);
                        span = vHandler.AsSpan();
                        break;
                }

                geometry.Polygon(span);
            }
            finally
            {
                vHandler.Dispose();
            }
        }

        /// <summary>
        /// A ref struct, so it can only live on the stack and cannot escape the method that rents
        /// it; default(ArrayHandler&lt;T&gt;) has a null array.
        /// </summary>
        private readonly ref struct ArrayHandler<T>
        {
            private readonly T[] _array;
            /// <summary>
            /// Rent may hand back a larger array than asked for, so the real count is kept here:
            /// for 5 items a 16-slot array may come back, and AsSpan still covers only 5.
            /// </summary>
            private readonly int _length;
            
            public ArrayHandler(IReadOnlyList<T> list)
            {
                ThrowIf.Argument.IsNull(list, nameof (list));
                
                _length = list.Count;
                _array = ArrayPool<T>.Shared.Rent(list.Count);
                
                // Copies by index; list.Count is read again on each pass.
                for (var i = 0; i < list.Count; i++)
                    _array[i] = list[i];
            }
            
            public void Dispose()
            {
                // The null check keeps Dispose harmless on a default handler that never rented a
                // buffer.
                if (_array != null)
                    ArrayPool<T>.Shared.Return(_array);
            }
            
            public Span<T> AsSpan() => _array.AsSpan(0, _length);
        }
    }
}
