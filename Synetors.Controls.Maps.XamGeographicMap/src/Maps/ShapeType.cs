namespace Synetors.Controls.Maps
{
    /// <summary>
    /// The kinds of shapes that a shape file can hold.
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// No shape.
        /// </summary>
        None = 0,

        /// <summary>
        /// A single point.
        /// </summary>
        Point = 1,

        /// <summary>
        /// A set of lines.
        /// </summary>
        PolyLine = 3,

        /// <summary>
        /// A set of rings.
        /// </summary>
        Polygon = 5,

        /// <summary>
        /// A set of points.
        /// </summary>
        PolyPoint = 8,

        /// <summary>
        /// A single point with a Z value.
        /// </summary>
        PointZ = 11,

        /// <summary>
        /// A set of lines with Z values.
        /// </summary>
        PolyLineZ = 13,

        /// <summary>
        /// A set of rings with Z values.
        /// </summary>
        PolygonZ = 15,

        /// <summary>
        /// A set of points with Z values.
        /// </summary>
        PolyPointZ = 18,

        /// <summary>
        /// A single point with a measure.
        /// </summary>
        PointM = 21,

        /// <summary>
        /// A set of lines with measures.
        /// </summary>
        PolyLineM = 23,

        /// <summary>
        /// A set of rings with measures.
        /// </summary>
        PolygonM = 25,

        /// <summary>
        /// A set of points with measures.
        /// </summary>
        PolyPointM = 28,

        /// <summary>
        /// A set of surface patches.
        /// </summary>
        PolyPatch = 31,
    }
}
