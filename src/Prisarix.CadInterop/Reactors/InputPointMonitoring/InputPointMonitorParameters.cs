using JetBrains.Annotations;

using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

using System;
using System.Collections.Generic;
using System.Text;

namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    ///     Parameters that describe user input point.
    /// </summary>
    [PublicAPI]
    public sealed class InputPointMonitorParameters
    {
        /// <summary>
        /// Internal, so only this assembly creates monitor parameters and outside code only reads
        /// them. Unlike the filter parameters, the document argument is declared nullable here.
        /// </summary>
        internal InputPointMonitorParameters(
            [CanBeNull] IGiViewportDraw? giViewportDraw,
            [CanBeNull] CadDocumentCookie? document,
            bool pointComputed,
            PointHistory history,
            CadPoint3D lastPoint,
            CadPoint3D rawPoint,
            CadPoint3D grippedPoint,
            CadPoint3D cartesianSnappedPoint,
            CadPoint3D osnappedPoint,
            [NotNull] ObjectId[] apertureEntities,
            [NotNull] IReadOnlyList<GsMarker> gsSelectionMark,
            [NotNull] ObjectId[] keyPointEntities,
            [NotNull] IReadOnlyList<GsMarker> keyPointGsSelectionMark,
            CadPoint3D computedPoint,
            [NotNull] string tooltipString)
        {
            // Same guards as the filter parameters: they keep the string.Join calls in ToString
            // from receiving null, and they fail before any property is assigned.
            Guard.ThrowIf.Argument.IsNull(apertureEntities, nameof(apertureEntities));
            Guard.ThrowIf.Argument.IsNull(gsSelectionMark, nameof(gsSelectionMark));
            Guard.ThrowIf.Argument.IsNull(keyPointEntities, nameof(keyPointEntities));
            Guard.ThrowIf.Argument.IsNull(keyPointGsSelectionMark, nameof(keyPointGsSelectionMark));
            Guard.ThrowIf.Argument.IsNull(tooltipString, nameof(tooltipString));

            // Either value may be null; ToString then prints nothing after the name.
            GiViewportDraw = giViewportDraw;
            Document = document;

            // ComputedPoint has meaning only while PointComputed is true. Both are stored without
            // a check, so readers must test the flag first.
            PointComputed = pointComputed;
            History = history;

            //  User input points
            LastPoint = lastPoint;
            // Each point is the previous one after one more stage: gripping, then ortho, polar or
            // isometric snapping, then object snapping. With no active grip, GrippedPoint equals
            // RawPoint.
            RawPoint = rawPoint;
            GrippedPoint = grippedPoint;
            CartesianSnappedPoint = cartesianSnappedPoint;
            OsnappedPoint = osnappedPoint;

            //  Auto-snap
            ApertureEntities = apertureEntities;
            // Lists are kept by reference, so a later change by the caller shows through. Each
            // GsMarker list pairs with the entity array set just above it.
            GsSelectionMark = gsSelectionMark;

            //  Key-point
            KeyPointEntities = keyPointEntities;
            KeyPointGsSelectionMark = keyPointGsSelectionMark;

            //  Application supplied computed point
            ComputedPoint = computedPoint;

            // Read-only copy of the dynamic input tooltip. A monitor changes the shown text
            // through InputPointMonitorResult instead.
            TooltipString = tooltipString;
        }

        [CanBeNull]
        public IGiViewportDraw GiViewportDraw { get; }

        [CanBeNull]
        public CadDocumentCookie Document { get; }

        /// <summary>
        ///     Application supplied <see cref="InputPointMonitorParameters.ComputedPoint"/> value is valid
        /// </summary>
        public bool PointComputed { get; }

        /// <summary>
        ///     History of last user input points.
        /// </summary>
        public PointHistory History { get; }

        /// <summary>
        ///     The last specified <see cref="InputPointMonitorParameters.RawPoint"/> value.
        /// </summary>
        public CadPoint3D LastPoint { get; }

        /// <summary>
        ///     The point as it is in input parameters. For cursor input it is in UCS coordinate space.
        /// </summary>
        public CadPoint3D RawPoint { get; }

        /// <summary>
        ///     The value of <see cref="InputPointMonitorParameters.RawPoint"/> after an active gripping operation is
        ///     performed on the given point. If there is no active gripping operation, then this property contains the
        ///     value of <see cref="InputPointMonitorParameters.RawPoint"/>.
        /// </summary>
        public CadPoint3D GrippedPoint { get; }

        /// <summary>
        ///     The value of <see cref="InputPointMonitorParameters.GrippedPoint"/> after ortho, polar, or isometric snapping operation
        ///     is performed on the given point.
        /// </summary>
        public CadPoint3D CartesianSnappedPoint { get; }

        /// <summary>
        ///     The value of <see cref="InputPointMonitorParameters.CartesianSnappedPoint"/> after automatic object
        ///     snapping is performed on the given point.
        /// </summary>
        public CadPoint3D OsnappedPoint { get; }

        /// <summary>
        ///     List of entities within the object snap proximity. The list is in the MaxToMinZ order. This means that the
        ///     first element of the list is the entity closest to the viewer. The last element of the list is the entity
        ///     furthest from the viewer. When AutoCAD ignores an entity (for example, if a 3DPOINT is ignored because Node
        ///     was not specified), then that entity is not returned in this list. However, objects contained by a 3D Block
        ///     and objects contained by an Insert may be included in this list and may be ignored.
        /// </summary>
        [NotNull]
        public ObjectId[] ApertureEntities { get; }

        /// <summary>
        ///     Sub-entity marker associated with the AperturEntities. Some entities are polylines which may contain several
        ///     vertices and each of these vertices could be used for object snapping. In this case the sub-entity marker is
        ///     the segment of the polyline where the object snap occurs
        /// </summary>
        [NotNull]
        public IReadOnlyList<GsMarker> GsSelectionMark { get; }

        /// <summary>
        ///     List of entities within the key-point proximity. The list is in the MaxToMinZ order. This means that the
        ///     first element of the list is the entity closest to the viewer. The last element of the list is the entity
        ///     furthest from the viewer. When AutoCAD ignores an entity (for example, if a 3DPOINT is ignored because Node
        ///     was not specified), then that entity is not returned in this list. However, objects contained by a 3D Block
        ///     and objects contained by an Insert may be included in this list and may be ignored.
        /// </summary>
        [NotNull]
        public ObjectId[] KeyPointEntities { get; }

        /// <summary>
        ///     Sub-entity marker associated with the KeyPointEntities. Some entities are polylines which may contain several
        ///     vertices and each of these vertices could be used for object snapping. In this case the sub-entity marker is
        ///     the segment of the polyline where the object snap occurs
        /// </summary>
        [NotNull]
        public IReadOnlyList<GsMarker> KeyPointGsSelectionMark { get; }

        /// <summary>
        ///     Application supplied computed point. This point value represents the non-snapped point. This point value is
        ///     not normalized with respect to ortho, polar, or isometric snapping.
        ///     Valid only if <see cref="InputPointMonitorParameters.PointComputed"/> is true.
        /// </summary>
        public CadPoint3D ComputedPoint { get; }

        /// <summary>
        ///     When set this contains the current dynamic input tooltip. Do not modify this value.
        /// </summary>
        [NotNull]
        public string TooltipString { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            // Same layout as the filter parameters text: a header line, then one "Name value" line
            // per property, with list items separated by spaces. Keep both in step when a property
            // is added.
            return new StringBuilder($"{nameof(InputPointMonitorParameters)}{Environment.NewLine}")
                .AppendLine($"{nameof(GiViewportDraw)} {GiViewportDraw}")
                .AppendLine($"{nameof(Document)} {Document}")
                .AppendLine($"{nameof(PointComputed)} {PointComputed}")
                .AppendLine($"{nameof(History)} {History}")
                .AppendLine($"{nameof(LastPoint)} {LastPoint}")
                .AppendLine($"{nameof(RawPoint)} {RawPoint}")
                .AppendLine($"{nameof(GrippedPoint)} {GrippedPoint}")
                .AppendLine($"{nameof(CartesianSnappedPoint)} {CartesianSnappedPoint}")
                .AppendLine($"{nameof(OsnappedPoint)} {OsnappedPoint}")
                .AppendLine($"{nameof(ApertureEntities)} {string.Join(" ", ApertureEntities)}")
                .AppendLine($"{nameof(GsSelectionMark)} {string.Join(" ", GsSelectionMark)}")
                .AppendLine($"{nameof(KeyPointEntities)} {string.Join(" ", KeyPointEntities)}")
                .AppendLine($"{nameof(KeyPointGsSelectionMark)} {string.Join(" ", KeyPointGsSelectionMark)}")
                .AppendLine($"{nameof(ComputedPoint)} {ComputedPoint}")
                .AppendLine($"{nameof(TooltipString)} {TooltipString}")
                .ToString();
        }
    }
}
