namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A view represents a named view of an AutoCAD database.
    /// </summary>
    [PublicAPI]
    public interface IDbAbstractViewTableRecord : IDbSymbolTableRecord
    {
        /// <summary>
        /// Gets or sets the center point of the view.
        /// </summary>
        CadPoint2D CenterPoint { get; set; }

        /// <summary>
        /// Gets or sets the height of the view.
        /// </summary>
        double Height { get; set; }

        /// <summary>
        /// Gets or sets the width of the view.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// Gets or sets the target point of the view.
        /// </summary>
        CadPoint3D Target { get; set; }

        /// <summary>
        /// Gets or sets the view direction.
        /// </summary>
        CadVector3D ViewDirection { get; set; }

        /// <summary>
        /// Gets or sets the view twist angle.
        /// </summary>
        double ViewTwist { get; set; }

        /// <summary>
        /// Gets or sets the lens length for perspective viewing of the view.
        /// </summary>
        double LensLength { get; set; }

        /// <summary>
        /// Gets or sets the front clip plane distance from the target point along the view direction of the view.
        /// </summary>
        double FrontClipDistance { get; set; }

        /// <summary>
        /// Gets or sets the back clip plane distance from the target point along the view direction of the view.
        /// </summary>
        double BackClipDistance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether perspective is enabled.
        /// </summary>
        bool PerspectiveEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether front clipping is enabled.
        /// </summary>
        bool FrontClipEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether back clipping is enabled.
        /// </summary>
        bool BackClipEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to move the front clip plane to eyepoint.
        /// </summary>
        bool FrontClipAtEye { get; set; }

        /// <summary>
        /// Gets or sets the render mode.
        /// </summary>
        RenderMode RenderMode { get; set; }

        /// <summary>
        /// Gets or sets the background.
        /// </summary>
        ObjectId Background { get; set; }

        /// <summary>
        /// Gets or sets the visual style's ID.
        /// </summary>
        ObjectId VisualStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the default lighting is on.
        /// </summary>
        bool IsDefaultLightingOn { get; set; }

        /// <summary>
        /// Gets or sets the default lighting type.
        /// </summary>
        DefaultLightingType DefaultLightingType { get; set; }

        /// <summary>
        /// Gets or sets the brightness.
        /// </summary>
        double Brightness { get; set; }

        /// <summary>
        /// Gets or sets the contrast.
        /// </summary>
        double Contrast { get; set; }

        /// <summary>
        /// Gets or sets the ambient light color.
        /// </summary>
        Color AmbientLightColor { get; set; }

        /// <summary>
        /// Gets or sets the sun ID.
        /// </summary>
        ObjectId SunId { get; set; }

        /// <summary>
        /// Gets or sets the tone operator parameters.
        /// </summary>
        [NotNull]
        IGiToneOperatorParameters ToneOperatorParameters { get; set; }

        /// <summary>
        /// Sets the sun.
        /// </summary>
        /// <param name="sun"></param>
        ObjectId SetSun([NotNull] ICadDbObject sun);

        /// <summary>
        /// Retrieve the current UCS origin and axes of the view.
        /// </summary>
        /// <param name="origin">The UCS origin.</param>
        /// <param name="xAxis">The UCS x axis.</param>
        /// <param name="yAxis">The UCS y axis.</param>
        void GetUcs(out CadPoint3D origin, out CadVector3D xAxis, out CadVector3D yAxis);

        /// <summary>
        /// Returns true if the UCS of the view is parallel to the specified orthographic view.
        /// </summary>
        /// <param name="view">The view to check against.</param>
        bool IsUcsOrthographic(OrthographicView view);

        /// <summary>
        /// The name of the UCS record in effect from this view, if any.
        /// </summary>
        ObjectId UcsName();

        /// <summary>
        /// Gets the elevation of the UCS defining the view.
        /// </summary>
        double Elevation();

        /// <summary>
        /// Sets the current UCS to be an arbitrary coordinate system. The <paramref name="xAxis"/> and <paramref name="yAxis"/> vectors need not be perpendicular.
        /// </summary>
        /// <param name="origin">The UCS orign.</param>
        /// <param name="xAxis">The UCS x axis.</param>
        /// <param name="yAxis">The UCS y axis.</param>
        void SetUcs(CadPoint3D origin, CadVector3D xAxis, CadVector3D yAxis);

        /// <summary>
        /// Sets the current UCS to one of the orthographic views.
        /// </summary>
        /// <param name="view">The view to set.</param>
        void SetUcs(OrthographicView view);

        /// <summary>
        /// Sets the current UCS to the given named UCS.
        /// </summary>
        /// <param name="ucsId">The UCS id.</param>
        void SetUcs(ObjectId ucsId);

        /// <summary>
        /// Sets the current UCS of the view to the world coordinate system.
        /// </summary>
        void SetUcsToWorld();

        /// <summary>
        /// Sets the current UCS elevation of the view.
        /// </summary>
        /// <param name="elev">The UCS elevation.</param>
        void SetElevation(double elev);

        /// <summary>
        /// Returns true iff the direction of the view is the same as that of the specified orthographic view.
        /// </summary>
        /// <param name="view">The view to check against.</param>
        bool IsViewOrthographic(OrthographicView view);

        /// <summary>
        /// Sets the view to one of the orthographic views. The viewing direction is set with a target point of the WCS origin.
        /// </summary>
        /// <param name="view">The view to set.</param>
        void SetViewDirection(OrthographicView view);
    }
}
