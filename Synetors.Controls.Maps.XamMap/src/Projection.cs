namespace Synetors.Controls.Maps
{
    using System.Windows;

    /// <summary>
    /// Base class of the map projections. A projection turns geodetic points (X longitude, Y
    /// latitude, in degrees) into projected points in the ellipsoid's length unit and back.
    /// </summary>
    /// <remarks>
    /// Derived projections cache their constants in UpdateConstants, which runs on construction
    /// and whenever a property that the constants depend on changes.
    /// </remarks>
    public abstract class Projection : DependencyObject
    {
        /// <summary>
        /// Identifies the EllipsoidType dependency property.
        /// </summary>
        public static readonly DependencyProperty EllipsoidTypeProperty = DependencyProperty.Register(
            "EllipsoidType",
            typeof(EllipsoidType),
            typeof(Projection),
            new PropertyMetadata(EllipsoidType.WGS84, UpdateConstants));

        /// <summary>
        /// Initializes a new instance of the Projection class.
        /// </summary>
        protected Projection()
        {
            // A default value fires no change callback, so the constants are computed here once.
            this.UpdateConstants();
        }

        /// <summary>
        /// Gets or sets the ellipsoid the projection is computed on.
        /// </summary>
        public EllipsoidType EllipsoidType
        {
            get
            {
                return (EllipsoidType)this.GetValue(EllipsoidTypeProperty);
            }

            set
            {
                this.SetValue(EllipsoidTypeProperty, value);
            }
        }

        /// <summary>
        /// Callback for the properties the cached constants depend on.
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">EventArgs</param>
        protected static void UpdateConstants(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Projection).UpdateConstants();
        }

        /// <summary>
        /// Updates constant values for calculations.
        /// </summary>
        protected virtual void UpdateConstants()
        {
        }

        /// <summary>
        /// Projects geodetic location to projected coordinates.
        /// </summary>
        /// <param name="geodetic">geodetic point</param>
        /// <returns>projected point</returns>
        public abstract Point Project(Point geodetic);

        /// <summary>
        /// Unprojects projected coordinates to geodetic location.
        /// </summary>
        /// <param name="projected">projected point</param>
        /// <returns>geodetic point</returns>
        public abstract Point Unproject(Point projected);

        /// <summary>
        /// Converts projected coordinates to map coordinates, whose Y axis points down.
        /// </summary>
        /// <param name="real">projected point</param>
        /// <returns>map point</returns>
        public Point RealToMap(Point real)
        {
            return new Point(real.X, -real.Y);
        }

        /// <summary>
        /// Converts map coordinates back to projected coordinates.
        /// </summary>
        /// <param name="map">map point</param>
        /// <returns>projected point</returns>
        public Point MapToReal(Point map)
        {
            return new Point(map.X, -map.Y);
        }

        /// <summary>
        /// Projects geodetic location to map coordinates.
        /// </summary>
        /// <param name="geodetic">geodetic point</param>
        /// <returns>map point</returns>
        public Point ProjectToMap(Point geodetic)
        {
            return this.RealToMap(this.Project(geodetic));
        }

        /// <summary>
        /// Unprojects map coordinates to geodetic location.
        /// </summary>
        /// <param name="map">map point</param>
        /// <returns>geodetic point</returns>
        public Point UnprojectFromMap(Point map)
        {
            return this.Unproject(this.MapToReal(map));
        }
    }
}
