using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// This class represents the 3D Solid entity.
    /// </summary>
    [PublicAPI]
    public interface IDb3DSolid : ICadDbEntity
    {
        #region Methods

        /// <summary>
        /// Creates a regular box centered at the origin (0,0,0).
        /// </summary>
        /// <param name="xLen">Length on the x-axis.</param>
        /// <param name="yLen">Length on the y-axis.</param>
        /// <param name="zLen">Length on the z-axis.</param>
        void CreateBox(double xLen, double yLen, double zLen);

        /// <summary>
        /// Creates a cylinder, cone or truncated cone centered at the origin (0,0,0).
        /// </summary>
        /// <param name="height">Height of the frustum.</param>
        /// <param name="xRadius">Radius of the bottom of the frustum on the x-axis.</param>
        /// <param name="yRadius">Radius of the bottom of the frustum on the y-axis.</param>
        /// <param name="topXRadius">Radius of the top of the frustum on the x-axis.</param>
        void CreateFrustum(double height, double xRadius, double yRadius, double topXRadius);

        /// <summary>
        /// Creates a sphere centered at the origin (0,0,0).
        /// </summary>
        /// <param name="radius">>Radius of the sphere.</param>
        void CreateSphere(double radius);

        /// <summary>
        /// Create a torus centered around the origin (0,0,0).
        /// </summary>
        /// <param name="majorRadius">Major radius of the torus.</param>
        /// <param name="minorRadius">Minor radius of the torus.</param>
        void CreateTorus(double majorRadius, double minorRadius);

        /// <summary>
        /// Create a regular truncated, circular or polygonal pyramid centered around origin.
        /// </summary>
        /// <param name="height">Height of the pyramid.</param>
        /// <param name="sides">Number of sides of the pyramid base. Any value smaller than 3 creates a cone.</param>
        /// <param name="radius">Radius of the pyramid base.</param>
        /// <param name="topRadius">
        /// Radius of the pyramid top. Default value indicates a point at the top. Any value larger than zero creates a truncated pyramid.
        /// </param>
        void CreatePyramid(double height, int sides, double radius, double topRadius = 0d);

        /// <summary>
        /// Create a wedge.
        /// </summary>
        /// <param name="xLen">Length on the x-axis.</param>
        /// <param name="yLen">Length on the y-axis.</param>
        /// <param name="zLen">Length on the z-axis.</param>
        void CreateWedge(double xLen, double yLen, double zLen);

        /// <summary>
        /// Extrudes a region in the normal direction.
        /// </summary>
        /// <param name="region">A <see cref="IDbRegion"/> representing the region to be extruded.</param>
        /// <param name="height">The height of the extrusion</param>
        /// <param name="taperAngle">The taper angle in radians. Taper is between -85 and 85 degrees.</param>
        void Extrude([NotNull] IDbRegion region, double height, double taperAngle = 0d);

        /// <summary>
        /// Extrudes a region along a path.
        /// </summary>
        /// <param name="region">A <see cref="IDbRegion"/> representing the region to be extruded.</param>
        /// <param name="taperAngle">Taper angle in radians. Taper is between -85 and 85 degrees.</param>
        /// <param name="path">A <see cref="IDbCurve"/> representing the path for the swept solid.</param>
        void ExtrudeAlongPath([NotNull] IDbRegion region, [NotNull] IDbCurve path, double taperAngle = 0d);

        /// <summary>
        /// Revolves a region about the specified line segment.
        /// </summary>
        /// <param name="region">A <see cref="IDbRegion"/> representing the region to be extruded.</param>
        /// <param name="axisPoint">The location of the revolution axis.</param>
        /// <param name="axisDir">The direction of the revolution axis.</param>
        /// <param name="angleOfRevolution">The angle of revolution in radains.</param>
        void Revolve([NotNull] IDbRegion region, CadPoint3D axisPoint, CadVector3D axisDir, double angleOfRevolution);

        /// <summary>
        /// Revolves the specified curve 'revEnt' about the specified line segment to create a 3D solid.
        /// </summary>
        /// <param name="revEnt">The entity to revolve.</param>
        /// <param name="axisPnt">The location of the revolution axis.</param>
        /// <param name="axisDir">The direction of the revolution axis.</param>
        /// <param name="revAngle">The angle of revolution in radains.</param>
        /// <param name="startAngle">The start angle of the revolution.</param>
        /// <param name="revolveOptions">The revolution optional settings.</param>
        void CreateRevolvedSolid([NotNull] ICadDbEntity revEnt, CadPoint3D axisPnt, CadVector3D axisDir, double revAngle, double startAngle, [NotNull] IDbRevolveOptions revolveOptions);

        /// <summary>
        /// Revolves the specified curve 'revEnt' about the specified line segment to create a 3D solid.
        /// </summary>
        /// <param name="revEnt">The entity to revolve.</param>
        /// <param name="faceSubentId">The face subent id.</param>
        /// <param name="axisPnt">The location of the revolution axis.</param>
        /// <param name="axisDir">The direction of the revolution axis.</param>
        /// <param name="revAngle">The angle of revolution in radains.</param>
        /// <param name="startAngle">The start angle of the revolution.</param>
        /// <param name="revolveOptions">The revolution optional settings.</param>
        void CreateRevolvedSolid([NotNull] ICadDbEntity revEnt, [NotNull] IDbSubentId faceSubentId, CadPoint3D axisPnt, CadVector3D axisDir, double revAngle, double startAngle, [NotNull] IDbRevolveOptions revolveOptions);

        /// <summary>
        /// Sweeps a selection of 2D subobjects:
        /// loops, edges or faces along a path to create a new 3D solid.
        /// </summary>
        /// <param name="sweepEnt">The entity to sweep.</param>
        /// <param name="pathEnt">The sweep path.</param>
        /// <param name="sweepOptions">The sweep optional settings.</param>
        void CreateSweptSolid([NotNull] ICadDbEntity sweepEnt, [NotNull] ICadDbEntity pathEnt, [NotNull] IDbSweepOptions sweepOptions);

        /// <summary>
        /// Sweeps a selection of 2D subobjects:
        /// loops, edges or faces along a path to create a new 3D solid.
        /// </summary>
        /// <param name="sweepEnt">The entity to sweep.</param>
        /// <param name="faceSubentId">The face subent id.</param>
        /// <param name="pathEnt">The sweep path.</param>
        /// <param name="sweepOptions">The sweep optional settings.</param>
        void CreateSweptSolid([NotNull] ICadDbEntity sweepEnt, [NotNull] IDbSubentId faceSubentId, [NotNull] ICadDbEntity pathEnt, [NotNull] IDbSweepOptions sweepOptions);

        /// <summary>
        /// Creates a 3D solid extrusion of an existing 2D entity in the specified direction.
        /// </summary>
        /// <param name="sweepEnt">The entity to extrude.</param>
        /// <param name="directionVec">The direction of the extrusion.</param>
        /// <param name="sweepOptions">The sweep optional settings.</param>
        void CreateExtrudedSolid([NotNull] ICadDbEntity sweepEnt, CadVector3D directionVec, [NotNull] IDbSweepOptions sweepOptions);

        /// <summary>
        /// Creates a 3D solid extrusion of an existing 2D entity in the specified direction.
        /// </summary>
        /// <param name="sweepEnt">The entity to extrude.</param>
        /// <param name="faceSubentId">The face Subent Id.</param>
        /// <param name="directionVec">The direction of the extrusion.</param>
        /// <param name="sweepOptions">The sweep optional settings.</param>
        void CreateExtrudedSolid([NotNull] ICadDbEntity sweepEnt, [NotNull] IDbSubentId faceSubentId, CadVector3D directionVec, [NotNull] IDbSweepOptions sweepOptions);

        /// <summary>
        /// Creates a 3D solid extrusion of an existing 2D entity perpendicular to its plane.
        /// </summary>
        /// <param name="sweepEnt">The entity to extrude.</param>
        /// <param name="faceSubentId">The face Subent Id.</param>
        /// <param name="height">The height of the extrusion.</param>
        /// <param name="sweepOptions">The sweep optional settings.</param>
        void CreateExtrudedSolid([NotNull] ICadDbEntity sweepEnt, [NotNull] IDbSubentId faceSubentId, double height, [NotNull] IDbSweepOptions sweepOptions);

        /// <summary>
        /// Creates a 3D solid by lofting a curve through
        /// the specified cross-section curves. 
        /// The cross-section curves are specified in an
        /// ordered array with the first entity in the
        /// array defining the first cross section.
        /// </summary>
        /// <param name="crossSectionCurves">The cross-sections.</param>
        /// <param name="guideCurves">The guide curves.</param>
        /// <param name="pathCurve">The path curve.</param>
        /// <param name="loftOptions">The loft optional settings.</param>
        void CreateLoftedSolid([NotNull] ICadDbEntity[] crossSectionCurves, [NotNull] ICadDbEntity[] guideCurves, [NotNull] ICadDbEntity pathCurve, [NotNull] IDbLoftOptions loftOptions);

        /// <summary>
        /// Creates a 3D solid from an existing entity.
        /// </summary>
        /// <param name="pFromEntity">The entity source of current solid.</param>
        void CreateFrom([NotNull] ICadDbEntity pFromEntity);

        /// <summary>
        /// Returns the area.
        /// </summary>
        double GetArea();

        /// <summary>
        /// Method to determine if two separate solids interfere.
        /// </summary>
        /// <param name="otherSolid">other 3dsolid for detection</param>
        /// <param name="createNewSolid">Indicates whether to find the common volume or not</param>
        /// <param name="commonVolumeSolid">Intersecting solid.</param>
        bool CheckInterference([NotNull] IDb3DSolid otherSolid, bool createNewSolid, [NotNull] out IDb3DSolid commonVolumeSolid);

        /// <summary>
        /// Gets the mass properties.
        /// </summary>
        /// <param name="volume">Volume.</param>
        /// <param name="centroid">Centroid.</param>
        /// <param name="momInertia">MoMInertia.</param>
        /// <param name="prodInertia">Product of inertia.</param>
        /// <param name="principalMoments">Principal Moments.</param>
        /// <param name="principalAxes">Principal Axes.</param>
        /// <param name="radiiGyration">Radii of gyration.</param>
        /// <param name="extents">extents</param>
        void GetMassProp(out double volume, out CadPoint3D centroid, [NotNull] out List<double> momInertia, [NotNull] out List<double> prodInertia, [NotNull] out List<double> principalMoments, [NotNull] out List<CadVector3D> principalAxes, [NotNull] out List<double> radiiGyration, out DbExtents extents);

        /// <summary>
        /// Returns true iff this solid is a null solid.
        /// </summary>
        bool IsNull();

        /// <summary>
        /// <para>Returns the sectional representation of this 3D Solid.</para>
        /// </summary>
        /// <param name="plane"></param>
        [NotNull]
        IDbRegion GetSection(CadPlane plane);

        /// <summary>
        /// Exports the 3DSolid in STL format.
        /// </summary>
        /// <param name="fileName">STL file name</param>
        /// <param name="asciiFormat">Export as ascii if true or binary format otherwise.</param>
        void StlOut([NotNull] string fileName, bool asciiFormat);

        /// <summary>
        /// Performs a boolean operation
        /// </summary>
        /// <param name="operation">A <see cref="BoolOperationType"/> indicating the operation to be performed</param>
        /// <param name="solid">A Solid with which to perform the boolean operation</param>
        void BooleanOperation(BoolOperationType operation, [NotNull] IDb3DSolid solid);

        /// <summary>
        /// Creates a 3D Solid representing the result of slicing this Solid by an infinite plane.
        /// </summary>
        /// <param name="plane">The plane with which to slice.</param>
        /// <param name="getNegHalfToo">Returns the 3D Solid representing the negative half of the slice.</param>
        [NotNull]
        IDb3DSolid GetSlice(CadPlane plane, bool getNegHalfToo);

        /// <summary>
        /// Creates a 3D Solid representing the result of slicing this Solid by an infinite surface.
        /// </summary>
        /// <param name="surface">The surface with which to slice.</param>
        /// <param name="bGetNegHalfToo">Returns the 3D Solid representing the negative half of the slice.</param>
        [NotNull]
        IDb3DSolid GetSlice([NotNull] IDbSurface surface, bool bGetNegHalfToo);

        /// <summary>
        /// Gets number of subentity changes that occurred on the Solid.
        /// </summary>
        uint NumChanges();

        /// <summary>
        /// Copies the edge specified by subentId as a curve into the database owned by the entity.
        /// </summary>
        /// <param name="subentId">The subentity id refering to the edge to copy.</param>
        /// <param name="newEntity">The entity to copy into.</param>
        void CopyEdge([NotNull] IDbSubentId subentId, [NotNull] ICadDbEntity newEntity);

        /// <summary>
        /// Copies the face specified by <paramref name="subentId"/> in a modeler Region copied directly from the face  into the database owned by the entity.
        /// </summary>
        /// <param name="subentId">Face subentity id</param>
        /// <param name="newEntity">The entity to copy into.</param>
        void CopyFace([NotNull] IDbSubentId subentId, [NotNull] ICadDbEntity newEntity);

        /// <summary>
        /// Extrudes the specified planar face sub entity in the direction normal to its plane.
        /// </summary>
        /// <param name="faceSubentIds">The face sub entity ids.</param>
        /// <param name="height">The height of the Solid to create.</param>
        /// <param name="taper">The optional parameter that specifies the taper angle (defaults to zero).</param>
        void ExtrudeFaces([NotNull] IDbSubentId[] faceSubentIds, double height, double taper);

        /// <summary>
        /// Extrudes the specified face(s) along a path.
        /// </summary>
        /// <param name="faceSubentIds">The face sub ids.</param>
        /// <param name="path">A <see cref="IDbCurve"/> representing the path for the sweep Solid.</param>
        void ExtrudeFacesAlongPath([NotNull] IDbSubentId[] faceSubentIds, [NotNull] IDbCurve path);

        /// <summary>
        /// Imprints subentities on the surface of a face of this solid.
        /// </summary>
        /// <param name="entity">The entity to imprint.</param>
        void ImprintEntity([NotNull] ICadDbEntity entity);

        /// <summary>
        /// Repairs the modeler data for the body of a solid.
        /// </summary>
        void CleanBody();

        /// <summary>
        /// Creates 3D solid in which each face is moved along face normal by the specified offset distance.
        /// </summary>
        /// <param name="offsetDistance">The height of the 3DSolid to create.</param>
        void OffsetBody(double offsetDistance);

        /// <summary>
        /// Removes material from the body and calculate the thickness of the shelled surface based on the thickness value you entered.
        /// </summary>
        /// <param name="offsetDistance">Creates a 3D solid in which each face is moved along face normal by the specified distance.</param>
        /// <param name="faceSubentIds">The face Ids. An empty array will leave surface fully open and shells the full thickness.</param>
        void OffsetFaces([NotNull] IDbSubentId[] faceSubentIds, double offsetDistance);

        /// <summary>
        /// Performs a shell operation on selected 3D Solid.
        /// </summary>
        /// <param name="faceSubentIds">The face ids to remove from the 3D Solid.</param>
        void RemoveFaces([NotNull] IDbSubentId[] faceSubentIds);

        /// <summary>
        /// Separates the body of this Solid if it consists of several deparate parts.
        /// </summary>
        /// <param name="newSolids">Redirected to an array of Solids.</param>
        void SeparateBody([NotNull] IDb3DSolid[] newSolids);

        /// <summary>
        /// Performs a shell operation on selected 3D Solid.
        /// </summary>
        /// <param name="faceSubentIds">The face ids to remove from the 3D Solid.</param>
        /// <param name="offsetDistance">The offset distance.</param>
        void ShellBody([NotNull] IDbSubentId[] faceSubentIds, double offsetDistance);

        /// <summary>
        /// Performs a taper operation of one or several faces of this Solid.
        /// </summary>
        /// <param name="faceSubentIds">The face sub ids.</param>
        /// <param name="basePoint">Indicates the base Point of the draft.
        /// The base point always lies in the same plane as the draft plane.
        /// When drafting the cylindrical surface, because infinite number of draft planes could be formed along the cylinder axis,
        /// the base point must be specified to indicate the actual draft plane on which to work on.</param>
        /// <param name="draftVector">The draftVector specified in tapering operation.
        /// When the faces being drafted are planar, this vector must be perpendicular to the planes.
        /// When the faces being drafted are cylindrical surfaces, this vector can be any vector that is parallel to the draft plane.</param>
        /// <param name="draftAngle">Draft angle in radians.</param>
        void TaperFaces([NotNull] IDbSubentId[] faceSubentIds, CadPoint3D basePoint, CadVector3D draftVector, double draftAngle);

        /// <summary>
        /// Transforms the specified faces using the specified matrix.
        /// </summary>
        /// <param name="faceSubentIds">The face sub ids.</param>
        /// <param name="matrix">The transformation matrix.</param>
        void TransformFaces([NotNull] IDbSubentId[] faceSubentIds, CadMatrix3D matrix);

        /// <summary>
        /// Sets the color for the specified entity subentity.
        /// </summary>
        /// <param name="subentId">The entity subentity id.</param>
        /// <param name="color">The entity subentity color.</param>
        void SetSubentColor([NotNull] IDbSubentId subentId, Color color);

        /// <summary>
        /// Gets the color for the specified entity subentity.
        /// </summary>
        /// <param name="subentId">The entity subentity id.</param>
        Color GetSubentColor([NotNull] IDbSubentId subentId);

        /// <summary>
        /// Sets the material for the specified entity subentity.
        /// </summary>
        /// <param name="subentId">The entity subentity id.</param>
        /// <param name="matId">The entity subentity color.</param>
        void SetSubentMaterial([NotNull] IDbSubentId subentId, ObjectId matId);

        /// <summary>
        /// Gets the material for the specified entity subentity.
        /// </summary>
        /// <param name="subentId">The entity subentity id.</param>
        ObjectId GetSubentMaterial([NotNull] IDbSubentId subentId);

        /// <summary>
        /// Sets the material mapper for the specified entity subentity.
        /// </summary>
        /// <param name="subentId">The entity subentity id.</param>
        /// <param name="mapper">The mapper.</param>
        void SetSubentMaterialMapper([NotNull] IDbSubentId subentId, [NotNull] IGiMapper mapper);

        /// <summary>
        /// Gets the material mapper for the specified entity subentity.
        /// </summary>
        /// <param name="subentId">The entity subentity id.</param>
        [NotNull]
        IGiMapper GetSubentMaterialMapper([NotNull] IDbSubentId subentId);

        /// <summary>
        /// Returns whether the Solid is recording history.
        /// </summary>
        bool RecordHistory();

        /// <summary>
        /// Sets whether the Solid is recording history.
        /// </summary>
        void SetRecordHistory(bool bRecord);

        /// <summary>
        /// Returns whether the Solid is showing history.
        /// </summary>
        bool ShowHistory();

        /// <summary>
        /// Sets whether the Solid is showing history.
        /// </summary>
        void SetShowHistory(bool bShow);

        /// <summary>
        /// Converts a 3D Solid with history to a brep-only Solid at the specified sub-entity paths.
        /// </summary>
        /// <param name="paths">Sub entity paths</param>
        void ConvertToBrepAtSubentPaths([NotNull] FullSubentityPath[] paths);

        /// <summary>
        /// Chamfer Edge(s)
        /// </summary>
        /// <param name="edgeSubentIds">Subentities ids of the edge(s) to be chamfered.
        /// Note: An edge can be either an edge of the entity's modeler region,
        /// or an edge of the entity's mesh,and it must not have an explicit history.</param>
        /// <param name="baseFaceSubentId">Subentity id of the base face.</param>
        /// <param name="baseDist">Base setback distance.</param>
        /// <param name="otherDist">Other setback distance.</param>
        void ChamferEdges([NotNull] IDbSubentId[] edgeSubentIds, [NotNull] IDbSubentId baseFaceSubentId, double baseDist, double otherDist);

        /// <summary>
        /// Fillet Edge(s)
        /// </summary>
        /// <param name="edgeSubentIds">Subentities ids of the edge(s) to be filleted.
        /// Note: An edge can be either an edge of the entity's modeler region,
        /// or an edge of the entity's mesh,and it must not have an explicit history.</param>
        /// <param name="radius">The fillet radius</param>
        /// <param name="startSetback">StartSetback distance.</param>
        /// <param name="endSetback">EndSetback distance.</param>
        void FilletEdges([NotNull] IDbSubentId[] edgeSubentIds, [NotNull] double[] radius, [NotNull] double[] startSetback, [NotNull] double[] endSetback);

        #endregion
    }

    /// <summary>
    /// The internal interface declares no members of its own. It joins the public solid contract
    /// with ICadDbObjectInternal, so one reference gives access to both sets of members.
    /// UsedImplicitly with WithMembers tells JetBrains code analysis that the interface and every
    /// member it exposes count as used even where no direct call is found. The attribute has no
    /// effect at run time; removing it only brings back unused-symbol warnings. Implementers should
    /// note that the taper angles for Extrude and ExtrudeAlongPath are passed in radians, while
    /// their allowed range is stated in degrees. For example, ±85° works out to about ±1.4835
    /// radians, so that is the range a radian value has to stay within.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDb3DSolidInternal : IDb3DSolid, ICadDbObjectInternal
    {
    }
}
